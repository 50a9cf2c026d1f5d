/*
 * Tests monthly sales totals and per-client totals read through query files. The headers are dated
 * relative to today, so the current month always has data and an old header checks the date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class ClientesTotais_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(ClientesTotais_DalTests));
        private readonly ClientesTotais_Dal dal = new ClientesTotais_Dal(cs);
        private static readonly string hoje = DateTime.Today.ToString("yyyy-MM-dd");

        public ClientesTotais_DalTests()
        {
            // Three headers today (FT 100 for client 7, FT 50 for client 8, NC 30 for client 7)
            // and one of 999 three years back.
            new Connection(cs).SetExecuta("DELETE FROM tbVendas_Cabecalhos; INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Descontado) VALUES " +
                $"('FT', 1, 7, '{hoje}', 100), ('FT', 2, 8, '{hoje}', 50), ('NC', 1, 7, '{hoje}', 30), ('FT', 3, 7, '{DateTime.Today.AddYears(-3):yyyy-MM-dd}', 999)");
        }

        [Fact]
        public void TotaisVendas_PorMesDosUltimosAnos()
        {
            // One month is returned with 180 = 100 + 50 + 30. The NC is added, not subtracted, and
            // the three-year-old 999 falls outside.
            var mes = Assert.Single(dal.DevolveTotaisVendas(StandIn.Ficheiro("Querys/AnaliseGrafica/ClientesTotais_DevolveTotaisVendas.sql")));
            Assert.Equal(DateTime.Today.Year, mes.Ano);
            Assert.Equal(DateTime.Today.Month, mes.Mes);
            Assert.Equal(180m, mes.Total);
        }

        [Fact]
        public void TotaisVendasbyCliente_SoOsDocumentosPedidos()
        {
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/ClientesTotais_DevolveTotaisVendasbyCliente.sql");
            // Client 7 with FT only gives 100, and adding NC gives 130. The old FT 3 isn't counted
            // in either case.
            Assert.Equal(100m, Assert.Single(dal.DevolveTotaisVendasbyCliente(7, new List<string> { "FT" }, ficheiro)).Total);
            Assert.Equal(130m, Assert.Single(dal.DevolveTotaisVendasbyCliente(7, new List<string> { "FT", "NC" }, ficheiro)).Total);
            // A client with no documents gives an empty list.
            Assert.Empty(dal.DevolveTotaisVendasbyCliente(9, new List<string> { "FT" }, ficheiro));
        }
    }
}
