/*
 * Checks that DevolveRegistos sums minutes per document and employee. Results are filtered by
 * document number, branch, type and employee, where 0 or an empty type means no filter.
 */
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiTemposProgresso_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiTemposProgresso_DalTests));

        [Fact]
        public void DevolveRegistos_TemposDoDocumentoEFuncionario()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbFuncionarios (byCodigo, teNome) VALUES (5, 'Joao'); " +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial) VALUES ('OR', 1, 1), ('OR', 2, 2); " +
                "INSERT INTO tbTempos (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim) VALUES " +
                "(5, 'OR', 1, '2024-10-01 09:00:00', '2024-10-01 09:40:00'), (6, 'OR', 1, '2024-10-01 10:00:00', '2024-10-01 10:05:00'), (5, 'OR', 2, '2024-10-01 11:00:00', '2024-10-01 12:00:00')");
            var dal = new OfiTemposProgresso_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiTemposProgresso_DevolveRegistos.sql");

            // Document 1 of branch 1 for employee 5 runs 09:00–09:40, which is 40 minutes.
            var tempo = Assert.Single(dal.DevolveRegistos(1, 1, "OR", 5, ficheiro));
            Assert.Equal(40, tempo.Minutos);
            Assert.Equal("Joao", tempo.teFuncionario);
            // Employee 0 adds employee 6's 5 minutes, even though employee 6 has no tbFuncionarios
            // row.
            Assert.Equal(new[] { 40, 5 }, dal.DevolveRegistos(0, 1, "OR", 0, ficheiro).Select(x => x.Minutos));
            // For employee 5 across all documents: 40 minutes on document 1 and 60 on document 2.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "", 5, ficheiro).Count);
            // Document 2 is on branch 2, so branch 1 finds nothing.
            Assert.Empty(dal.DevolveRegistos(2, 1, "", 0, ficheiro));
        }
    }
}
