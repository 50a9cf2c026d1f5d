/*
 * Seeds two payment terms with SQL and checks the full list and the filter by code. Code 0 returns
 * all rows in code order, and code 2 returns just the 30-day term.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbCondicoes_Pagamento_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbCondicoes_Pagamento_DalTests));

        [Fact]
        public void CondicoesPagamento_ListaEFiltraPorCodigo()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCondicoes_Pagamento (byCodigo, teDescricao, inDias) VALUES (1, 'Pronto pagamento', 0), (2, '30 dias', 30)");
            var dal = new tbCondicoes_Pagamento_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCondicoes_Pagamento_DevolveRegistos.sql");

            Assert.Equal(new[] { "Pronto pagamento", "30 dias" }, dal.DevolveRegistos(0, ficheiro).Select(c => c.teDescricao));
            var condicao = Assert.Single(dal.DevolveRegistos(2, ficheiro));
            Assert.Equal(30, condicao.inDias);
        }
    }
}
