/*
 * Seeds three subzones in two zones and checks filtering and paging in tbSubZonas_Dal.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbSubZonas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbSubZonas_DalTests));

        [Fact]
        public void SubZonas_FiltraPorZonaEPagina()
        {
            Bd.Sql(cs, "INSERT INTO tbSubZonas (byCodigo, teDescricao, byZona) VALUES (1, 'Centro', 1), (2, 'Foz', 1), (3, 'Baixa', 2)");
            var dal = new tbSubZonas_Dal(cs);
            var f = Bd.Q("tbSubZonas_DevolveRegistos");

            // The last argument filters by zone: 1 returns subzones 1 and 2, and 0 turns the
            // filter off.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, null, null, null, 1, f).Select(x => x.byCodigo));
            // Page 2 with size 2 over three rows holds only subzone 3, and Total is 3.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "", 2, 2, 0, f));
            Assert.Equal(3, pagina.byCodigo);
            Assert.Equal(3, pagina.Total);
            Assert.Equal("Foz", Assert.Single(dal.DevolveRegistos(0, "Fo", null, null, 0, f)).teDescricao);
        }
    }
}
