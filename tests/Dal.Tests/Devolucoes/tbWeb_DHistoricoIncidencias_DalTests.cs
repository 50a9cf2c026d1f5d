/*
 * Tests tbWeb_DHistoricoIncidencias_DalTests's target, tbWeb_DHistoricoIncidencias_Dal, which
 * records the states an incidence went through. It checks that a given creation date is kept, that
 * state descriptions are joined, that rows can be selected by record Id or by incidence Id, and
 * that a single row can be deleted.
 */
using System;
using System.Collections.Generic;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DHistoricoIncidencias_DalTests));
        private readonly tbWeb_DHistoricoIncidencias_Dal dal = new tbWeb_DHistoricoIncidencias_Dal(bd);

        [Fact]
        public void Historico_NovoListaPorIncidenciaApaga()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_DEstados (Id, Descricao) VALUES (1, 'Aberta'), (2, 'Fechada')", new List<Connection.ParametrosSql>());
            Assert.True(dal.NovoRegisto(new tbWeb_DHistoricoIncidencias_Model { IdIncidencia = 10, Estado = 1, DataCriacao = new DateTime(2024, 1, 2, 3, 4, 5) }, out var mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DHistoricoIncidencias_Model { IdIncidencia = 10, Estado = 2 }, out mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbWeb_DHistoricoIncidencias_Model { IdIncidencia = 11, Estado = 1 }, out mensagem), mensagem);

            // Arguments are record Id and incidence Id. Incidence 10 has two entries, returned in
            // the order Aberta then Fechada.
            var historico = dal.DevolveRegistos(0, 10);
            Assert.Equal(new[] { "Aberta", "Fechada" }, historico.ConvertAll(x => x.DescricaoEstado));
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), historico[0].DataCriacao);
            // Id 3 is the third row inserted, so this relies on a fresh table whose identity
            // starts at 1. That row belongs to incidence 11.
            Assert.Equal(11, Assert.Single(dal.DevolveRegistos(3, 0)).IdIncidencia);

            Assert.True(dal.ApagaRegisto(historico[0].Id, out mensagem), mensagem);
            // Deleting only the Aberta entry leaves incidence 10 with its Fechada entry.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 10)).Estado);
        }
    }
}
