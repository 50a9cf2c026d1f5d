/*
 * Checks shipping method lookup by text, by code and by page.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbExpedicoes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbExpedicoes_DalTests));

        [Fact]
        public void Expedicoes_FiltraEPagina()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbExpedicoes (byCodigo, teDescricao) VALUES (1, 'CTT Expresso'), (2, 'Transportadora'), (3, 'CTT Normal')");
            var dal = new tbExpedicoes_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbExpedicoes_DevolveRegistos.sql");

            // "ctt" matches codes 1 and 3 regardless of case.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "ctt", null, null, ficheiro).Select(e => e.byCodigo));
            Assert.Equal("Transportadora", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            // Page 1 at 2 per page gives codes 1 and 2.
            var pagina = dal.DevolveRegistos(0, "", 1, 2, ficheiro);
            Assert.Equal(new[] { 1, 2 }, pagina.Select(e => e.byCodigo));
            // Total reports all 3 rows, not just the 2 on the page.
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
