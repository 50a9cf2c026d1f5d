/*
 * Runs MensagensDal through a message's lifecycle: add, read by id with the operator's name, count
 * unread, mark read and accepted, store a broadcast key, then page by broadcast state. The
 * connection string is static, so every instance of the class uses one database, while each
 * instance gets its own dal.
 */
using System;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class MensagensDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(MensagensDalTests));
        private readonly MensagensDal dal = new MensagensDal(cs);

        /// <summary>
        /// Adds a message for the given client with fixed document 10 and operator 3 and returns
        /// the new id. Success is reported through the out text "OK".
        /// </summary>
        private int Nova(int cliente, string titulo)
        {
            var id = dal.AdicionaRegisto(new MensagensModel { IdCliente = cliente, NumeroDocumento = 10, IdOperador = 3, Titulo = titulo, Detalhe = "Viatura pronta", IdTipo = 1 }, out var mensagem);
            Assert.Equal("OK", mensagem);
            return id;
        }

        [Fact]
        public void Mensagens_AdicionaListaMarcaLidaAceiteBroadcast()
        {
            // Operator 3 is inserted so DevolveId can fill NomeOperador with its name.
            new Connection(cs).SetExecuta("INSERT INTO tbOperadores (byNumero, teNome) VALUES (3, 'Rui')");
            var primeira = Nova(5, "Orçamento");
            var segunda = Nova(5, "Levantamento");
            Nova(6, "Outro cliente");
            // The returned ids are expected to be consecutive.
            Assert.Equal(primeira + 1, segunda);

            var mensagem = dal.DevolveId(primeira);
            Assert.Equal("Orçamento", mensagem.Titulo);
            Assert.Equal("Rui", mensagem.NomeOperador);
            Assert.Equal(10, mensagem.NumeroDocumento);
            Assert.False(mensagem.Lida);
            // The unread count is per client: client 5 has two messages, and the third belongs to
            // client 6.
            Assert.Equal(2, dal.DevolveRegistosPorLer(5));

            Assert.True(dal.MarcaLida(primeira, out var saida), saida);
            Assert.True(dal.MarcaAceite(segunda, out saida), saida);
            // The first message is marked read and the second accepted, and the count drops to 0,
            // so accepting also takes a message out of the unread count.
            Assert.Equal(0, dal.DevolveRegistosPorLer(5));
            Assert.True(dal.DevolveId(segunda).Aceite);

            Assert.True(dal.MarcaBroadCast(segunda, "chave-1", out saida), saida);
            Assert.Equal("chave-1", dal.DevolveId(segunda).SocketKey);
            // Passing false lists only messages with no broadcast key, which leaves the first.
            // Passing null applies no filter and returns both.
            var naoDifundidas = dal.DevolveRegistos(5, 1, 10, false, out var total);
            Assert.Equal(1, total);
            Assert.Equal(primeira, Assert.Single(naoDifundidas).Id);
            Assert.Equal(2, dal.DevolveRegistos(5, 1, 10, null, out _).Count);
        }
    }
}
