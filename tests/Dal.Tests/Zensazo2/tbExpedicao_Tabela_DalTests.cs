/*
 * Checks shipping price rows read per shipping method.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbExpedicao_Tabela_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbExpedicao_Tabela_DalTests));

        [Fact]
        public void ExpedicaoTabela_ListaPorMeio()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbExpedicao_Tabela (byMeio_Expedicao, nuPeso, moPreco) VALUES (1, 5, 4.5), (1, 20, 9.9), (2, 5, 7)");
            var dal = new tbExpedicao_Tabela_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbExpedicao_Tabela_DevolveRegistos.sql");

            // Method 1 returns its two weight bands, 5 and 20, with prices 4.5 and 9.9 in that
            // order, and method 0 returns every row.
            Assert.Equal(new[] { 4.5m, 9.9m }, dal.DevolveRegistos(1, ficheiro).Select(e => e.moPreco));
            Assert.Equal(3, dal.DevolveRegistos(0, ficheiro).Count);
        }
    }
}
