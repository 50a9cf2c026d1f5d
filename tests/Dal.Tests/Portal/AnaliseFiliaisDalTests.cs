/*
 * Checks the branch analysis DAL on seeded data. It reads totals for a period, a month window and
 * a month-to-end accumulation per branch, each query taken from its own SQL file. The by-customer,
 * by-seller and by-operator variants narrow the same figures with one id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class AnaliseFiliaisDalTests
    {
        /// <summary>
        /// Lazy makes the seeding run once, on first use, and every test instance shares that
        /// connection string.
        /// </summary>
        private static readonly Lazy<string> cs = new Lazy<string>(() => PortalGestaoDados.Semeia(nameof(AnaliseFiliaisDalTests)));
        private readonly AnaliseFiliaisDal dal = new AnaliseFiliaisDal(cs.Value);
        /// <summary>
        /// A two-month period, a month window ending mid-month, and the month end used for the
        /// accumulated total.
        /// </summary>
        private readonly DateTime de = new DateTime(2024, 4, 1), ate = new DateTime(2024, 5, 31), mesDe = new DateTime(2024, 5, 1), mesAte = new DateTime(2024, 5, 15), mesFim = new DateTime(2024, 5, 31);
        private readonly List<string> faturas = new List<string> { "FT" };

        [Fact]
        public void Filiais_TotaisDoPeriodoDoMesEAcumulados()
        {
            var filiais = dal.GetAnalisePorFilial(de, ate, mesDe, mesAte, mesFim, faturas, StandIn.Ficheiro("Querys/AnaliseFiliais_PorFilial.sql"));
            Assert.Equal(new[] { 1, 2 }, filiais.Select(f => f.Filial));
            Assert.Equal("Aveiro", filiais[0].Designacao);
            // For the first branch the month and accumulated totals are both 90, out of 130 for
            // the whole period.
            Assert.Equal(new[] { 130m, 90m, 90m }, new[] { filiais[0].TotalPeriodo, filiais[0].TotalMes, filiais[0].TotalAcumulado });
            Assert.Equal(2, filiais[0].NumeroDocumentos);
            // The second branch shows 0 in the month window but 200 accumulated, so the two
            // figures use different end dates.
            Assert.Equal(new[] { 200m, 0m, 200m }, new[] { filiais[1].TotalPeriodo, filiais[1].TotalMes, filiais[1].TotalAcumulado });
        }

        [Fact]
        public void Filiais_PorClienteVendedorEOperador()
        {
            // Customer 6 leads to branch 2 only; seller 1 gives a single branch totalling 130;
            // operator 2 leads to branch 2.
            Assert.Equal(2, Assert.Single(dal.GetAnalisePorFilialbyCliente(de, ate, mesDe, mesAte, mesFim, faturas, 6, StandIn.Ficheiro("Querys/AnaliseFiliais_PorCliente.sql"))).Filial);
            Assert.Equal(130m, Assert.Single(dal.GetAnalisePorFilialbyVendedor(de, ate, mesDe, mesAte, mesFim, faturas, 1, StandIn.Ficheiro("Querys/AnaliseFiliais_PorVendedor.sql"))).TotalPeriodo);
            Assert.Equal(2, Assert.Single(dal.GetAnalisePorFilialbyOperador(de, ate, mesDe, mesAte, mesFim, faturas, 2, StandIn.Ficheiro("Querys/AnaliseFiliais_PorOperador.sql"))).Filial);
        }
    }
}
