/*
 * Checks filtering by code and description in tbCategorias_Dal.DevolveRegistos, together with its
 * paging. The static constructor seeds three categories once for the whole class.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCategorias_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCategorias_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCategorias_DevolveRegistos.sql");

        static tbCategorias_DalTests() =>
            new Connection(cs).SetExecuta("INSERT INTO tbCategorias (teCodigo, teDescricao) VALUES ('A', 'Revendedor'), ('B', 'Oficina'), ('C', 'Revendedor final')");

        [Fact]
        public void DevolveRegistos_FiltraPaginaEDevolveOTotal()
        {
            var dal = new tbCategorias_Dal(cs);
            Assert.Equal("Oficina", Assert.Single(dal.DevolveRegistos("B", "", null, null, ficheiro)).teDescricao);
            // Descriptions match by substring, and Revendedor appears in both A and C.
            Assert.Equal(new[] { "A", "C" }, dal.DevolveRegistos("", "Revendedor", null, null, ficheiro).Select(c => c.teCodigo));

            // Page 1 with 2 rows per page returns A and B. Each row carries Total, which is the
            // full match count of 3 before paging.
            var pagina = dal.DevolveRegistos("", "", 1, 2, ficheiro);
            Assert.Equal(new[] { "A", "B" }, pagina.Select(c => c.teCodigo));
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
