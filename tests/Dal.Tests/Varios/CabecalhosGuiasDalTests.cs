/*
 * Checks that DevolveGuias, run with a query file, returns the guide headers of the given types
 * for one branch. Each header is joined with the client category and operator name and carries
 * counts of lines to collect and collected.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.MonitorGS.Data.Classes;
using Xunit;

namespace Dal.Tests.Varios
{
    public class CabecalhosGuiasDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(CabecalhosGuiasDalTests));

        [Fact]
        public void DevolveGuias_DosTiposEFilial_ComAsPecasRecolhidas()
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbClientes (inCodigo, teCategoria) VALUES (5, 'Oficina'); INSERT INTO tbOperadores (byNumero, teNome) VALUES (3, 'Rita'); " +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial, inEntidade, teNome, byOperador, inEstado, inTipo_Servico, dhData_Execucao, teExpedicao_Descricao) VALUES " +
                "('GT', 1, 1, 5, 'Auto Lima', 3, 2, 1, '2024-09-01 10:00:00', 'Estafeta'), ('GR', 2, 1, 5, 'Auto Lima', 3, 0, 0, '2024-09-01', ''), ('GT', 3, 2, 5, 'Outra', 3, 0, 0, '2024-09-01', ''); " +
                "INSERT INTO tbVendas_Linhas (inNumero_Linha, teDocumento_Tipo, inDocumento_Numero, loRequisitar) VALUES (1, 'GT', 1, 1), (2, 'GT', 1, 0), (3, 'GT', 1, NULL)");

            // With type GT and branch 1, GR 2 fails on type and GT 3 on branch, so one guide
            // remains.
            var guias = new CabecalhosGuiasDal(cs).DevolveGuias(new List<string> { "GT" }, 1, StandIn.Ficheiro("Querys/MonitorGS/CabecalhosGuias_DevolveGuias.sql"));
            var guia = Assert.Single(guias);
            Assert.Equal(1, guia.NumeroDocumento);
            Assert.Equal("Auto Lima", guia.NomeCliente);
            Assert.Equal("Oficina", guia.Categoria);
            Assert.Equal("Rita", guia.NomeOperador);
            Assert.Equal("Estafeta", guia.Expedicao);
            Assert.Equal(2, guia.Estado);
            // 3 counts every line of GT 1, and 1 matches the single line with loRequisitar 1; the
            // 0 and NULL lines add nothing.
            Assert.Equal(3, guia.TotalPecasRecolher);
            Assert.Equal(1, guia.TotalPecasRecolhidas);

            // Adding GR brings in GR 2, while GT 3 stays out because of its branch.
            Assert.Equal(2, new CabecalhosGuiasDal(cs).DevolveGuias(new List<string> { "GT", "GR" }, 1, StandIn.Ficheiro("Querys/MonitorGS/CabecalhosGuias_DevolveGuias.sql")).Count);
        }
    }
}
