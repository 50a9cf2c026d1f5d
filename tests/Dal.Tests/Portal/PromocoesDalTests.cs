/*
 * Tests PromocoesDal through a promotion's lifecycle: add, page, filter to active ones, list
 * content files, edit and delete. The connection string is static, so every instance of the class
 * uses the same database.
 */
using System;
using System.Linq;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class PromocoesDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(PromocoesDalTests));
        private readonly PromocoesDal dal = new PromocoesDal(cs);

        /// <summary>
        /// Adds a promotion whose description contains an apostrophe, which checks that quoting
        /// survives the round trip. Returns the id given back through the out parameter.
        /// </summary>
        private int Nova(string titulo, DateTime inicio, DateTime fim)
        {
            Assert.True(dal.AdicionaRegisto(new PromocoesModel { Titulo = titulo, Descricao = "Desconto d'inverno", DataInicio = inicio, DataFim = fim }, out var id, out var mensagem), mensagem);
            return id;
        }

        [Fact]
        public void Promocoes_AdicionaListaAtivasFicheirosAlteraApaga()
        {
            var antiga = Nova("Antiga", new DateTime(2020, 1, 1), new DateTime(2020, 2, 1));
            var ativa = Nova("Ativa", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(10));
            // The returned ids are expected to be consecutive.
            Assert.Equal(antiga + 1, ativa);

            var todas = dal.DevolveTodos(1, 10, 0, out var total);
            Assert.Equal(2, total);
            // Id filter 0 lists every promotion, with the active one first. Page 2 of size 1
            // therefore holds only the old one.
            Assert.Equal(new[] { "Ativa", "Antiga" }, todas.Select(p => p.Titulo));
            Assert.Equal("Desconto d'inverno", todas[0].Descricao);
            Assert.Equal("Antiga", Assert.Single(dal.DevolveTodos(2, 1, 0, out _)).Titulo);

            // Only the promotion whose date range spans today counts as active. Filtering on the
            // old promotion's id gives no rows and a total of 0.
            Assert.Equal(ativa, Assert.Single(dal.DevolveAtivas(1, 10, 0, out total)).Id);
            Assert.Equal(1, total);
            Assert.Empty(dal.DevolveAtivas(1, 10, antiga, out total));
            Assert.Equal(0, total);

            // Content rows are inserted in reverse code order, and DevolveFicheiros is expected to
            // return them by code.
            new Connection(cs).SetExecuta("INSERT INTO tbWeb_Promocoes_Conteudo (inCodigo, inPromocao, teCaminho) VALUES (2, " + ativa + ", '/b.jpg'), (1, " + ativa + ", '/a.jpg')");
            Assert.Equal(new[] { "/a.jpg", "/b.jpg" }, dal.DevolveFicheiros(ativa).Select(f => f.Ficheiro));

            // Because of the order checked above, todas[1] is the old promotion.
            var promocao = todas[1];
            promocao.Titulo = "Antiga revista";
            promocao.DataFim = new DateTime(2020, 3, 1);
            Assert.True(dal.AlterarRegisto(promocao, out var mensagem), mensagem);
            promocao = Assert.Single(dal.DevolveTodos(1, 10, antiga, out _));
            Assert.Equal("Antiga revista", promocao.Titulo);
            Assert.Equal(new DateTime(2020, 3, 1), promocao.DataFim);

            // Deletion takes the whole model. Afterwards the unfiltered total falls to one.
            Assert.True(dal.ApagaRegisto(promocao, out mensagem), mensagem);
            dal.DevolveTodos(1, 10, 0, out total);
            Assert.Equal(1, total);
        }
    }
}
