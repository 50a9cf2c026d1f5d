/*
 * Checks the web article image table. Three images for two articles are added with one fixed date,
 * then read per article, listed, tested for existence and deleted by article and order.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_ArtigosImagens_DalTests
    {
        [Fact]
        public void ArtigosImagens_AdicionaListaExisteApaga()
        {
            var dal = new tbWebS_ArtigosImagens_Dal(StandIn.ConnectionString("Z5_WebS_ArtigosImagens"));
            var data = new DateTime(2024, 7, 8, 9, 10, 11);
            Assert.True(dal.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 10, inOrdem = 1, teCaminho = "/art/10-1.jpg", dhData = data, teUtilizador = "ana" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 10, inOrdem = 2, teCaminho = "/art/10-2.jpg", dhData = data }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 11, inOrdem = 1, teCaminho = "/art/11-1.jpg", dhData = data }, out mensagem), mensagem);

            // DevolveRegisto returns every image of the article. The asserts do not rely on their
            // order, so they sort by inOrdem first.
            var imagens = dal.DevolveRegisto(10);
            Assert.Equal(new[] { "/art/10-1.jpg", "/art/10-2.jpg" }, imagens.OrderBy(i => i.inOrdem).Select(i => i.teCaminho));
            // Both images of article 10 share the date, so either row must return it to the
            // second.
            Assert.Equal(data, imagens[0].dhData);
            Assert.Equal(3, dal.DevolveRegistos().Count);
            Assert.True(dal.ExisteRegisto(11));
            Assert.False(dal.ExisteRegisto(12));

            // Deletion takes article and image order; article 11 has only order 1, so none of its
            // images remain.
            Assert.True(dal.ApagaRegisto(11, 1, out mensagem), mensagem);
            Assert.False(dal.ExisteRegisto(11));
        }
    }
}
