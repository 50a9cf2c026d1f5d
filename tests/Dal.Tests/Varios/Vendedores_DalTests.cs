/*
 * Checks that Vendedores_Dal.DevolveTotaisVendasbyVendedor sums moTotal_Descontado for one seller
 * over only the document types passed in, giving a single total row.
 */
using System;
using System.Collections.Generic;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Vendedores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Vendedores_DalTests));

        [Fact]
        public void TotaisVendasbyVendedor_SoOsDocumentosPedidos()
        {
            // The rows are dated the day the test runs, formatted as yyyy-MM-dd for the SQL
            // literal.
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byVendedor, dhData_Emissao, moTotal_Descontado) VALUES " +
                $"('FT', 1, 4, '{hoje}', 70), ('FS', 1, 4, '{hoje}', 30), ('FT', 2, 5, '{hoje}', 900)");
            var dal = new Vendedores_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/Vendedores_DevolveTotaisVendasbyVendedor.sql");

            Assert.Equal(70m, Assert.Single(dal.DevolveTotaisVendasbyVendedor(4, new List<string> { "FT" }, ficheiro)).Total);
            // Adding FS gives 70 + 30 = 100 in one row, and seller 5's 900 never counts.
            Assert.Equal(100m, Assert.Single(dal.DevolveTotaisVendasbyVendedor(4, new List<string> { "FT", "FS" }, ficheiro)).Total);
        }
    }
}
