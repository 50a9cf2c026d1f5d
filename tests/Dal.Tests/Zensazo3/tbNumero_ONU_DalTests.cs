/*
 * Adds three UN numbers through tbNumero_ONU_Dal.NovoRegisto, then checks paging, the filters by
 * article, code and description, and deletion by article.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbNumero_ONU_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbNumero_ONU_DalTests));

        [Fact]
        public void NumeroOnu_NovoFiltraPaginaEApaga()
        {
            var dal = new tbNumero_ONU_Dal(cs);
            var f = Bd.Q("tbNumero_ONU_DevolveRegistos");
            Assert.True(dal.NovoRegisto(new tbNumero_ONU_Model { inArtigo = 10, teCodigo = "UN1203", teDescricao = "Gasolina" }, out var msg), msg);
            Assert.True(dal.NovoRegisto(new tbNumero_ONU_Model { inArtigo = 11, teCodigo = "UN1202", teDescricao = "Gasóleo" }, out msg), msg);
            Assert.True(dal.NovoRegisto(new tbNumero_ONU_Model { inArtigo = 12, teCodigo = "UN2794", teDescricao = "Baterias" }, out msg), msg);

            // "UN12" matches UN1203 and UN1202, so Total is 2. The one-row first page holds
            // article 11, whose code UN1202 sorts first.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "UN12", null, 1, 1, f));
            Assert.Equal(11, pagina.inArtigo);
            Assert.Equal(2, pagina.Total);
            // Article 10 as the first argument returns only that article's row.
            Assert.Equal("Gasolina", Assert.Single(dal.DevolveRegistos(10, null, null, null, null, f)).teDescricao);
            // The third argument searches descriptions: "Bater" occurs in "Baterias".
            Assert.Equal(12, Assert.Single(dal.DevolveRegistos(0, null, "Bater", null, null, f)).inArtigo);

            // ApagaRegisto takes the article number, here 12. The remaining rows list in code
            // order: UN1202 (article 11), then UN1203 (article 10).
            Assert.True(dal.ApagaRegisto(12, out msg), msg);
            Assert.Equal(new[] { 11, 10 }, dal.DevolveRegistos(0, null, null, null, null, f).Select(x => x.inArtigo));
        }
    }
}
