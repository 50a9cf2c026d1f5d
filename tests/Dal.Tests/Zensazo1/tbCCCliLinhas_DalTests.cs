/*
 * Seeds four lines under headers RC 1, RC 2 and LQ 1. Header RC 1 returns its two lines in the
 * order 10, 11, with the decimal value 100.5 intact, and header number 0 spans the RC headers
 * only.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCCliLinhas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCCliLinhas_DalTests));

        [Fact]
        public void DevolveRegistos_LinhasDoDocumento()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCCCliLinhas (teCabTipo, inCabNumero, inLinha, teDocTipo, inDocNumero, moValor) VALUES " +
                "('RC', 1, 1, 'FT', 10, 100.5), ('RC', 1, 2, 'FT', 11, 20), ('RC', 2, 1, 'FT', 12, 5), ('LQ', 1, 1, 'FT', 13, 7)");
            var dal = new tbCCCliLinhas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCCCliLinhas_DevolveRegistos.sql");

            var linhas = dal.DevolveRegistos(1, "RC", ficheiro);
            Assert.Equal(new[] { 10, 11 }, linhas.Select(l => l.inDocNumero));
            Assert.Equal(100.5m, linhas[0].moValor);
            Assert.Equal(2, dal.DevolveRegistos(0, "RC", ficheiro).Count(l => l.inLinha == 1));
        }
    }
}
