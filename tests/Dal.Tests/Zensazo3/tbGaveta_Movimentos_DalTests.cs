/*
 * The local function `Movimento` reads a code from `GetMaxInCodigo`, sets it on the model and then
 * inserts, so the caller supplies each movement's code. Three cash-drawer movements are added for
 * two drawers and two operators. The test filters them by filial, operator, date span and
 * document, then fetches the latest movement for drawer 1 and operator 7 and changes its amount.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbGaveta_Movimentos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbGaveta_Movimentos_DalTests));

        [Fact]
        public void Movimentos_FiltraUltimoMovimentoEAltera()
        {
            var dal = new tbGaveta_Movimentos_Dal(cs);
            var f = Bd.Q("tbGaveta_Movimentos_DevolveRegistos");
            int Movimento(int gaveta, int operador, DateTime data, decimal valor)
            {
                // The code must be read again before every insert. The test expects `b` to equal
                // `a + 1`, so each call yields one more than the last inserted code.
                var m = new tbGaveta_Movimentos_Model { inCodigo = dal.GetMaxInCodigo(), teDocumento_Tipo = "FS", inDocumento_Numero = 100 + gaveta, dhData = data, inOperador = operador, inGaveta = gaveta, moValor = valor, teObservacoes = "abertura", inFilial = 1, teNatureza = "E" };
                Assert.True(dal.AdicionaRegisto(m, out var saiMensagem), saiMensagem);
                return m.inCodigo;
            }
            var a = Movimento(1, 7, new DateTime(2024, 5, 1, 9, 0, 0), 50m);
            var b = Movimento(1, 7, new DateTime(2024, 5, 2, 9, 0, 0), 20.5m);
            var c = Movimento(2, 8, new DateTime(2024, 5, 2, 10, 0, 0), 10m);
            Assert.Equal(a + 1, b);

            // With only filial 1 set, all three movements come back.
            Assert.Equal(3, dal.DevolveRegistos(0, null, 0, 1, null, 0, null, null, f).Count);
            // Operator 7 between 2 and 3 May keeps only `b`, and its decimal amount of 20.5 must
            // survive the round trip.
            var dia2 = Assert.Single(dal.DevolveRegistos(0, "", 0, 1, null, 7, new DateTime(2024, 5, 2), new DateTime(2024, 5, 3), f));
            Assert.Equal(b, dia2.inCodigo);
            Assert.Equal(20.5m, dia2.moValor);
            // A span that starts and ends on 2 May still returns the 09:00 movement, so the end
            // date includes the whole day.
            Assert.Equal(b, Assert.Single(dal.DevolveRegistos(0, "", 0, 1, null, 7, new DateTime(2024, 5, 2), new DateTime(2024, 5, 2), f)).inCodigo);
            // Document type "FS" with number 102 is the movement of drawer 2, which was numbered
            // 100 + 2.
            Assert.Equal(c, Assert.Single(dal.DevolveRegistos(0, "FS", 102, 0, null, 0, null, null, f)).inCodigo);

            // With arguments 1, 1 and 7, the call returns `b`, the later of operator 7's two
            // movements in drawer 1.
            var ultimo = dal.DevolveUltimoMovimento(1, 1, 7, f);
            Assert.Equal(b, ultimo.inCodigo);
            ultimo.moValor = 25m;
            Assert.True(dal.AlteraRegisto(ultimo, out var msg), msg);
            Assert.Equal(25m, Assert.Single(dal.DevolveRegistos(b, "", 0, 0, null, 0, null, null, f)).moValor);
        }
    }
}
