/*
 * Checks that DevolveRegistos sums this year's sale totals, either for one client or for all
 * clients.
 */
using System;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Rapel_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Rapel_DalTests));

        [Fact]
        public void Rapel_VendasDoAnoDoCliente()
        {
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Descontado) VALUES " +
                $"('FT', 1, 31, '{hoje}', 200), ('FT', 2, 31, '{hoje}', 50), ('FT', 3, 32, '{hoje}', 5), ('FT', 4, 31, '{DateTime.Today.AddYears(-1):yyyy-MM-dd}', 700)");
            var dal = new Rapel_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/Rapel_DevolveRegistos.sql");

            // Client 31 has 200 + 50 this year. Last year's 700 is left out.
            Assert.Equal(250m, Assert.Single(dal.DevolveRegistos(31, ficheiro)).Total);
            // Client 0 sums every client into a single row: 250 + 5 = 255.
            Assert.Equal(255m, Assert.Single(dal.DevolveRegistos(0, ficheiro)).Total);
        }
    }
}
