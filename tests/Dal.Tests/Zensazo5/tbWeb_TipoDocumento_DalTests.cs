/*
 * Runs the document-type DAL through inserts, reads by id and designation text, two updates and a
 * delete. New ids are expected positive and consecutive, but the unfiltered count of 2 expects an
 * empty table.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_TipoDocumento_DalTests
    {
        [Fact]
        public void TipoDocumento_AdicionaFiltraAtualizaApaga()
        {
            var dal = new tbWeb_TipoDocumento_Dal(StandIn.ConnectionString("Z5_Web_TipoDocumento"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_TipoDocumento_DevolveRegistos.sql");
            var id = dal.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Manual técnico", teUtilizadorCriacao = "admin" }, out var mensagem);
            Assert.True(id > 0, mensagem);
            Assert.Equal(id + 1, dal.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Certificado" }, out mensagem));

            Assert.Equal(2, dal.DevolveRegistos(0, "", ficheiro).Count);
            // The text filter matches an accented word inside the designation.
            var tipo = Assert.Single(dal.DevolveRegistos(0, "técnico", ficheiro));
            Assert.Equal(id, tipo.inId);
            Assert.Equal("admin", tipo.teUtilizadorCriacao);

            tipo.teObservacao = "Interno";
            Assert.True(dal.AtualizaRegisto(tipo, out mensagem), mensagem);
            Assert.Equal("Interno", Assert.Single(dal.DevolveRegistos(id, "", ficheiro)).teObservacao);
            // Setting the observation back to null checks that the update accepts a null value.
            tipo.teObservacao = null;
            Assert.True(dal.AtualizaRegisto(tipo, out mensagem), mensagem);
            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(id, "", ficheiro));
        }
    }
}
