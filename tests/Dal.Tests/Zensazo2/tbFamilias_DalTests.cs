/*
 * Checks the family list with its paging, its text and code filters, its link to articles, and the
 * update of a family. xUnit builds a new instance for each test, so the constructor runs before
 * every test and each one starts from the same three families and two articles.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFamilias_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbFamilias_DalTests));
        private readonly tbFamilias_Dal dal = new tbFamilias_Dal(cs);

        public tbFamilias_DalTests()
        {
            // Family 1 has an active article, family 2 has only an inactive one, and family 3 has
            // no article and a NULL image path.
            new Connection(cs).SetExecuta("DELETE FROM tbFamilias; DELETE FROM tbArtigos; " +
                "INSERT INTO tbFamilias (inCodigo, teDescricao, teCaminho_Imagem, inOrdem) VALUES (1, 'Travões', '/f/1.png', 2), (2, 'Filtros', '/f/2.png', 1), (3, 'Pneus', NULL, 3); " +
                "INSERT INTO tbArtigos (inNumero, teDesignacao, loInactivo, inFamilia, inArtigo_Grupo) VALUES (1, 'Pastilhas', 0, 1, 5), (2, 'Filtro ar', 1, 2, 6)");
        }

        [Fact]
        public void Familias_ListaComArtigosEPagina()
        {
            var familias = dal.DevolveRegistos("", 0, null, null, out var paginas);
            Assert.Equal(1, paginas);
            // The list is ordered by description, not by inOrdem, which would put Travões second.
            Assert.Equal(new[] { "Filtros", "Pneus", "Travões" }, familias.Select(f => f.teDescricao));
            // Only Travões counts as having articles, since the one article of Filtros is
            // inactive.
            Assert.Equal(new[] { false, false, true }, familias.Select(f => f.nmTemArtigos));
            // The NULL image of Pneus comes back as an empty string.
            Assert.Equal("", familias[1].teCaminho_Imagem);

            // Page 2 of size 2 holds only the third family, and paginas is 3 rows over 2 per page,
            // rounded up to 2.
            var pagina = dal.DevolveRegistos("", 0, 2, 2, out paginas);
            Assert.Equal("Travões", Assert.Single(pagina).teDescricao);
            Assert.Equal(2, paginas);
            Assert.Equal(3, pagina[0].Total);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistosFiltro("filt", 0, null, null, out paginas)).inCodigo);
            // Group 6 finds Filtros through its article even though that article is inactive.
            Assert.Equal("Filtros", Assert.Single(dal.DevolveRegistosPorGrupoArtigo(6)).teDescricao);
        }

        [Fact]
        public void Familias_AlteraRegisto()
        {
            // The second argument selects family 3 by code.
            var familia = dal.DevolveRegistos("", 3, null, null, out _)[0];
            familia.teDescricao = "Pneus e jantes";
            familia.inOrdem = 9;
            Assert.True(dal.AlteraRegisto(familia, out var mensagem), mensagem);
            familia = dal.DevolveRegistos("", 3, null, null, out _)[0];
            Assert.Equal("Pneus e jantes", familia.teDescricao);
            Assert.Equal(9, familia.inOrdem);
        }

        [Fact]
        public void Familias_TotalComOsFiltrosDaLista()
        {
            // Adds a family with an empty description, which the totals below leave out.
            new Connection(cs).SetExecuta("INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (4, '')");
            // Total stays at 3 although the table now has four rows.
            Assert.Equal(3, dal.DevolveRegistos("", 0, 1, 10, out _)[0].Total);
            // With the text "filt", the total and the page count follow the filter: 1 row on 1
            // page.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos("filt", 0, 1, 1, out var paginas)).Total);
            Assert.Equal(1, paginas);
            // The code filter of DevolveRegistosFiltro also narrows Total to 1.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistosFiltro("", 3, 1, 1, out paginas)).Total);
            Assert.Equal(1, paginas);
        }
    }
}
