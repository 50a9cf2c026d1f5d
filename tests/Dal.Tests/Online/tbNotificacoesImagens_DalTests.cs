/*
 * Covers the notification-image DAL: two images attached to different notifications are added,
 * then listed by notification, listed in full, found by a column value and removed. A final check
 * reads the highest-id value after the removal.
 */
using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbNotificacoesImagens_DalTests
    {
        private readonly tbNotificacoesImagens_Dal dal = new tbNotificacoesImagens_Dal(StandIn.ConnectionString(nameof(tbNotificacoesImagens_DalTests)));

        [Fact]
        public void Imagens_AdicionaListaPorNotificacaoRemove()
        {
            Assert.True(dal.AdicionaRegisto(new tbNotificacoesImagens_Model { IdNotificacao = 7, Imagem = "/img/promo.png" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbNotificacoesImagens_Model { IdNotificacao = 8, Imagem = "/img/outra.png" }, out mensagem), mensagem);

            // A zero first argument and a notification id as the second argument give only that
            // notification's images.
            var imagem = Assert.Single(dal.DevolveRegistos(0, 7));
            Assert.Equal("/img/promo.png", imagem.Imagem);
            Assert.Equal(2, dal.DevolveRegistos(0, 0).Count);
            // The lookup takes a column name and a value, and matches here on the image path.
            Assert.Equal(8, Assert.Single(dal.DevolveRegistosParametro("Imagem", "/img/outra.png")).IdNotificacao);

            Assert.True(dal.RemoveRegisto(imagem.Id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(imagem.Id, 0));
            // After two inserts and one removal the expected value is 3, so the removal does not
            // lower it.
            Assert.Equal(3, dal.GetMaxInId());
        }
    }
}
