/*
 * Checks that DevolveRegistos splits work time into morning and afternoon minutes. The window
 * bounds are optional, and results can be filtered by branch and employee.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiTemposFuncionarios_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiTemposFuncionarios_DalTests));

        [Fact]
        public void DevolveRegistos_MinutosDaManhaEDaTarde()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial) VALUES (5, 'Joao', 1), (6, 'Maria', 2); " +
                "INSERT INTO tbTempos (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim) VALUES " +
                "(5, 'OR', 1, '2024-10-01 09:30:00', '2024-10-01 10:15:00'), (5, 'OR', 1, '2024-10-01 14:00:00', '2024-10-01 16:00:00'), (6, 'OR', 2, '2024-10-01 09:00:00', '2024-10-01 09:10:00')");
            var dal = new OfiTemposFuncionarios_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiTemposFuncionarios_DevolveRegistos.sql");

            // Null bounds fall back to default windows. 09:30–10:15 counts as 45 morning minutes
            // and 14:00–16:00 as 120 afternoon minutes. Employee 6 is on branch 2 and is not
            // returned.
            var joao = dal.DevolveRegistos(new List<string> { "OR" }, 1, null, null, null, null, 0, ficheiro);
            Assert.Equal(new[] { 45, 0 }, joao.Select(x => x.MinutosManha));
            Assert.Equal(new[] { 0, 120 }, joao.Select(x => x.MinutosTarde));
            Assert.Equal("Joao", joao[0].teNome);

            // With the morning set to 08:00–09:00, the 09:30 start falls outside it, so both of
            // employee 5's rows have 0 morning minutes.
            Assert.Equal(new[] { 0, 0 }, dal.DevolveRegistos(new List<string>(), 0, "08:00", "09:00", "09:01", "20:00", 5, ficheiro).Select(x => x.MinutosManha));
            // Employee 6's 09:00–09:10 gives 10 morning minutes under the default bounds.
            Assert.Equal(10, Assert.Single(dal.DevolveRegistos(new List<string>(), 0, null, null, null, null, 6, ficheiro)).MinutosManha);
        }
    }
}
