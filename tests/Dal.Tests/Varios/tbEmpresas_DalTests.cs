/*
 * Seeds three companies and checks that tbEmpresas_Dal.DevolveRegistos filters by name text and by
 * code. Paging takes the page number first and the page size second, and Total holds the unpaged
 * count on each row.
 */
using System.Linq;
using Dal.ZensazoSistema;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbEmpresas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbEmpresas_DalTests));

        [Fact]
        public void DevolveRegistos_PesquisaEPaginacao()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teContribuinte) VALUES (1, 'Pecas Norte Lda', '500100200'), (2, 'Pecas Sul Lda', '500100300'), (3, 'Oficina Centro', '500100400')");
            var dal = new tbEmpresas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/ZensazoSistema/tbEmpresas_DevolveRegistos.sql");

            // Two of the three names contain the searched word.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, "Pecas", null, null, ficheiro).Select(x => x.byCodigo));
            Assert.Equal("500100400", Assert.Single(dal.DevolveRegistos(3, "", null, null, ficheiro)).teContribuinte);
            // Page 1 of size 2 keeps the first two codes of three, so two rows come back while
            // Total is 3.
            var pagina = dal.DevolveRegistos(0, "", 1, 2, ficheiro);
            Assert.Equal(new[] { 1, 2 }, pagina.Select(x => x.byCodigo));
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
