/*
 * Checks the branch targets DAL: for each branch it returns a target and the amount realised in
 * the date range, taking invoices only. A non-zero branch id limits the result to that branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class AnaliseFilialObjetivosDalTests
    {
        /// <summary>
        /// Not lazy, so the data is seeded again for each test instance.
        /// </summary>
        private readonly AnaliseFilialObjetivosDal dal = new AnaliseFilialObjetivosDal(PortalGestaoDados.Semeia(nameof(AnaliseFilialObjetivosDalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AnaliseFilialObjetivos_DevolveRegistos.sql");
        private readonly List<string> faturas = new List<string> { "FT" };

        [Fact]
        public void Objetivos_RealizadoDoPeriodoPorFilial_ComFiltroDeFilial()
        {
            // Branch 0 means every branch.
            var filiais = dal.DevolveRegistos(0, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), faturas, ficheiro);
            Assert.Equal(new[] { 1, 2 }, filiais.Select(f => f.Filial));
            Assert.Equal(new[] { 1000m, 90m }, new[] { filiais[0].Objetivo, filiais[0].Realizado });
            Assert.Equal(new[] { 500m, 200m }, new[] { filiais[1].Objetivo, filiais[1].Realizado });

            Assert.Equal("Porto", Assert.Single(dal.DevolveRegistos(2, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), faturas, ficheiro)).Designacao);
            // A one-day range leaves a single branch, whose realised amount is expected to be 40.
            Assert.Equal(49.2m - 9.2m, Assert.Single(dal.DevolveRegistos(0, new DateTime(2024, 4, 15), new DateTime(2024, 4, 15), faturas, ficheiro)).Realizado);
        }
    }
}
