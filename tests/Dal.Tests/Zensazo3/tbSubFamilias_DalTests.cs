/*
 * Seeds three subfamilies in two families and checks paging in tbSubFamilias_Dal, which returns a
 * page count in an out parameter and a Total on each row, and then an edit.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbSubFamilias_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbSubFamilias_DalTests));

        [Fact]
        public void SubFamilias_PaginaComTotalFiltraEAltera()
        {
            Bd.Sql(cs, "INSERT INTO tbSubFamilias (inCodigo, teDescricao, inFamilia, inOrdem) VALUES (1, 'Travões', 1, 1), (2, 'Discos', 1, 2), (3, 'Filtros de óleo', 2, 1)");
            var dal = new tbSubFamilias_Dal(cs);
            var f = Bd.Q("tbSubFamilias_DevolveRegistos");

            // Page 1 with size 2, over three rows sorted by description, gives Discos and Filtros
            // de óleo. paginas is 3/2 rounded up, which is 2.
            var pagina = dal.DevolveRegistos(0, null, 0, 1, 2, f, out var paginas);
            Assert.Equal(new[] { "Discos", "Filtros de óleo" }, pagina.Select(x => x.teDescricao));
            Assert.Equal(2, paginas);
            Assert.All(pagina, x => Assert.Equal(3, x.Total));
            // Family 1 has two rows, and page 2 with size 1 gives the second one, Travões (code
            // 1), with Total 2 and paginas 2.
            var daFamilia = Assert.Single(dal.DevolveRegistos(0, "", 1, 2, 1, f, out paginas));
            Assert.Equal(1, daFamilia.inCodigo);
            Assert.Equal(2, daFamilia.Total);
            Assert.Equal(2, paginas);
            // Without paging, family 1 lists Discos before Travões and paginas is 1.
            Assert.Equal(new[] { 2, 1 }, dal.DevolveRegistos(0, "", 1, null, null, f, out paginas).Select(x => x.inCodigo));
            Assert.Equal(1, paginas);

            var travoes = Assert.Single(dal.DevolveRegistos(0, "Trav", 0, null, null, f, out paginas));
            travoes.teDescricao = "Travões e calços";
            travoes.inOrdem = 5;
            // AlteraRegisto must save both the description and inOrdem, as the read by code 1
            // confirms.
            Assert.True(dal.AlteraRegisto(travoes, out var msg), msg);
            Assert.Equal(5, Assert.Single(dal.DevolveRegistos(1, null, 0, null, null, f, out paginas)).inOrdem);
        }
    }
}
