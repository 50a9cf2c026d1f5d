/*
 * Runs the vehicle-model data access class through inserts, filtered and paged reads, an update
 * and a delete on one database. Every read goes through DevolveRegistos with the same query file.
 * Later asserts rely on the three inserts having received codes 1, 2 and 3 in that order.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Modelos_DalTests
    {
        [Fact]
        public void Modelos_NovoFiltraPaginaAtualizaApaga()
        {
            var dal = new tbViaturas_Modelos_Dal(StandIn.ConnectionString("Z5_Viaturas_Modelos"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Modelos_DevolveRegistos.sql");
            Assert.Equal(1, dal.NovoViatura_Modelo(new tbViaturas_Modelos_Model { teDescricao = "Clio", inMarca = 1, teCilindrada = "1200", moValor_Estimado = 8500.25m }, out var mensagem));
            Assert.Equal(2, dal.NovoViatura_Modelo(new tbViaturas_Modelos_Model { teDescricao = "Megane", inMarca = 1 }, out mensagem));
            Assert.Equal(3, dal.NovoViatura_Modelo(new tbViaturas_Modelos_Model { teDescricao = "A3", inMarca = 2 }, out mensagem));

            // The third argument filters by brand: brand 1 holds Clio and Megane, and A3 under
            // brand 2 is left out.
            Assert.Equal(new[] { "Clio", "Megane" }, dal.DevolveRegistos(0, "", 1, ficheiro, 0, 0).Select(m => m.teDescricao));
            // The last two arguments act as page number and page size. In the order the asserts
            // show, the rows are A3, Clio, Megane, so page 3 of size 1 is Megane, while Total
            // still counts all 3 matches.
            var pagina = Assert.Single(dal.DevolveRegistos(0, "", 0, ficheiro, 3, 1));
            Assert.Equal("Megane", pagina.teDescricao);
            Assert.Equal(3, pagina.Total);
            // A partial description matches; "Cli" picks only Clio, whose decimal value must come
            // back unrounded.
            var clio = Assert.Single(dal.DevolveRegistos(0, "Cli", 0, ficheiro, 0, 0));
            Assert.Equal(8500.25m, clio.moValor_Estimado);

            clio.teCilindrada = "1500";
            clio.inMarca = 2;
            Assert.True(dal.AtualizaViatura_Modelo(clio, out mensagem), mensagem);
            // A first argument of 1 selects by code, so this reads back the row just updated.
            Assert.Equal("1500", Assert.Single(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0)).teCilindrada);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0)).inMarca);
            Assert.True(dal.ApagaViatura_Modelo(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0));
        }
    }
}
