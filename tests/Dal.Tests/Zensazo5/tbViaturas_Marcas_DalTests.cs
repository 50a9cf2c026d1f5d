/*
 * Checks tbViaturas_Marcas_Dal by adding Renault and then Audi with codes 1 and 2, then listing,
 * paging, searching by part of the name and updating. Listing is expected in description order, so
 * Audi comes first although it was added second.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Marcas_DalTests
    {
        [Fact]
        public void Marcas_NovaListaPaginaAtualiza()
        {
            var dal = new tbViaturas_Marcas_Dal(StandIn.ConnectionString("Z5_Viaturas_Marcas"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Marcas_DevolveRegistos.sql");
            Assert.Equal(1, dal.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Renault", teCodigo_TORNEVAN = "RN", teCatalogo = "C1" }, out var mensagem));
            Assert.Equal(2, dal.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Audi" }, out mensagem));

            Assert.Equal(new[] { "Audi", "Renault" }, dal.DevolveRegistos(0, "", ficheiro, 0, 0).Select(m => m.teDescricao));
            // Page 2 of size 1 holds Renault, and Total still counts both brands.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "", ficheiro, 2, 1));
            Assert.Equal("Renault", pagina.teDescricao);
            Assert.Equal(2, pagina.Total);
            // enau sits inside Renault, so the description filter is expected to match text
            // anywhere in the name.
            var marca = Assert.Single(dal.DevolveRegistos(0, "enau", ficheiro, 0, 0));
            Assert.Equal("RN", marca.teCodigo_TORNEVAN);

            marca.teCatalogo = "C9";
            Assert.True(dal.AtualizaViatura_Marca(marca, out mensagem), mensagem);
            // Reading by code 1 confirms the catalogue change was stored on Renault.
            Assert.Equal("C9", Assert.Single(dal.DevolveRegistos(1, "", ficheiro, 0, 0)).teCatalogo);
        }
    }
}
