/*
 * Checks the web fuel log: three refuels are added and get codes 1 to 3. They are read back by
 * code, by operator, by date window, and by plate with paging. DateTime.MinValue for both dates
 * leaves the window open, and total reports the unpaged count.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebViaturas_Combustivel_DalTests
    {
        [Fact]
        public void Combustivel_AdicionaFiltraDatasPagina()
        {
            var dal = new tbWebViaturas_Combustivel_Dal(StandIn.ConnectionString("Z5_WebViaturas_Combustivel"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWebViaturas_Combustivel_DevolveRegistos.sql");
            var nada = DateTime.MinValue;
            Assert.Equal(1, dal.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "AA-11-BB", byOperador = 2, teLocal = "Braga", moLitros = 40.5m, moPreco_Litro = 1.789m, dhData = new DateTime(2024, 1, 10) }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "AA-11-BB", byOperador = 3, dhData = new DateTime(2024, 2, 10) }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWebViaturas_Combustivel_Model { teMatricula = "CC-22-DD", byOperador = 2, dhData = new DateTime(2024, 2, 15) }, out mensagem));

            // The decimals must come back exactly, including the three places of the price per
            // litre.
            var abastecimento = Assert.Single(dal.DevolveRegistos(1, "", 0, null, null, nada, nada, out var total, ficheiro));
            Assert.Equal(40.5m, abastecimento.moLitros);
            Assert.Equal(1.789m, abastecimento.moPreco_Litro);
            Assert.Equal("Braga", abastecimento.teLocal);
            // Operator 2 made refuels 1 and 3, and they come back in descending order.
            Assert.Equal(new[] { 3, 1 }, dal.DevolveRegistos(0, "", 2, null, null, nada, nada, out total, ficheiro).ConvertAll(c => c.inCodigo));
            // The window holds the second and third refuels but not the first, again in descending
            // order.
            Assert.Equal(new[] { 3, 2 }, dal.DevolveRegistos(0, "", 0, null, null, new DateTime(2024, 2, 1), new DateTime(2024, 3, 1), out total, ficheiro).ConvertAll(c => c.inCodigo));

            // Plate AA-11-BB has refuels 1 and 2. Page 2 of size 1 is refuel 1, and both Total and
            // total are 2.
            var pagina = dal.DevolveRegistos(0, "AA-11-BB", 0, 2, 1, nada, nada, out total, ficheiro);
            Assert.Equal(1, Assert.Single(pagina).inCodigo);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, total);
        }
    }
}
