/*
 * Tests the notifications DAL. Adding a record returns its new id, and consecutive adds give
 * consecutive ids. The paged list reports the total count through an out parameter and takes an
 * optional date range. Saved changes are looked up by column value, and a null text field and a
 * column name that is not a plain identifier are also handled.
 */
using System;
using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbNotificacoes_DalTests
    {
        private readonly tbNotificacoes_Dal dal = new tbNotificacoes_Dal(StandIn.ConnectionString(nameof(tbNotificacoes_DalTests)));

        /// <summary>
        /// AdicionaRegisto returns the new id. A value of zero or less means failure, and the out
        /// message then explains why.
        /// </summary>
        private int Nova(string observacoes, DateTime data)
        {
            var id = dal.AdicionaRegisto(new tbNotificacoes_Model { Data = data, Observacoes = observacoes, UtilizadorCriacao = "admin" }, out var mensagem);
            Assert.True(id > 0, mensagem);
            return id;
        }

        [Fact]
        public void Notificacoes_AdicionaListaPaginaAlteraRemove()
        {
            // The single quote in the text checks that quoted text round-trips unchanged; the
            // assertion further down compares it exactly.
            var id = Nova("Stock de pastilhas d'travão", new DateTime(2024, 3, 1, 9, 0, 0));
            var outra = Nova("Nova tabela de preços", new DateTime(2024, 4, 1, 9, 0, 0));
            Assert.Equal(id + 1, outra);

            // Page 2 with a page size of 1 holds only the later notification. Passing
            // DateTime.MinValue for both dates turns the date filter off, so the total still
            // counts both rows.
            var pagina2 = Assert.Single(dal.DevolveRegistos(id, 2, 1, DateTime.MinValue, DateTime.MinValue, out var total));
            Assert.Equal(2, total);
            Assert.Equal(outra, pagina2.Id);
            Assert.Equal(new DateTime(2024, 4, 1, 9, 0, 0), pagina2.Data);

            // A date range covering only the first notification's month narrows the total to 1.
            var marco = Assert.Single(dal.DevolveRegistos(id, 0, 0, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), out total));
            Assert.Equal(1, total);
            Assert.Equal("Stock de pastilhas d'travão", marco.Observacoes);
            Assert.Equal("admin", marco.UtilizadorCriacao);

            marco.Observacoes = "Stock reposto";
            Assert.True(dal.AlteraRegisto(marco, out var mensagem), mensagem);
            // The column passed for lookup may be qualified with the table name.
            Assert.Equal(id, Assert.Single(dal.DevolveRegistosParametro("tbNotificacoes.Observacoes", "Stock reposto")).Id);

            Assert.True(dal.RemoveRegisto(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistosParametro("Id", id.ToString()));
            // Adding a notification with null observations must still return a positive id.
            Nova(null, new DateTime(2024, 5, 1, 9, 0, 0));
            // A column argument that is not a plain column name is rejected with ArgumentException
            // rather than used.
            Assert.Throws<ArgumentException>(() => dal.DevolveRegistosParametro("Id; DROP TABLE tbNotificacoes", "1"));
        }
    }
}
