/*
 * Checks label types filtered by text and by code, and read one page at a time.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbEtiquetas_Tipo_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbEtiquetas_Tipo_DalTests));

        [Fact]
        public void EtiquetasTipo_FiltraEPagina()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbEtiquetas_Tipo (inCodigo, teDesignacao) VALUES (1, 'Prateleira'), (2, 'Preço'), (3, 'Prateleira grande')");
            var dal = new tbEtiquetas_Tipo_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbEtiquetas_Tipo_DevolveRegistos.sql");

            // "prateleira" in lower case matches both names containing "Prateleira", so the text
            // match ignores case.
            Assert.Equal(2, dal.DevolveRegistos(0, "prateleira", null, null, ficheiro).Count);
            Assert.Equal("Preço", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDesignacao);
            // Page 2 at 2 rows per page holds only the third type, while Total still counts all 3
            // rows.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "", 2, 2, ficheiro));
            Assert.Equal(3, pagina.inCodigo);
            Assert.Equal(3, pagina.Total);
        }
    }
}
