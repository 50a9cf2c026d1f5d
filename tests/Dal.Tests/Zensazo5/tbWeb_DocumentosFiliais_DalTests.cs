/*
 * Checks the DAL that maps a branch and warehouse to a document type: three inserts, reads
 * filtered by any mix of the three, and a delete by the full triple. AdicionaRegisto returns true
 * or false here rather than an id, and 0 or an empty string in a read means no filter.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_DocumentosFiliais_DalTests
    {
        [Fact]
        public void DocumentosFiliais_AdicionaFiltraApaga()
        {
            var dal = new tbWeb_DocumentosFiliais_Dal(StandIn.ConnectionString("Z5_Web_DocumentosFiliais"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_DocumentosFiliais_DevolveRegistos.sql");
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 1, teDocumento_Tipo = "FT" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 2, teDocumento_Tipo = "GR" }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 2, inArmazem = 1, teDocumento_Tipo = "FT" }, out mensagem), mensagem);

            // Branch 1 has warehouses 1 and 2, so filtering by branch alone gives two rows.
            Assert.Equal(2, dal.DevolveRegistos(1, 0, "", ficheiro).Count);
            Assert.Equal("GR", Assert.Single(dal.DevolveRegistos(1, 2, "", ficheiro)).teDocumento_Tipo);
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "FT", ficheiro).Count);

            // The delete needs branch, warehouse and type together; only branch 1, warehouse 1, FT
            // goes, leaving branch 2's FT row.
            Assert.True(dal.ApagaRegisto(1, 1, "FT", out mensagem), mensagem);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 0, "FT", ficheiro)).inFilial);
        }
    }
}
