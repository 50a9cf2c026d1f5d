/*
 * Checks that DevolveTotaisCompras sums purchase header totals per month and leaves out a document
 * dated five years back.
 */
using System;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class FornecedoresTotais_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(FornecedoresTotais_DalTests));

        [Fact]
        public void TotaisCompras_PorMes()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, moTotal_Descontado) VALUES " +
                $"('VFA', 1, '{DateTime.Today:yyyy-MM-dd}', 40.5), ('VFA', 2, '{DateTime.Today:yyyy-MM-dd}', 9.5), ('VFA', 3, '{DateTime.Today.AddYears(-5):yyyy-MM-dd}', 1000)");

            // Both of today's documents land in the current month: 40.5 + 9.5 = 50. The old 1000
            // produces no row.
            var mes = Assert.Single(new FornecedoresTotais_Dal(cs).DevolveTotaisCompras(StandIn.Ficheiro("Querys/AnaliseGrafica/FornecedoresTotais_DevolveTotaisCompras.sql")));
            Assert.Equal(DateTime.Today.Month, mes.Mes);
            Assert.Equal(50m, mes.Total);
        }
    }
}
