/*
 * Runs the document DAL through inserts, reads by id and by designation, an update and a delete.
 * Ids returned by AdicionaRegisto are only expected to be positive and consecutive, though the
 * last read counts every row and so still needs the table to start empty.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Documento_DalTests
    {
        [Fact]
        public void Documento_AdicionaFiltraAtualizaApaga()
        {
            var dal = new tbWeb_Documento_Dal(StandIn.ConnectionString("Z5_Web_Documento"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Documento_DevolveRegistos.sql");
            var data = new DateTime(2024, 2, 3, 4, 5, 6);
            var id = dal.AdicionaRegisto(new tbWeb_Documento_Model { teDesignacao = "Manual", inFormatoDocumneto = 2, inTipoDocumento = 3, teCaminho = "/docs/manual.pdf", inFuncionario = 4, loAtivo = true, teUtilizadorCriacao = "admin", dhDataCriacao = data }, out var mensagem);
            Assert.True(id > 0, mensagem);
            // A second insert with only a designation succeeds, and its id follows the first.
            var outro = dal.AdicionaRegisto(new tbWeb_Documento_Model { teDesignacao = "Tabela" }, out mensagem);
            Assert.Equal(id + 1, outro);

            var documento = Assert.Single(dal.DevolveRegistos(id, "", ficheiro));
            Assert.Equal("/docs/manual.pdf", documento.teCaminho);
            Assert.Equal(2, documento.inFormatoDocumneto);
            Assert.True(documento.loAtivo);
            // The creation time includes seconds, which must survive the round trip.
            Assert.Equal(data, documento.dhDataCriacao);
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(0, "Tabela", ficheiro)).inId);

            documento.loAtivo = false;
            documento.teObservacao = "Revisto";
            Assert.True(dal.AtualizaRegisto(documento, out mensagem), mensagem);
            documento = Assert.Single(dal.DevolveRegistos(id, "", ficheiro));
            Assert.False(documento.loAtivo);
            Assert.Equal("Revisto", documento.teObservacao);
            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            // After the first document is deleted, an unfiltered read finds only the second.
            Assert.Single(dal.DevolveRegistos(0, "", ficheiro));
        }
    }
}
