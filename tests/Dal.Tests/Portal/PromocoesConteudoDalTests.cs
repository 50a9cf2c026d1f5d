/*
 * Tests PromocoesConteudoDal, which stores image paths per promotion. Codes are numbered within
 * each promotion, and listing filters by code and promotion through a SQL file. Errors come back
 * as a false result and a message, not as exceptions.
 */
using System.Linq;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class PromocoesConteudoDalTests
    {
        private readonly PromocoesConteudoDal dal = new PromocoesConteudoDal(StandIn.ConnectionString(nameof(PromocoesConteudoDalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/PromocoesConteudo_DevolveRegistos.sql");

        [Fact]
        public void Conteudos_AdicionaListaPorPromocaoAtualizaApaga()
        {
            // AdicionaRegisto returns the new code: 1 then 2 for promotion 4, then 1 again for
            // promotion 5, so codes restart for each promotion.
            Assert.Equal(1, dal.AdicionaRegisto(new PromocoesConteudoModel { inPromocao = 4, teCaminho = "/4a.jpg" }, out var mensagem));
            Assert.Equal("OK", mensagem);
            Assert.Equal(2, dal.AdicionaRegisto(new PromocoesConteudoModel { inPromocao = 4, teCaminho = "/4b.jpg" }, out mensagem));
            Assert.Equal(1, dal.AdicionaRegisto(new PromocoesConteudoModel { inPromocao = 5, teCaminho = "/5a.jpg" }, out mensagem));

            // Zero means no filter: code 0 with promotion 4 lists that promotion's two paths, and
            // 0 for both lists all three rows.
            Assert.Equal(new[] { "/4a.jpg", "/4b.jpg" }, dal.DevolveRegistos(0, 4, ficheiro).Select(c => c.teCaminho));
            Assert.Equal(3, dal.DevolveRegistos(0, 0, ficheiro).Count);
            var conteudo = Assert.Single(dal.DevolveRegistos(2, 4, ficheiro));
            Assert.Equal("/4b.jpg", conteudo.teCaminho);

            conteudo.teCaminho = "/4b-novo.jpg";
            // The update finds the row by code and promotion. Promotion 5's only row keeps its
            // path, although it also belongs to a code-numbered sequence.
            Assert.True(dal.AtualizaRegisto(conteudo, out mensagem), mensagem);
            Assert.Equal("/4b-novo.jpg", Assert.Single(dal.DevolveRegistos(2, 4, ficheiro)).teCaminho);
            Assert.Equal("/5a.jpg", Assert.Single(dal.DevolveRegistos(0, 5, ficheiro)).teCaminho);

            // Delete takes a code and a promotion. Afterwards only code 2 remains under promotion
            // 4, and it is not renumbered.
            Assert.True(dal.ApagaRegisto(1, 4, out mensagem), mensagem);
            Assert.Equal("Registo apagado com sucesso!", mensagem);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 4, ficheiro)).inCodigo);
        }

        [Fact]
        public void Conteudos_ErroDaBaseDeDados_DevolveMensagem()
        {
            // A connection string the test expects to fail, with a one-second timeout and no
            // pooling. The dal must return false and a message starting with "Erro - ".
            var semBaseDados = new PromocoesConteudoDal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            Assert.False(semBaseDados.AtualizaRegisto(new PromocoesConteudoModel { inCodigo = 1, inPromocao = 4 }, out var mensagem));
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
