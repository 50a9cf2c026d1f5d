/*
 * Runs the vehicle-series data access class through inserts, filtered and paged reads, an update
 * and a delete on one database. DevolveRegistos takes code, brand, model and description text,
 * then the query file, page number and page size. As the asserts show, 0 or an empty string means
 * no filter.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbViaturas_Modelos_Series_DalTests
    {
        [Fact]
        public void Series_NovaFiltraPaginaAtualizaApaga()
        {
            var dal = new tbViaturas_Modelos_Series_Dal(StandIn.ConnectionString("Z5_Viaturas_Modelos_Series"));
            var ficheiro = StandIn.Ficheiro("Querys/tbViaturas_Modelos_Series_DevolveRegistos.sql");
            Assert.Equal(1, dal.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 1, inModelo = 2, teDescricao = "Clio 1.2 16v", moValor_Estimado = 7000m }, out var mensagem));
            Assert.Equal(2, dal.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 1, inModelo = 2, teDescricao = "Clio 1.5 dCi" }, out mensagem));
            Assert.Equal(3, dal.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 1, inModelo = 4, teDescricao = "Megane 1.5 dCi" }, out mensagem));

            // Brand 1 with model 2 matches the two Clio series in insert order; the Megane series
            // sits under model 4.
            Assert.Equal(new[] { "Clio 1.2 16v", "Clio 1.5 dCi" }, dal.DevolveRegistos(0, 1, 2, "", ficheiro, 0, 0).Select(s => s.teDescricao));
            // The text "dCi" with brand 1 and any model matches codes 2 and 3 across both models.
            Assert.Equal(new[] { 2, 3 }, dal.DevolveRegistos(0, 1, 0, "dCi", ficheiro, 0, 0).Select(s => s.inCodigo));
            Assert.Equal("Megane 1.5 dCi", Assert.Single(dal.DevolveRegistos(0, 0, 0, "", ficheiro, 2, 2)).teDescricao);

            // Code 1 is the only series inserted with an estimated value, so 7000 must read back
            // unchanged.
            var serie = Assert.Single(dal.DevolveRegistos(1, 0, 0, "", ficheiro, 0, 0));
            Assert.Equal(7000m, serie.moValor_Estimado);
            serie.teCilindrada = "1149";
            Assert.True(dal.AtualizaViatura_Modelo_Serie(serie, out mensagem), mensagem);
            Assert.Equal("1149", Assert.Single(dal.DevolveRegistos(1, 0, 0, "", ficheiro, 0, 0)).teCilindrada);
            Assert.True(dal.ApagaViatura_Modelo_Serie(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, 0, 0, "", ficheiro, 0, 0));
        }
    }
}
