/*
 * Tests the slide DAL: one test inserts two slides, then reads, updates and deletes one; the other
 * checks that a failed database call returns an error text. xUnit builds a new class instance for
 * each test, so the dal field is created again each time.
 */
using System;
using Dal.GestocOnline.Data.Slides.Classes;
using Dal.GestocOnline.Model.Slides;
using Xunit;

namespace Dal.Tests
{
    public class tbSlides_DalTests
    {
        private readonly tbSlides_Dal dal = new tbSlides_Dal(StandIn.ConnectionString(nameof(tbSlides_DalTests)));

        /// <summary>
        /// Inserts an active slide and returns the id handed back through the out parameter,
        /// failing the test if the insert reports false.
        /// </summary>
        private int Novo(string designacao, int ordem)
        {
            Assert.True(dal.NovoRegisto(new tbSlides_Model
            {
                Designacao = designacao, Ordem = ordem, Caminho = "/img/" + ordem + ".png", Ativo = true,
                UtilizadorCriacao = "admin", DataCriacao = new DateTime(2024, 5, 6, 7, 8, 9), DataAlteracao = new DateTime(2024, 5, 6)
            }, out var mensagem, out var id), mensagem);
            Assert.True(id > 0);
            return id;
        }

        [Fact]
        public void Slides_NovoListaAlteraApaga()
        {
            var id = Novo("Promoção travões", 1);
            var outro = Novo("Pneus de inverno", 2);

            var slide = dal.DevolveRegistosPorId(id);
            Assert.Equal("Promoção travões", slide.Designacao);
            Assert.True(slide.Ativo);
            // DataCriacao was stored with a time to the second and must come back unchanged.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), slide.DataCriacao);

            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(0, "inverno")).Id);
            // At least two rather than exactly two, so the check holds even if the table already
            // has rows.
            Assert.True(dal.DevolveRegistos(0, "").Count >= 2);

            slide.Designacao = "Promoção embraiagens";
            slide.Ativo = false;
            Assert.True(dal.AlteraRegisto(slide, out var mensagem), mensagem);
            slide = dal.DevolveRegistosPorId(id);
            Assert.Equal("Promoção embraiagens", slide.Designacao);
            Assert.False(slide.Ativo);

            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            // A read by a deleted id returns null rather than throwing.
            Assert.Null(dal.DevolveRegistosPorId(id));
        }

        [Fact]
        public void Slides_ErroDaBaseDeDados_DevolveMensagem()
        {
            // The connection string points at a server that is not expected to answer, with a
            // one-second connect timeout and pooling off.
            var semBaseDados = new tbSlides_Dal("Data Source=127.0.0.1,1;Connect Timeout=1;Pooling=false");
            // ApagaRegisto catches the failure and reports false with text starting with Erro -
            // rather than throwing.
            Assert.False(semBaseDados.ApagaRegisto(1, out var mensagem));
            Assert.StartsWith("Erro - ", mensagem);
        }
    }
}
