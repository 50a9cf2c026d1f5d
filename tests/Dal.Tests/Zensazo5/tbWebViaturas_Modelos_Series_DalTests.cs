/*
 * Runs the series DAL through inserts, reads filtered by brand, model, text and page, an update
 * and a delete. DevolveRegistos takes id, brand, model, text, the query file, page and page size,
 * with 0 or an empty string meaning no filter. Ids 1 to 3 are expected in insert order from an
 * empty table.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebViaturas_Modelos_Series_DalTests
    {
        [Fact]
        public void WebSeries_NovaFiltraPaginaAtualizaApaga()
        {
            var dal = new tbWebViaturas_Modelos_Series_Dal(StandIn.ConnectionString("Z5_WebViaturas_Modelos_Series"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWebViaturas_Modelos_Series_DevolveRegistos.sql");
            Assert.Equal(1, dal.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = 1, inModelo = 2, teDescricao = "Clio 1.2", moValor_Estimado = 6500m }, out var mensagem));
            Assert.Equal(2, dal.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = 1, inModelo = 3, teDescricao = "Megane 1.5" }, out mensagem));
            Assert.Equal(3, dal.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = 2, inModelo = 4, teDescricao = "A3 1.6" }, out mensagem));

            // Brand 1 owns series 1 and 2, so filtering by brand returns exactly those ids.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, 1, 0, "", ficheiro, 0, 0).Select(s => s.inCodigo));
            // Model 3 is set only on the Megane series.
            Assert.Equal("Megane 1.5", Assert.Single(dal.DevolveRegistos(0, 0, 3, "", ficheiro, 0, 0)).teDescricao);
            // Sorted by description the rows run A3 1.6, Clio 1.2, Megane 1.5, so page 2 of size 1
            // is Clio 1.2.
            Assert.Equal("Clio 1.2", Assert.Single(dal.DevolveRegistos(0, 0, 0, "", ficheiro, 2, 1)).teDescricao);

            var serie = Assert.Single(dal.DevolveRegistos(0, 0, 0, "Clio", ficheiro, 0, 0));
            Assert.Equal(6500m, serie.moValor_Estimado);
            serie.teCilindrada = "1149";
            Assert.True(dal.AtualizaViatura_Modelo_Serie(serie, out mensagem), mensagem);
            Assert.Equal("1149", Assert.Single(dal.DevolveRegistos(1, 0, 0, "", ficheiro, 0, 0)).teCilindrada);
            // After the delete, a read by id 1 comes back as an empty list rather than failing.
            Assert.True(dal.ApagaViatura_Modelo_Serie(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, 0, 0, "", ficheiro, 0, 0));
        }
    }
}
