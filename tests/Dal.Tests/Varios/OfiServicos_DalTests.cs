/*
 * Checks that DevolveRegistos returns unpaid service documents filtered by document types and
 * branch.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiServicos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiServicos_DalTests));

        [Fact]
        public void DevolveRegistos_ServicosAbertosDosDocumentosEFilial()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial, teNome, teProcesso, inEstado, loLiquidado, dhData_Emissao) VALUES " +
                "('OR', 1, 1, 'Carlos', '11-AA-11', 2, 0, '2024-10-01'), ('OR', 2, 2, 'Paula', '22-BB-22', 1, 0, '2024-10-02'), ('OR', 3, 1, 'Pago', '', 0, 1, '2024-10-03'), ('FT', 4, 1, 'Fatura', '', 0, 0, '2024-10-04')");
            var dal = new OfiServicos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiServicos_DevolveRegistos.sql");

            // Branch 1 with OR leaves only document 1. Document 3 has loLiquidado set, and
            // document 2 is on branch 2.
            var servico = Assert.Single(dal.DevolveRegistos(new List<string> { "OR" }, 1, ficheiro));
            Assert.Equal("11-AA-11", servico.teProcesso);
            Assert.Equal(2, servico.inEstado);
            // Branch 0 covers all branches.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(new List<string> { "OR" }, 0, ficheiro).Select(x => x.inDocumento_Numero));
            // An empty type list drops the type filter, so the unpaid FT 4 joins OR 1 and 2.
            Assert.Equal(3, dal.DevolveRegistos(new List<string>(), 0, ficheiro).Count);
        }
    }
}
