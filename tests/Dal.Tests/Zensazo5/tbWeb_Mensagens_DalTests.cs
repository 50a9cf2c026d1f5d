/*
 * Runs the internal message DAL through inserts, reads filtered by sender, recipient and read
 * flag, per-operator reads with paging, an update and a delete. DevolveRegistos takes id, sender,
 * recipient, read flag and the query file; DevolveRegistosFuncionario takes id, operator, page,
 * page size, read flag, an out total and the query file. Ids 1 to 3 assume an empty table.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Mensagens_DalTests
    {
        [Fact]
        public void Mensagens_AdicionaFiltraFuncionarioMarcaLidaApaga()
        {
            var dal = new tbWeb_Mensagens_Dal(StandIn.ConnectionString("Z5_Web_Mensagens"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Mensagens_DevolveRegistos.sql");
            var data = new DateTime(2024, 4, 1, 10, 0, 0);
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 1, byOperador_Destino = 2, teAssunto = "Peças", teMensagem = "Chegaram", dhData = data, dhDataAlarme = data }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 2, byOperador_Destino = 3, teAssunto = "Cliente", dhData = data.AddHours(1) }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 3, byOperador_Destino = 1, teAssunto = "Férias", loLida = true, dhData = data.AddHours(2) }, out mensagem));

            // Sender 1 to recipient 2 matches only message 1, whose alarm time reads back equal to
            // the stored one.
            var lida = Assert.Single(dal.DevolveRegistos(0, 1, 2, null, ficheiro));
            Assert.Equal("Chegaram", lida.teMensagem);
            Assert.Equal(data, lida.dhDataAlarme);
            // A true flag returns only message 3, the one inserted as read.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, 0, 0, true, ficheiro)).inCodigo);

            // Operator 2 sent message 2 and received message 1, so this read matches either side;
            // message 2 has the later time and comes first.
            Assert.Equal(new[] { 2, 1 }, dal.DevolveRegistosFuncionario(0, 2, null, null, null, out var total, ficheiro).Select(m => m.inCodigo));
            // Operator 1 is in messages 1 and 3; newest first puts 3 on page 1, so page 2 of size
            // 1 is message 1, and the total of 2 equals both the match count and, at one row per
            // page, the page count.
            var pagina = dal.DevolveRegistosFuncionario(0, 1, 2, 1, null, out total, ficheiro);
            Assert.Equal(1, Assert.Single(pagina).inCodigo);
            Assert.Equal(2, total);
            // Operator 3 is in messages 2 and 3, but message 3 is read, so the false flag leaves
            // message 2 and a total of 1.
            Assert.Equal(2, dal.DevolveRegistosFuncionario(0, 3, 1, 5, false, out total, ficheiro).Single().inCodigo);
            Assert.Equal(1, total);

            lida.loLida = true;
            Assert.True(dal.AtualizaRegisto(lida, out mensagem), mensagem);
            // Marking message 1 as read raises the count of read messages from 1 to 2.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, true, ficheiro).Count);
            Assert.True(dal.ApagaRegisto(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, 0, 0, null, ficheiro));
        }
    }
}
