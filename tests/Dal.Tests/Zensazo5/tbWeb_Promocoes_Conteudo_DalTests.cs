/*
 * Checks the promotion-content DAL, whose rows are numbered within each promotion: AdicionaRegisto
 * returns 1 and 2 for promotion 1 and starts again at 1 for promotion 2. DevolveRegistos takes
 * that number, the promotion and the query file, with 0 meaning no filter, and ApagaRegisto also
 * takes two keys.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Promocoes_Conteudo_DalTests
    {
        [Fact]
        public void PromocoesConteudo_NumeraPorPromocaoAtualizaApaga()
        {
            var dal = new tbWeb_Promocoes_Conteudo_Dal(StandIn.ConnectionString("Z5_Web_Promocoes_Conteudo"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Promocoes_Conteudo_DevolveRegistos.sql");
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Promocoes_Conteudo_Model { inPromocao = 1, teCaminho = "/p1/a.jpg" }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Promocoes_Conteudo_Model { inPromocao = 1, teCaminho = "/p1/b.jpg" }, out mensagem));
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Promocoes_Conteudo_Model { inPromocao = 2, teCaminho = "/p2/a.jpg" }, out mensagem));

            Assert.Equal(2, dal.DevolveRegistos(0, 1, ficheiro).Count);
            // Number 1 of promotion 2 picks a single row even though promotion 1 also has a number
            // 1.
            var conteudo = Assert.Single(dal.DevolveRegistos(1, 2, ficheiro));
            Assert.Equal("/p2/a.jpg", conteudo.teCaminho);

            conteudo.teCaminho = "/p2/novo.jpg";
            Assert.True(dal.AtualizaRegisto(conteudo, out mensagem), mensagem);
            Assert.Equal("/p2/novo.jpg", Assert.Single(dal.DevolveRegistos(0, 2, ficheiro)).teCaminho);
            // Promotion 1's row 1 is unchanged, so the update touched only the row matching both
            // keys.
            Assert.Equal("/p1/a.jpg", Assert.Single(dal.DevolveRegistos(1, 1, ficheiro)).teCaminho);
            Assert.True(dal.ApagaRegisto(1, 1, out mensagem), mensagem);
            // Of three rows one is deleted, leaving two across both promotions.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, ficheiro).Count);
        }
    }
}
