/*
 * Tests tbWeb_DEstadosGruposUtilizadores_Dal, which links states to user groups. It covers
 * insertion, filtering by group and by state with joined descriptions, paging with a total count,
 * and deletion. The state and group rows are inserted first so that the descriptions can be
 * joined.
 */
using System.Collections.Generic;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DEstadosGruposUtilizadores_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DEstadosGruposUtilizadores_DalTests));
        private readonly tbWeb_DEstadosGruposUtilizadores_Dal dal = new tbWeb_DEstadosGruposUtilizadores_Dal(bd);

        [Fact]
        public void EstadosGrupos_NovoFiltraPaginaApaga()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DEstados (Id, Descricao) VALUES (1, 'Aberta'), (2, 'Fechada');" +
                "INSERT INTO tbWeb_DGruposUtilizadores (Id, Descricao) VALUES (5, 'Armazém'), (6, 'Balcão')", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosGruposUtilizadores_Model { Estado = 2, GruposUtilizador = 5 }, out var mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosGruposUtilizadores_Model { Estado = 1, GruposUtilizador = 5 }, out mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DEstadosGruposUtilizadores_Model { Estado = 1, GruposUtilizador = 6 }, out mensagem), mensagem);

            // The arguments are id, state, group and the two paging values. Group 5 holds two
            // links. Total stays 0 when both paging values are null, so it is only counted when a
            // page is asked for.
            var doArmazem = dal.DevolveRegistos(0, 0, 5, null, null, out var total);
            Assert.Equal(2, doArmazem.Count);
            Assert.Equal(0, total);
            var fechada = Assert.Single(dal.DevolveRegistos(0, 2, 0, null, null, out total));
            Assert.Equal(("Fechada", "Armazém"), (fechada.DescricaoEstado, fechada.DescricaoGruposUtilizador));

            // Page 2 of size 2 over all three links leaves one row, the Aberta/Balcão link, and
            // total still reports all 3.
            var pagina = dal.DevolveRegistos(0, 0, 0, 2, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(("Aberta", "Balcão"), (Assert.Single(pagina).DescricaoEstado, pagina[0].DescricaoGruposUtilizador));

            Assert.True(dal.ApagaRegisto(fechada.Id, out mensagem), mensagem);
            // After the Fechada link is deleted, group 5 keeps only its link to state 1.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, 0, 5, null, null, out total)).Estado);
        }
    }
}
