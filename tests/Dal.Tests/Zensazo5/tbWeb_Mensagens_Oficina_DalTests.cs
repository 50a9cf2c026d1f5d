/*
 * Runs the workshop message DAL through inserts, reads filtered by client, document number,
 * document type and read flag, a paged read, an update and a delete. DevolveRegistos takes id,
 * client, document number, document type, read flag, page, page size, an out page count and the
 * query file; 0, an empty string or null mean no filter or no paging. Ids 1 to 3 assume an empty
 * table.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Mensagens_Oficina_DalTests
    {
        [Fact]
        public void MensagensOficina_AdicionaFiltraPaginaMarcaLidaApaga()
        {
            var dal = new tbWeb_Mensagens_Oficina_Dal(StandIn.ConnectionString("Z5_Web_Mensagens_Oficina"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Mensagens_Oficina_DevolveRegistos.sql");
            var data = new DateTime(2024, 3, 1, 12, 0, 0);
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 7, inDocumento_Numero = 100, teDocumento_Tipo = "OR", dhData = data, teMensagem_Assunto = "Orçamento", teMensagem = "Aprovado?", inTipo = 1, loAceite = true }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 7, inDocumento_Numero = 101, teDocumento_Tipo = "OR", dhData = data.AddDays(1) }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 8, inDocumento_Numero = 100, teDocumento_Tipo = "FT", dhData = data.AddDays(2) }, out mensagem));

            // Client 7, document 100 of type OR matches message 1 only; loLida was not set on
            // insert and reads back false.
            var primeira = Assert.Single(dal.DevolveRegistos(0, 7, 100, "OR", null, null, null, out var totalPaginas, ficheiro));
            Assert.Equal("Aprovado?", primeira.teMensagem);
            Assert.True(primeira.loAceite);
            Assert.False(primeira.loLida);
            Assert.Equal(1, totalPaginas);

            // Client 7 has messages 1 and 2; page 2 of size 1 returns message 1, the earlier date,
            // so newest come first, with Total 2 on the row and 2 pages out.
            var pagina = dal.DevolveRegistos(0, 7, 0, "", null, 2, 1, out totalPaginas, ficheiro);
            Assert.Equal(1, Assert.Single(pagina).inCodigo);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, totalPaginas);

            primeira.loLida = true;
            Assert.True(dal.AtualizaRegisto(primeira, out mensagem), mensagem);
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, 0, 0, "", true, null, null, out totalPaginas, ficheiro)).inCodigo);
            // Deleting message 3 leaves client 8 with no messages.
            Assert.True(dal.ApagaRegisto(3, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(0, 8, 0, "", null, null, null, out totalPaginas, ficheiro));
        }
    }
}
