/*
 * Checks tbCodigos_Postais_Dal. NovoCodigo_Postal returns the new code and reports OK through its
 * out message, and DevolveRegistos filters by code or description and pages with a total.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCodigos_Postais_DalTests
    {
        private readonly tbCodigos_Postais_Dal dal = new tbCodigos_Postais_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbCodigos_Postais_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbCodigos_Postais_DevolveRegistos.sql");

        [Fact]
        public void CodigosPostais_NovoFiltraEPagina()
        {
            var lisboa = dal.NovoCodigo_Postal(new tbCodigos_Postais_Model { teDescricao = "1000-001 Lisboa", teImportacao = "CTT" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var porto = dal.NovoCodigo_Postal(new tbCodigos_Postais_Model { teDescricao = "4000-001 Porto" }, out mensagem);
            // The codes are expected to be consecutive, which lets the test refer to both rows
            // without reading them first.
            Assert.Equal(lisboa + 1, porto);

            Assert.Equal("4000-001 Porto", Assert.Single(dal.DevolveRegistos(porto, "", null, null, ficheiro)).teDescricao);
            // Lisboa matches the description by substring.
            Assert.Equal(lisboa, Assert.Single(dal.DevolveRegistos(0, "Lisboa", null, null, ficheiro)).inCodigo);

            // Page 1 of one row holds Lisboa, and Total counts both rows.
            var pagina = dal.DevolveRegistos(0, "", 1, 1, ficheiro);
            Assert.Equal(lisboa, Assert.Single(pagina).inCodigo);
            Assert.Equal(2, pagina[0].Total);
        }
    }
}
