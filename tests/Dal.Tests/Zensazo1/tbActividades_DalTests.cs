/*
 * Seeds three activities once in the static constructor and checks that
 * tbActividades_Dal.DevolveRegistos filters by code and by description text. Paging takes the page
 * number then the page size, and Total holds the unpaged count.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbActividades_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbActividades_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbActividades_DevolveRegistos.sql");

        /// <summary>
        /// Runs once per class, so both tests read the same three rows.
        /// </summary>
        static tbActividades_DalTests() =>
            new Connection(cs).SetExecuta("INSERT INTO tbActividades (inCodigo, teDescricao) VALUES (1, 'Mecânica'), (2, 'Pintura'), (3, 'Mecânica rápida')");

        [Fact]
        public void DevolveRegistos_FiltraPorCodigoEDescricao()
        {
            var dal = new tbActividades_Dal(cs);
            Assert.Equal("Pintura", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            // Results are sorted before comparing, so only membership is checked. The accented
            // text matches both descriptions that contain it.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "Mecânica", null, null, ficheiro).Select(r => r.inCodigo).OrderBy(i => i));
        }

        [Fact]
        public void DevolveRegistos_PaginaEDevolveOTotal()
        {
            // Page 2 of size 2 over three rows leaves only code 3, and Total on that row is still
            // 3.
            var pagina = new tbActividades_Dal(cs).DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
