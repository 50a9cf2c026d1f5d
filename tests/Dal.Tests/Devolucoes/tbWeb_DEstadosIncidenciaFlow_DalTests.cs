/*
 * Tests tbWeb_DEstadosIncidenciaFlow_Dal, which stores allowed transitions from a state to a next
 * state (EstadoFlow) per incidence type. It covers insertion, filtering, paging and deletion.
 * Filtering by user group returns the transitions whose next state is linked to that group in
 * tbWeb_DEstadosGruposUtilizador.
 */
using System.Collections.Generic;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DEstadosIncidenciaFlow_DalTests));
        private readonly tbWeb_DEstadosIncidenciaFlow_Dal dal = new tbWeb_DEstadosIncidenciaFlow_Dal(bd);

        [Fact]
        public void Flow_NovoFiltraPaginaPorGrupoApaga()
        {
            // The group link ties state 3 (Recusada) to group 5, which the group filter below
            // relies on.
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DEstados (Id, Descricao) VALUES (1, 'Aberta'), (2, 'Aprovada'), (3, 'Recusada');" +
                "INSERT INTO tbWeb_DTiposIncidencia (Id, Descricao) VALUES (1, 'Garantia');" +
                "INSERT INTO tbWeb_DEstadosGruposUtilizador (Id, Estado, GruposUtilizador) VALUES (1, 3, 5)", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosIncidenciaFlow_Model { TipoIncidencia = 1, Estado = 1, EstadoFlow = 2 }, out var mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosIncidenciaFlow_Model { TipoIncidencia = 1, Estado = 1, EstadoFlow = 3 }, out mensagem), mensagem);

            // Transitions 1→2 and 1→3 share type 1 and state 1, so setting next state 2 in the
            // fourth argument isolates the approval.
            var aprovar = Assert.Single(dal.DevolveRegistos(0, 1, 1, 2, 0, null, null, out var total));
            Assert.Equal(("Garantia", "Aberta", "Aprovada"), (aprovar.DescricaoTipoIncidencia, aprovar.DescricaoEstado, aprovar.DescricaoEstadoFlow));
            // Group 5 is linked only to state 3, so filtering by group 5 alone returns the 1→3
            // transition.
            Assert.Equal("Recusada", Assert.Single(dal.DevolveRegistos(0, 0, 0, 0, 5, null, null, out total)).DescricaoEstadoFlow);

            // Page 2 of size 1 over two transitions holds one row, while total counts both.
            Assert.Single(dal.DevolveRegistos(0, 0, 0, 0, 0, 2, 1, out total));
            Assert.Equal(2, total);

            Assert.True(dal.ApagaRegisto(aprovar.Id, out mensagem), mensagem);
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, 1, 0, 0, 0, null, null, out total)).EstadoFlow);
        }

        /// <summary>
        /// Checks that, with a group filter, the total counts only that group's transitions rather
        /// than the whole table.
        /// </summary>
        [Fact]
        public void Flow_TotalDoGrupoUtilizador()
        {
            // A connection built from a different name, so the rows inserted by the other test in
            // this class do not enter this count.
            var outra = StandIn.ConnectionString(nameof(tbWeb_DEstadosIncidenciaFlow_DalTests) + "_grupo");
            new Connection(outra).SetExecuta("INSERT INTO tbWeb_DEstadosGruposUtilizador (Id, Estado, GruposUtilizador) VALUES (1, 3, 5);" +
                "INSERT INTO tbWeb_DEstadosIncidenciaFlow (Id, TipoIncidencia, Estado, EstadoFlow) VALUES (1, 1, 1, 2), (2, 1, 1, 3)", new List<Connection.ParametrosSql>());
            // Of the two transitions, only 1→3 ends in state 3, which is linked to group 5, so
            // total is 1 and not 2.
            Assert.Single(new tbWeb_DEstadosIncidenciaFlow_Dal(outra).DevolveRegistos(0, 0, 0, 0, 5, 1, 10, out var total));
            Assert.Equal(1, total);
        }
    }
}
