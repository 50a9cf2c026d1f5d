/*
 * Seeds three routes, one of them with a semicolon-separated filial list, and checks that
 * Rota_Dal.DevolveRegistos filters by code and by filial together, with 0 turning either filter
 * off.
 */
using System.Linq;
using Dal.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Rota_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Rota_DalTests));

        [Fact]
        public void DevolveRegistos_PorCodigoEFilial()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbRotas (inCodigo, teDescricao, teFilial) VALUES (1, 'Norte', '1;2'), (2, 'Sul', '3'), (3, 'Centro', '2')");
            var dal = new Rota_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Rota_DevolveRegistos.sql");

            // Filial 2 matches both the '1;2' and the '2' rows, so the test expects the filial to
            // be found inside the list, not only as an exact value.
            Assert.Equal(new[] { "Norte", "Centro" }, dal.DevolveRegistos(0, 2, ficheiro).Select(x => x.teDescricao));
            Assert.Equal("Sul", Assert.Single(dal.DevolveRegistos(2, 0, ficheiro)).teDescricao);
            Assert.Empty(dal.DevolveRegistos(2, 1, ficheiro));
            Assert.Equal(3, dal.DevolveRegistos(0, 0, ficheiro).Count);
        }
    }
}
