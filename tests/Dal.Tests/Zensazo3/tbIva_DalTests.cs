/*
 * Seeds three VAT rates. The test checks paging, in which rows are ordered by rate and each row
 * carries the full count in `Total`, and then filters by exact rate and by a description fragment.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbIva_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbIva_DalTests));

        [Fact]
        public void Iva_PaginaPorTaxaEFiltra()
        {
            Bd.Sql(cs, "INSERT INTO tbIva (byCodigo, nuTaxa, teDescricao) VALUES (1, 23, 'Normal'), (2, 6, 'Reduzida'), (3, 13, 'Intermédia')");
            var dal = new tbIva_Dal(cs);
            var f = Bd.Q("tbIva_DevolveRegistos");

            // Page 1 with a page size of 2 gives rates 6 and 13, and each row's `Total` counts all
            // 3 rates.
            var pagina = dal.DevolveRegistos(null, null, 1, 2, f);
            Assert.Equal(new[] { 6m, 13m }, pagina.Select(x => x.nuTaxa));
            Assert.All(pagina, x => Assert.Equal(3, x.Total));
            // Page 2 holds the remaining rate, 23.
            Assert.Equal(23m, Assert.Single(dal.DevolveRegistos(null, null, 2, 2, f)).nuTaxa);

            var normal = Assert.Single(dal.DevolveRegistos(23m, null, null, null, f));
            Assert.Equal("Normal", normal.teDescricao);
            // When no paging is requested, `Total` stays 0.
            Assert.Equal(0, normal.Total);
            // The fragment "duzi" matches the inside of the description.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(null, "duzi", null, null, f)).byCodigo);
        }
    }
}
