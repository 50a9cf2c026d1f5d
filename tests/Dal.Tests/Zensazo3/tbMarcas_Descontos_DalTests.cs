/*
 * Seeds two brands and three discount codes with raw SQL, then checks how tbMarcas_Descontos_Dal
 * matches codes, joins the brand name and pages results.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMarcas_Descontos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMarcas_Descontos_DalTests));

        [Fact]
        public void MarcasDescontos_CodigoContidoOuExatoMarcaEPaginacao()
        {
            Bd.Sql(cs, "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (1, 'BOSCH'), (2, 'FEBI'); " +
                "INSERT INTO tbMarcas_Descontos (teCodigo, inMarca, nuDesconto) VALUES ('A1', 1, 10), ('AB2', 1, 15), ('AB3', 2, 20)");
            var dal = new tbMarcas_Descontos_Dal(cs);
            var f = Bd.Q("tbMarcas_Descontos_DevolveRegistos");

            // The boolean chooses the match mode: true finds codes containing "AB" (AB2, AB3), and
            // false needs an exact code, so "AB" alone finds nothing.
            Assert.Equal(new[] { "AB2", "AB3" }, dal.DevolveRegistos("AB", 0, null, null, true, f).Select(x => x.teCodigo));
            Assert.Empty(dal.DevolveRegistos("AB", 0, null, null, false, f));
            var exato = Assert.Single(dal.DevolveRegistos("A1", 0, null, null, false, f));
            // teMarca comes from the seeded tbMarcas row for brand 1.
            Assert.Equal("BOSCH", exato.teMarca);
            Assert.Equal(10m, exato.nuDesconto);
            // Brand 1 owns A1 and AB2. Page 2 with size 1 returns AB2, and Total is 2, the count
            // for the brand before paging.
            var pagina = Assert.Single(dal.DevolveRegistos(null, 1, 2, 1, null, f));
            Assert.Equal("AB2", pagina.teCodigo);
            Assert.Equal(2, pagina.Total);
        }
    }
}
