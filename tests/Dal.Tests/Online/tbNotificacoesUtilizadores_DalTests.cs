/*
 * Exercises the table that links notifications to users: two users are linked to the same
 * notification, one link is read back by user, and then removed. It also checks that the date
 * round-trips with its time of day.
 */
using System;
using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbNotificacoesUtilizadores_DalTests
    {
        private readonly tbNotificacoesUtilizadores_Dal dal = new tbNotificacoesUtilizadores_Dal(StandIn.ConnectionString(nameof(tbNotificacoesUtilizadores_DalTests)));

        [Fact]
        public void NotificacoesUtilizadores_AdicionaListaRemove()
        {
            var data = new DateTime(2024, 6, 2, 14, 30, 0);
            // The user id is a string in the model, even though removal later takes it as a
            // number.
            Assert.True(dal.AdicionaRegisto(new tbNotificacoesUtilizadores_Model { IdNotificacao = 3, IdUtilizador = "15", Data = data }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbNotificacoesUtilizadores_Model { IdNotificacao = 3, IdUtilizador = "16", Data = data }, out mensagem), mensagem);

            Assert.Equal(2, dal.DevolveRegistos().Count);
            // Filtering on user "15" must leave out the other link that shares the same
            // notification.
            var lida = Assert.Single(dal.DevolveRegistosParametro("IdUtilizador", "15"));
            Assert.Equal(3, lida.IdNotificacao);
            Assert.Equal(data, lida.Data);

            // Removal takes the notification id and the numeric user id. It deletes only that
            // pair, leaving the second user's link.
            Assert.True(dal.RemoveRegisto(3, 15, out mensagem), mensagem);
            Assert.Equal("16", Assert.Single(dal.DevolveRegistos()).IdUtilizador);
        }
    }
}
