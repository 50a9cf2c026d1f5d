/*
 * Checks the operator sales rankings and monthly totals of Operadores_Dal. Before each test the
 * constructor resets operators and headers and seeds today's documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Operadores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Operadores_DalTests));
        private readonly Operadores_Dal dal = new Operadores_Dal(cs);

        public Operadores_DalTests()
        {
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("DELETE FROM tbOperadores; DELETE FROM tbVendas_Cabecalhos; " +
                "INSERT INTO tbOperadores (byNumero, teNome) VALUES (1, 'Ana'), (2, 'Rui'), (3, 'Eva'); " +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byOperador, dhData_Emissao, moTotal_Descontado) VALUES " +
                $"('FT', 1, 1, '{hoje}', 100), ('FT', 2, 2, '{hoje}', 500), ('NC', 1, 2, '{hoje}', 20), ('FT', 3, 3, '{hoje}', 300)");
        }

        [Fact]
        public void TopVendas_LimitadoAoNumeroPedido()
        {
            // Operator 2 sums 500 + 20 = 520 (the NC counts too), operator 3 has 300 and operator
            // 1 has 100. A limit of 2 keeps the first two.
            var top = dal.TopVendasAnoAtual(StandIn.Ficheiro("Querys/AnaliseGrafica/Operadores_TopVendasAnoAtual.sql"), 2);
            Assert.Equal(new[] { "Rui", "Eva" }, top.Select(x => x.Nome));
            Assert.Equal(520m, top[0].Total);

            // A limit of 0 returns all three operators.
            Assert.Equal(3, dal.TopVendasUltimos6Meses(StandIn.Ficheiro("Querys/AnaliseGrafica/Operadores_TopVendasUltimos6Meses.sql"), 0).Count);
        }

        [Fact]
        public void TotaisVendasbyOperador_SoOsDocumentosPedidos()
        {
            // Only FT counts, so operator 2 totals 500 and the NC for 20 is left out.
            var mes = Assert.Single(dal.DevolveTotaisVendasbyOperador(2, new List<string> { "FT" }, StandIn.Ficheiro("Querys/AnaliseGrafica/Operadores_DevolveTotaisVendasbyOperador.sql")));
            Assert.Equal(DateTime.Today.Month, mes.Mes);
            Assert.Equal(500m, mes.Total);
        }
    }
}
