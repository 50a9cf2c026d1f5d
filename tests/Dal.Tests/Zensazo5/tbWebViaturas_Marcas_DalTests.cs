/*
 * Drives the brand DAL through inserts, reads filtered by id, description text and page, and an
 * update against its own database. Inserts return the new id, so the expected 1 and 2 hold only if
 * the table starts empty, and the read by id 1 after the update relies on that numbering.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebViaturas_Marcas_DalTests
    {
        [Fact]
        public void WebMarcas_NovaListaPaginaAtualiza()
        {
            var dal = new tbWebViaturas_Marcas_Dal(StandIn.ConnectionString("Z5_WebViaturas_Marcas"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWebViaturas_Marcas_DevolveRegistos.sql");
            // Renault is inserted first with loAlterado set, so it can later be found by text and
            // have its flag cleared.
            Assert.Equal(1, dal.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Renault", teCodigo_TORNEVAN = "RN", loAlterado = true }, out var mensagem));
            Assert.Equal(2, dal.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Audi" }, out mensagem));

            Assert.Equal(new[] { "Audi", "Renault" }, dal.DevolveRegistos(0, "", ficheiro, 0, 0).Select(m => m.teDescricao));
            // Rows come back ordered by description, Audi then Renault, so page 2 of one row per
            // page yields Renault, while 0 and 0 return every row.
            Assert.Equal("Renault", Assert.Single(dal.DevolveRegistos(0, "", ficheiro, 2, 1)).teDescricao);
            var marca = Assert.Single(dal.DevolveRegistos(0, "ena", ficheiro, 0, 0));
            Assert.True(marca.loAlterado);
            Assert.Equal("RN", marca.teCodigo_TORNEVAN);

            // Clearing the flag checks that the update writes false, not only new text.
            marca.loAlterado = false;
            marca.teCatalogo = "K1";
            Assert.True(dal.AtualizaViatura_Marca(marca, out mensagem), mensagem);
            marca = Assert.Single(dal.DevolveRegistos(1, "", ficheiro, 0, 0));
            Assert.False(marca.loAlterado);
            Assert.Equal("K1", marca.teCatalogo);
        }
    }
}
