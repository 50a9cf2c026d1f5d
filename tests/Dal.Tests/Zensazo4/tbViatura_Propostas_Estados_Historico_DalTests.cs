/*
 * Checks tbViatura_Propostas_Estados_Historico_Dal by writing three state-history entries, two for
 * PV document 7 and one for PVU document 8. It reads them back with different combinations of
 * document number, type and state.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbViatura_Propostas_Estados_Historico_DalTests
    {
        private readonly tbViatura_Propostas_Estados_Historico_Dal dal = new tbViatura_Propostas_Estados_Historico_Dal(StandIn.ConnectionString(nameof(tbViatura_Propostas_Estados_Historico_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbViatura_Propostas_Estados_Historico_DevolveRegistos.sql");

        /// <summary>
        /// Adds one entry at 10:00 on the given day, with operator 3 and a note naming the state,
        /// and fails the test if the insert reports failure.
        /// </summary>
        private void Novo(int numero, string tipo, int estado, int dia) =>
            Assert.True(dal.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model
            { inDocumento_Numero = numero, teDocumento_Tipo = tipo, inEstado = estado, dhData = new DateTime(2024, 5, dia, 10, 0, 0), byOperador = 3, teObservacoes = "estado " + estado }, out var mensagem), mensagem);

        [Fact]
        public void Historico_NovoEFiltros()
        {
            Novo(7, "PV", 1, 1);
            Novo(7, "PV", 2, 3);
            Novo(8, "PVU", 1, 2);

            var h = dal.DevolveRegistos(7, "PV", 0, ficheiro);
            // Document 7's entries come back in date order, state 1 before state 2.
            Assert.Equal(new[] { 1, 2 }, h.Select(x => x.inEstado));
            Assert.Equal(new DateTime(2024, 5, 3, 10, 0, 0), h[1].dhData);
            Assert.Equal("estado 2", h[1].teObservacoes);
            // The PV filter returns all three entries, including the PVU one, so type matching is
            // expected to be partial rather than exact.
            Assert.Equal(3, dal.DevolveRegistos(0, "PV", 0, ficheiro).Count);
            Assert.Equal(new[] { 7, 8 }, dal.DevolveRegistos(0, null, 1, ficheiro).Select(x => x.inDocumento_Numero));
            // An empty type is expected to act like null, leaving only the number and state
            // filters.
            Assert.Equal(8, Assert.Single(dal.DevolveRegistos(8, "", 1, ficheiro)).inDocumento_Numero);
        }
    }
}
