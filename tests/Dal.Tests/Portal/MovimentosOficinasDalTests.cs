/*
 * Checks the per-branch totals that MovimentosOficinasDal.GetMovimentos returns from the
 * PortalGestaoDados seed and a SQL file, for document types FT and NC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class MovimentosOficinasDalTests
    {
        private readonly MovimentosOficinasDal dal = new MovimentosOficinasDal(PortalGestaoDados.Semeia(nameof(MovimentosOficinasDalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/MovimentosOficinas_PorFilial.sql");
        private readonly List<string> documentos = new List<string> { "FT", "NC" };

        [Fact]
        public void Movimentos_PorFilial_ComFiltroDeFilial()
        {
            // Branch filter 0 returns every branch. Branch 1 has FT 1 at 110.7 and NC 1 at 61.5,
            // which sum to 172.2 over two documents. Branch 2 has FT 2 at 246. FT 3 is dated
            // before this range, so it is left out.
            var filiais = dal.GetMovimentos(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), documentos, 0, ficheiro);
            Assert.Equal(new[] { 1, 2 }, filiais.Select(f => f.Filial));
            Assert.Equal(new[] { 2, 1 }, filiais.Select(f => f.NumeroDocumentos));
            Assert.Equal(new[] { 172.2m, 246m }, filiais.Select(f => f.Total));

            // Moving the start back to include FT 3 and filtering on branch 1 gives three
            // documents.
            Assert.Equal(3, Assert.Single(dal.GetMovimentos(new DateTime(2024, 4, 1), new DateTime(2024, 5, 31), documentos, 1, ficheiro)).NumeroDocumentos);
        }
    }
}
