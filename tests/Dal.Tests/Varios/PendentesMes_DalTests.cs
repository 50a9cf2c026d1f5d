/*
 * Checks that DevolveRegistos groups unpaid sale documents by year and month of due date, for one
 * client or for all.
 */
using System;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class PendentesMes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(PendentesMes_DalTests));

        [Fact]
        public void Pendentes_PorMesDeVencimento_DoClienteOuDeTodos()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Vencimento, moTotal_Liquido, loLiquidado) VALUES " +
                "('FT', 1, 12, '2024-03-10', 100, 0), ('FT', 2, 12, '2024-03-20', 23.5, 0), ('FT', 3, 12, '2024-04-01', 999, 1), ('FT', 4, 13, '2024-05-01', 10, 0)");
            var dal = new PendentesMes_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/PendentesMes_DevolveRegistos.sql");

            // Client 12's unpaid March invoices sum 100 + 23.5 = 123.5. The paid April invoice
            // produces no row.
            var mes = Assert.Single(dal.DevolveRegistos(12, ficheiro));
            Assert.Equal(2024, mes.Ano);
            Assert.Equal(3, mes.Mes);
            Assert.Equal(123.5m, mes.Total);

            // Client 0 adds client 13's May 2024 month, for two rows.
            Assert.Equal(2, dal.DevolveRegistos(0, ficheiro).Count);
        }
    }
}
