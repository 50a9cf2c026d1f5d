/*
 * Checks the financial analysis DAL: per branch it sums goods, discounts, VAT and net totals over
 * two document types in a date range. A non-zero branch id limits the result to that one branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class AnaliseFinanceiraDalTests
    {
        private readonly AnaliseFinanceiraDal dal = new AnaliseFinanceiraDal(PortalGestaoDados.Semeia(nameof(AnaliseFinanceiraDalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AnaliseFinanceira_PorFilial.sql");
        private readonly List<string> documentos = new List<string> { "FT", "NC" };

        [Fact]
        public void Financeira_TotaisPorFilial_ComFiltroDeFilial()
        {
            var filiais = dal.GetAnalisePorFilial(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), documentos, 0, ficheiro);
            Assert.Equal(new[] { 1, 2 }, filiais.Select(f => f.Filial));
            // The net total is goods minus discounts plus VAT: 150 − 10 + 32.2 = 172.2.
            Assert.Equal(new[] { 150m, 10m, 32.2m, 172.2m }, new[] { filiais[0].TotalMercadoria, filiais[0].TotalDescontos, filiais[0].TotalIva, filiais[0].TotalLiquido });
            Assert.Equal(2, filiais[0].NumeroDocumentos);
            Assert.Equal(246m, filiais[1].TotalLiquido);

            // Branch 2 alone comes back, named from its branch record.
            var porto = Assert.Single(dal.GetAnalisePorFilial(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), documentos, 2, ficheiro));
            Assert.Equal("Porto", porto.Designacao);
        }
    }
}
