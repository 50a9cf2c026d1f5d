/*
 * Checks tbCatalogacao_Dal.DevolveRegistos, which filters catalogue-article links by catalogue, by
 * article or by both, with zero turning a filter off. Its rows also carry reference fields that
 * come from tbCatalogos.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCatalogacao_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCatalogacao_DalTests));

        [Fact]
        public void DevolveRegistos_FiltraPorCatalogoEArtigo()
        {
            var bd = new Connection(cs);
            bd.SetExecuta("INSERT INTO tbCatalogos (inCodigo, teReferencia1, teReferencia2) VALUES (1, 'VW', 'Golf'), (2, 'VW', 'Polo')");
            // Article 100 belongs to catalogues 1 and 2, and catalogue 1 also holds article 101.
            bd.SetExecuta("INSERT INTO tbCatalogacao (inCatalogo, inArtigo) VALUES (1, 100), (1, 101), (2, 100)");
            var dal = new tbCatalogacao_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCatalogacao_DevolveRegistos.sql");

            Assert.Equal(new[] { 100, 101 }, dal.DevolveRegistos(1, 0, ficheiro).Select(c => c.inArtigo));
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, 100, ficheiro).Select(c => c.inCatalogo));
            // Catalogue 2 with article 100 matches one link, and its teReferencia2 comes from the
            // tbCatalogos row inserted above, so that table must be filled first.
            Assert.Equal("Polo", Assert.Single(dal.DevolveRegistos(2, 100, ficheiro)).teReferencia2);
        }
    }
}
