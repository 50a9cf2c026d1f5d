/*
 * Tests the pending delivery-note query: running total, overall count and days overdue, plus
 * filters by entity, date range, a boolean flag, excluded states, document types and paging. The
 * static constructor seeds two document-type descriptions, three sale headers and the three
 * matching pending rows. The empty lists nenhum and nenhumEstado stand for no type and no state
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class GuiasPendentes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(GuiasPendentes_DalTests));
        private readonly GuiasPendentes_Dal dal = new GuiasPendentes_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/GuiasPendentes_DevolveRegistos.sql");
        private readonly List<string> nenhum = new List<string>();
        private readonly List<int> nenhumEstado = new List<int>();

        static GuiasPendentes_DalTests()
        {
            // Only GR 2's header gets a due date 30 days ahead while its pending row keeps a past
            // one; with the boolean argument true, two documents remain.
            var futuro = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta(
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao) VALUES ('GR', 'Guia de remessa'), ('GT', 'Guia de transporte');"
                + "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, dhData_Vencimento, inEstado) VALUES "
                + $"('GR', 1, 10, '2024-01-10', '2024-02-10', 1), ('GR', 2, 20, '2024-01-20', '{futuro}', 1), ('GT', 1, 10, '2024-02-05', '2024-03-05', 9);"
                + "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inEntidade, inCliente, dhDatEmissao, dhDatVencimento, dhData_Execucao, moValor, moLiquido, moPendente) VALUES "
                + "('GR', 1, 10, 10, '2024-01-10', '2024-02-10', '2024-01-10 10:00', 100, 81.3, 100), ('GR', 2, 20, 20, '2024-01-20', '2024-02-20', '2024-01-20', 50, 40.65, 50),"
                + " ('GT', 1, 10, 10, '2024-02-05', '2024-03-05', '2024-02-05', 30, 24.39, 30)");
        }

        [Fact]
        public void Guias_TodasComAcumuladoETotal()
        {
            // Zeros, DateTime.MinValue and empty lists leave every filter off.
            var guias = dal.DevolveRegistos(0, 0, 0, DateTime.MinValue, DateTime.MinValue, nenhum, false, nenhumEstado, ficheiro);
            // acumulado is the running sum of moPendente: 100, then 100 + 50 = 150, then 150 + 30
            // = 180, while total is the count of all three rows.
            Assert.Equal(new[] { 100m, 150m, 180m }, guias.Select(g => g.acumulado));
            Assert.All(guias, g => Assert.Equal(3, g.total));
            Assert.Equal("Guia de remessa", guias[0].teDescricao);
            Assert.Equal(81.3m, guias[0].moLiquido);
            // The execution time keeps its hour, not just the date.
            Assert.Equal(new DateTime(2024, 1, 10, 10, 0, 0), guias[0].dhData_Execucao);
            // ndias is today minus the due date 2024-02-10.
            Assert.Equal((DateTime.Today - new DateTime(2024, 2, 10)).Days, guias[0].ndias);
        }

        [Fact]
        public void Guias_FiltrosEPaginacao()
        {
            // Entity 10 owns GR 1 and GT 1, both numbered 1.
            Assert.Equal(new[] { 1, 1 }, dal.DevolveRegistos(0, 0, 10, DateTime.MinValue, DateTime.MinValue, nenhum, false, nenhumEstado, ficheiro).Select(g => g.inDocNumero));
            // A February 2024 range only covers GT, issued on 2024-02-05.
            Assert.Equal("GT", Assert.Single(dal.DevolveRegistos(0, 0, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 28), nenhum, false, nenhumEstado, ficheiro)).teDocTipo);
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, DateTime.MinValue, DateTime.MinValue, nenhum, true, nenhumEstado, ficheiro).Count);
            // The state list removes GT, whose header has inEstado 9; 8 matches nothing.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, DateTime.MinValue, DateTime.MinValue, nenhum, false, new List<int> { 9, 8 }, ficheiro).Count);
            Assert.Equal("GT", Assert.Single(dal.DevolveRegistos(0, 0, 0, DateTime.MinValue, DateTime.MinValue, new List<string> { "GT" }, false, nenhumEstado, ficheiro)).teDocTipo);

            // With the first two arguments 2 and 2 only the third row, GT, is returned, and total
            // still reports 3, so the count is taken before paging.
            var pagina2 = Assert.Single(dal.DevolveRegistos(2, 2, 0, DateTime.MinValue, DateTime.MinValue, nenhum, false, nenhumEstado, ficheiro));
            Assert.Equal("GT", pagina2.teDocTipo);
            Assert.Equal(3, pagina2.total);
        }
    }
}
