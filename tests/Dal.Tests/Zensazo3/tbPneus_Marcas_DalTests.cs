/*
 * Seeds three tyre brands and checks paging and filtering in tbPneus_Marcas_Dal.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbPneus_Marcas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbPneus_Marcas_DalTests));

        [Fact]
        public void PneusMarcas_PaginaEFiltra()
        {
            Bd.Sql(cs, "INSERT INTO tbPneus_Marcas (inCodigo, teDescricao) VALUES (1, 'Michelin'), (2, 'Continental'), (3, 'Bridgestone')");
            var dal = new tbPneus_Marcas_Dal(cs);
            var f = Bd.Q("tbPneus_Marcas_DevolveRegistos");

            // Passing 2 for both paging arguments returns one row, Michelin, which is last when
            // the three sort by description. Total stays at 3.
            var pagina = Assert.Single(dal.DevolveRegistos(0, null, 2, 2, f));
            Assert.Equal("Michelin", pagina.teDescricao);
            Assert.Equal(3, pagina.Total);
            // "nent" occurs inside "Continental", so the description filter is a contained match.
            // Code 3 with empty text finds Bridgestone.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, "nent", null, null, f)).inCodigo);
            Assert.Equal("Bridgestone", Assert.Single(dal.DevolveRegistos(3, "", null, null, f)).teDescricao);
        }
    }
}
