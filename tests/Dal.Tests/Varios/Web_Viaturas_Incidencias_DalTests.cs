/*
 * Checks Web_Viaturas_Incidencias_Dal: adding vehicle incidents, and listing them by number,
 * reason, plate or date range, with paging and a total count. Each row's reason text is looked up
 * from tbWeb_Motivos_Incidecias, which is seeded with two reasons. Three incidents are added: two
 * for one plate and one for another, on three different days.
 */
using System;
using System.Linq;
using Dal.PelneRex;
using Model.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viaturas_Incidencias_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viaturas_Incidencias_DalTests));

        [Fact]
        public void Incidencias_NovaELista_ComFiltrosEPaginacao()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbWeb_Motivos_Incidecias (inRegisto, teDescricao) VALUES (1, 'Pneu'), (2, 'Motor')");
            var dal = new Web_Viaturas_Incidencias_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viaturas_Incidencias_DevolveRegistos.sql");
            var primeira = dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "11-AA-11", inMotivo = 1, teObservacoes = "Furo", byOperador = 2, dhData = new DateTime(2024, 10, 1, 10, 0, 0) }, out var mensagem);
            Assert.Equal("OK", mensagem);
            dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "11-AA-11", inMotivo = 2, dhData = new DateTime(2024, 10, 3) }, out mensagem);
            dal.AdicionaRegisto(new Web_Viaturas_Incidencias_Model { teMatricula = "22-BB-22", inMotivo = 1, dhData = new DateTime(2024, 10, 5) }, out mensagem);

            // Looking up the first incident by number returns its observations and exact time. Its
            // teMotivo, 'Pneu', comes from reason 1.
            var incidencia = Assert.Single(dal.DevolveRegistos(primeira, 0, "", null, null, DateTime.MinValue, DateTime.MinValue, out var total, ficheiro));
            Assert.Equal("Pneu", incidencia.teMotivo);
            Assert.Equal("Furo", incidencia.teObservacoes);
            Assert.Equal(new DateTime(2024, 10, 1, 10, 0, 0), incidencia.dhData);

            // Reason filter 1 matches the incidents on both plates.
            Assert.Equal(2, dal.DevolveRegistos(0, 1, "", null, null, DateTime.MinValue, DateTime.MinValue, out total, ficheiro).Count);
            // Both paging values are 1. The plate has two incidents, and total counts both.
            var pagina = dal.DevolveRegistos(0, 0, "11-AA-11", 1, 1, DateTime.MinValue, DateTime.MinValue, out total, ficheiro);
            Assert.Equal(2, total);
            // The one row on that page is the 3 October incident with reason 2, not the 1 October
            // one.
            Assert.Equal(2, Assert.Single(pagina).inMotivo);
            // The range from 2 to 6 October drops the 1 October incident and keeps the other two.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "", null, null, new DateTime(2024, 10, 2), new DateTime(2024, 10, 6), out total, ficheiro).Count);
        }
    }
}
