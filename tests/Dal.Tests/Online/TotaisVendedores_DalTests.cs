/*
 * Checks sales and receipt totals for a period, with and without a document-type filter.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class TotaisVendedores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(TotaisVendedores_DalTests));

        [Fact]
        public void Totais_VendasERecebidoDoPeriodo()
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, dhData, nuQuantidade, moPreco_Total_Descontado, moIva_Unitario_Valor) VALUES "
                + "('FT', 1, 1, '2024-01-05', 2, 100, 11.5), ('FT', 1, 2, '2024-01-05', 1, 20, 4.6), ('NC', 1, 1, '2024-01-09', -1, -20, 4.6), ('FT', 2, 1, '2024-02-02', 1, 500, 115);"
                + "INSERT INTO tbCCCliHistorico (dhData_Liquidacao, moCredito) VALUES ('2024-01-15', 80), ('2024-02-15', 1000)");
            var dal = new TotaisVendedores_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/TotaisVendedores_DevolveRegistos.sql");
            var janeiro = new DateTime(2024, 1, 1);
            var fim = new DateTime(2024, 1, 31, 23, 59, 59);

            // January lines net 100 + 20 - 20 = 100 without VAT; VAT is unit VAT times quantity,
            // 23 + 4.6 - 4.6 = 23, giving 123; only the 80 settled on 2024-01-15 counts as
            // received.
            var totais = dal.DevolveRegistos(janeiro, fim, new List<string>(), ficheiro);
            Assert.Equal(100m, totais.VendasSemIva);
            Assert.Equal(123m, totais.VendasComIva);
            Assert.Equal(80m, totais.ValorRecebido);

            // With only FT the credit note drops out: 120 without VAT and 120 + 27.6 = 147.6 with
            // it.
            var faturas = dal.DevolveRegistos(janeiro, fim, new List<string> { "FT" }, ficheiro);
            Assert.Equal(120m, faturas.VendasSemIva);
            Assert.Equal(147.6m, faturas.VendasComIva);
        }
    }
}
