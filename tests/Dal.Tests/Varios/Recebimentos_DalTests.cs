/*
 * Checks that DevolveRegistos sums receipt documents by month for the types in a
 * semicolon-separated list.
 */
using System;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Recebimentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Recebimentos_DalTests));

        [Fact]
        public void Recebimentos_DosTiposPedidos_PorMes()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('RE', 1, 40, '2024-06-03', 60), ('RC', 1, 40, '2024-06-09', 15), ('FT', 1, 40, '2024-06-09', 500), ('RE', 2, 41, '2024-07-01', 8)");
            var dal = new Recebimentos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/Recebimentos_DevolveRegistos.sql");

            // A trailing semicolon is accepted. RE 60 + RC 15 = 75 in June, and the FT is left
            // out.
            var junho = Assert.Single(dal.DevolveRegistos(40, "RE;RC;", ficheiro));
            Assert.Equal(6, junho.Mes);
            Assert.Equal(75m, junho.Total);
            // A single type without a separator also works.
            Assert.Equal(60m, Assert.Single(dal.DevolveRegistos(40, "RE", ficheiro)).Total);
            // Client 0 covers all clients, giving one row for June and one for July.
            Assert.Equal(2, dal.DevolveRegistos(0, "RE;RC", ficheiro).Count);
        }
    }
}
