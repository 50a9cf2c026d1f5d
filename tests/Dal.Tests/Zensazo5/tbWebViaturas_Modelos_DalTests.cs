/*
 * Runs the model DAL through inserts, reads filtered by description text, brand and page, an
 * update and a delete. The returned ids 1 to 3 assume an empty table, and every later read by id 1
 * targets the Clio row.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebViaturas_Modelos_DalTests
    {
        [Fact]
        public void WebModelos_NovoFiltraPaginaAtualizaApaga()
        {
            var dal = new tbWebViaturas_Modelos_Dal(StandIn.ConnectionString("Z5_WebViaturas_Modelos"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWebViaturas_Modelos_DevolveRegistos.sql");
            Assert.Equal(1, dal.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { teDescricao = "Clio", inMarca = 1, moValor_Estimado = 9000.5m }, out var mensagem));
            Assert.Equal(2, dal.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { teDescricao = "A3", inMarca = 2 }, out mensagem));
            Assert.Equal(3, dal.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { teDescricao = "Megane", inMarca = 1 }, out mensagem));

            // The third argument filters by brand: brand 1 holds Clio and Megane, while A3 belongs
            // to brand 2.
            Assert.Equal(new[] { "Clio", "Megane" }, dal.DevolveRegistos(0, "", 1, ficheiro, 0, 0).Select(m => m.teDescricao));
            // With all three ordered A3, Clio, Megane, page 2 of size 1 returns Clio.
            Assert.Equal("Clio", Assert.Single(dal.DevolveRegistos(0, "", 0, ficheiro, 2, 1)).teDescricao);
            var clio = Assert.Single(dal.DevolveRegistos(0, "li", 0, ficheiro, 0, 0));
            // The decimal estimate must keep its fraction through the round trip.
            Assert.Equal(9000.5m, clio.moValor_Estimado);

            clio.teCilindrada = "1461";
            // Moving Clio to brand 2 shows the update also writes the brand column.
            clio.inMarca = 2;
            Assert.True(dal.AtualizaViatura_Modelo(clio, out mensagem), mensagem);
            Assert.Equal("1461", Assert.Single(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0)).teCilindrada);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0)).inMarca);
            Assert.True(dal.ApagaViatura_Modelo(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, "", 0, ficheiro, 0, 0));
        }
    }
}
