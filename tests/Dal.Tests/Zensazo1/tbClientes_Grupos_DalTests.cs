/*
 * Checks filtering by code and description in tbClientes_Grupos_Dal.DevolveRegistos, together with
 * its paging, over three groups that the static constructor seeds once.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbClientes_Grupos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbClientes_Grupos_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbClientes_grupos_DevolveRegistos.sql");

        static tbClientes_Grupos_DalTests() =>
            new Connection(cs).SetExecuta("INSERT INTO tbClientes_Grupos (inCodigo, teDescricao) VALUES (1, 'Mecânica'), (2, 'Pintura'), (3, 'Mecânica rápida')");

        [Fact]
        public void DevolveRegistos_FiltraPorCodigoEDescricao()
        {
            var dal = new tbClientes_Grupos_Dal(cs);
            Assert.Equal("Pintura", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            // The test sorts the result before comparing, so only the membership of groups 1 and 3
            // is checked, not the query's order.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "Mecânica", null, null, ficheiro).Select(r => r.inCodigo).OrderBy(i => i));
        }

        [Fact]
        public void DevolveRegistos_PaginaEDevolveOTotal()
        {
            // Page 2 with 2 rows per page holds only the third group, while its Total is the
            // unpaged count of 3.
            var pagina = new tbClientes_Grupos_Dal(cs).DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
