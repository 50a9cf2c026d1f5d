/*
 * Checks that DevolveViaturasHistorico lists a vehicle's documents newest first, filtered by
 * plate, document types, states and dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.OfiMaster;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OfiViaturas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OfiViaturas_DalTests));

        [Fact]
        public void DevolveViaturasHistorico_PelaMatriculaEstadosEDatas()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teProcesso, teNome, inEstado, dhData_Emissao, moTotal_Liquido, teQuilometros) VALUES " +
                "('OR', 1, '11-AA-22', 'Carlos', 1, '2024-01-10 10:00:00', 100, '150000'), ('OR', 2, '11-AA-22', 'Carlos', 3, '2024-05-10', 250, '160000'), ('FT', 3, '11AA22', 'Carlos', 3, '2024-05-11', 250, ''), ('OR', 4, '99-ZZ-99', 'Outro', 1, '2024-05-10', 1, '')");
            var dal = new OfiViaturas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/OfiMaster/OfiViaturas_DevolveViaturasHistorico.sql");

            // Dashes in the plate are ignored, so "11AA-22" matches '11-AA-22'. The FT document is
            // left out by the type list.
            var historico = dal.DevolveViaturasHistorico(new List<int>(), true, new List<string> { "OR" }, "11AA-22", DateTime.MinValue, DateTime.MinValue, ficheiro);
            Assert.Equal(new[] { 2, 1 }, historico.Select(x => x.inDocumento_Numero));
            Assert.Equal("160000", historico[0].teQuilometros);
            Assert.Equal(250m, historico[0].moTotal_Liquido);

            // true keeps only the listed state 3. With no types given, FT 3 ('11AA22') also
            // matches and comes first by date.
            Assert.Equal(new[] { 3, 2 }, dal.DevolveViaturasHistorico(new List<int> { 3 }, true, new List<string>(), "11-AA-22", DateTime.MinValue, DateTime.MinValue, ficheiro).Select(x => x.inDocumento_Numero));
            // false excludes state 3, and an empty plate matches any vehicle. That leaves
            // documents 4 and 1, newest first.
            Assert.Equal(new[] { 4, 1 }, dal.DevolveViaturasHistorico(new List<int> { 3 }, false, new List<string>(), "", DateTime.MinValue, DateTime.MinValue, ficheiro).Select(x => x.inDocumento_Numero));
            // DateTime.MinValue in the calls above means no date filter. Here a one-day range
            // still keeps document 1, issued at 10:00 that day.
            Assert.Equal(1, Assert.Single(dal.DevolveViaturasHistorico(new List<int>(), true, new List<string>(), "11-AA-22", new DateTime(2024, 1, 10), new DateTime(2024, 1, 10), ficheiro)).inDocumento_Numero);
        }
    }
}
