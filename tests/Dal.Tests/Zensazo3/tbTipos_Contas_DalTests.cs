/*
 * Checks paging and filtering in tbTipos_Contas_Dal over three inserted account types.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTipos_Contas_DalTests
    {
        [Fact]
        public void TiposContas_PaginaEFiltra()
        {
            var cs = Bd.Cs(nameof(tbTipos_Contas_DalTests));
            Bd.Sql(cs, "INSERT INTO tbTipos_Contas (byCodigo, teDescricao) VALUES (1, 'Caixa'), (2, 'Banco'), (3, 'Cartão')");
            var dal = new tbTipos_Contas_Dal(cs);
            var f = Bd.Q("tbTipos_Contas_DevolveRegistos");

            // Page 1 of size 2 returns codes 1 and 2. Each row carries Total 3, the count of all
            // matching rows rather than of the page.
            var pagina = dal.DevolveRegistos(0, null, 1, 2, f);
            Assert.Equal(new[] { 1, 2 }, pagina.Select(x => x.byCodigo));
            Assert.All(pagina, x => Assert.Equal(3, x.Total));
            // Null paging arguments return every match, and Ban matches only the second
            // description.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, "Ban", null, null, f)).byCodigo);
            Assert.Equal("Cartão", Assert.Single(dal.DevolveRegistos(3, "", null, null, f)).teDescricao);
        }
    }
}
