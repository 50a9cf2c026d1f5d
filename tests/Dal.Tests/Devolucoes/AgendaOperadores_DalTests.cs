/*
 * Seeds three operators and checks that the list leaves out the one numbered 250 and that teChave
 * comes back empty even though a key was stored.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Agenda;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class AgendaOperadores_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(AgendaOperadores_DalTests));

        [Fact]
        public void Operadores_PorNomeSemOsDeSistema()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbOperadores (byCodigo, byNumero, teNome, teChave) VALUES (1, 1, 'Rui', 'x'), (2, 2, 'Ana', 'y'), (3, 250, 'Sistema', 'z')", new List<Connection.ParametrosSql>());
            var operadores = new AgendaOperadores_Dal(bd).DevolveOperadores(StandIn.Ficheiro("Querys/AgendaOperadores_DevolveOperadores.sql"));
            // Ana precedes Rui although her code is higher, so the list is ordered by name.
            Assert.Equal(new[] { "Ana", "Rui" }, operadores.Select(x => x.teNome));
            Assert.Equal((2, 2, ""), (operadores[0].byCodigo, operadores[0].byNumero, operadores[0].teChave));
        }
    }
}
