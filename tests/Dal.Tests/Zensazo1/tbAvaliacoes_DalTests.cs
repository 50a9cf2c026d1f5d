/*
 * Checks the evaluation DAL against three rows seeded once. Code 2 returns only Pintura, code 0
 * with Mecânica returns codes 1 and 3, and paging returns a slice together with the full total.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbAvaliacoes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbAvaliacoes_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbAvaliacoes_DevolveRegistos.sql");

        static tbAvaliacoes_DalTests() =>
            new Connection(cs).SetExecuta("INSERT INTO tbAvaliacoes (inCodigo, teDescricao) VALUES (1, 'Mecânica'), (2, 'Pintura'), (3, 'Mecânica rápida')");

        [Fact]
        public void DevolveRegistos_FiltraPorCodigoEDescricao()
        {
            var dal = new tbAvaliacoes_Dal(cs);
            Assert.Equal("Pintura", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            // Code 0 means no code filter, and the text matches as a fragment. The codes are
            // sorted here because the query's order is not asserted.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "Mecânica", null, null, ficheiro).Select(r => r.inCodigo).OrderBy(i => i));
        }

        [Fact]
        public void DevolveRegistos_PaginaEDevolveOTotal()
        {
            // Both paging arguments are 2 over three rows, leaving only code 3 on the page, while
            // Total counts all 3.
            var pagina = new tbAvaliacoes_Dal(cs).DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
