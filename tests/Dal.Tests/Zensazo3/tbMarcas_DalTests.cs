/*
 * Drives tbMarcas_Dal through three inserts, filtered and paged reads, a lookup by inTecdoc and an
 * update, and checks each result against the three brands it adds. Every read passes, as its last
 * argument, the value Bd.Q returns for the tbMarcas_DevolveRegistos name.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMarcas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMarcas_DalTests));

        [Fact]
        public void Marcas_AdicionaFiltraTecdocPaginaEAltera()
        {
            var dal = new tbMarcas_Dal(cs);
            var f = Bd.Q("tbMarcas_DevolveRegistos");
            var bosch = dal.AdicionaRegisto(new tbMarcas_Model { teDescricao = "BOSCH", inTecdoc = 30, loWeb = true, inOrdem = 1 }, out var msg);
            Assert.Equal("OK", msg);
            var febi = dal.AdicionaRegisto(new tbMarcas_Model { teDescricao = "FEBI", inOrdem = 2 }, out msg);
            var brembo = dal.AdicionaRegisto(new tbMarcas_Model { teDescricao = "BREMBO", inTecdoc = 65 }, out msg);
            // The second insert's code is not kept, but brembo must be two codes past bosch, so
            // codes are consecutive.
            Assert.Equal(bosch + 2, brembo);

            // Setting the boolean argument to true keeps only BOSCH and BREMBO, the two brands
            // given an inTecdoc value, in that order.
            Assert.Equal(new[] { "BOSCH", "BREMBO" }, dal.DevolveRegistos("", 0, null, null, true, f).Select(x => x.teDescricao));
            // Passing 2 for both paging arguments over three brands returns only FEBI, which is
            // third by description, while Total still counts all three.
            var pagina = Assert.Single(dal.DevolveRegistos(null, 0, 2, 2, null, f));
            Assert.Equal(febi, pagina.inCodigo);
            Assert.Equal(3, pagina.Total);
            // "REM" occurs inside "BREMBO", so the text filter is a contained match and not a
            // prefix match.
            Assert.Equal(brembo, Assert.Single(dal.DevolveRegistos("REM", 0, null, null, null, f)).inCodigo);
            Assert.True(dal.DevolveMarcaIdTecdoc(30).loWeb);

            var marca = dal.DevolveMarcaIdTecdoc(65);
            Assert.Equal(brembo, marca.inCodigo);
            marca.teDescricao = "BREMBO SPA";
            marca.inOrdem = 9;
            Assert.True(dal.AlteraRegisto(marca, out msg), msg);
            // Reading by code, with empty search text, confirms that AlteraRegisto saved both the
            // new description and inOrdem.
            var alterada = Assert.Single(dal.DevolveRegistos("", brembo, null, null, null, f));
            Assert.Equal("BREMBO SPA", alterada.teDescricao);
            Assert.Equal(9, alterada.inOrdem);
        }
    }
}
