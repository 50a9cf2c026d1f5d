/*
 * Runs a documentation record through creation, read by Id with its attachment-type name, listing,
 * change and deletion.
 */
using System;
using Dal.GestocOnline.Data.TipoAnexos.Classes;
using Dal.GestocOnline.Model.Documentacao;
using Dal.GestocOnline.Model.TipoAnexos;
using Dal.ZensazoOnline.Data.Documentacao.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbDocumentacao_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbDocumentacao_DalTests));
        private readonly tbDocumentacao_Dal dal = new tbDocumentacao_Dal(cs);

        /// <summary>
        /// Inserts a record under the given type, fails the test with the returned message if the
        /// insert fails, and returns the new Id from the out parameter.
        /// </summary>
        private int Novo(int tipo, string designacao, int ordem)
        {
            Assert.True(dal.NovoRegisto(new tbDocumentacao_Model
            {
                IdTipoAnexo = tipo, Designacao = designacao, Ordem = ordem, Caminho = "/docs/" + ordem + ".pdf", Ativo = true,
                UtilizadorCriacao = "admin", DataCriacao = new DateTime(2024, 1, 2), DataAlteracao = new DateTime(2024, 1, 2)
            }, out var mensagem, out var id), mensagem);
            return id;
        }

        [Fact]
        public void Documentacao_NovoListaComTipoAlteraApaga()
        {
            // The attachment type is created first, since each document needs its Id; its message
            // is discarded.
            new tbTipoAnexos_Dal(cs).NovoRegisto(new tbTipoAnexo_Model { Designacao = "Manual", Ativo = true }, out _, out var tipo);
            var id = Novo(tipo, "Manual do travão", 1);
            var outro = Novo(tipo, "Manual da embraiagem", 2);

            var doc = dal.DevolveRegistosPorId(id);
            Assert.Equal("Manual do travão", doc.Designacao);
            Assert.Equal("Manual", doc.nmTipoAnexo);
            Assert.Equal("/docs/1.pdf", doc.Caminho);
            Assert.True(doc.Ativo);

            // Id 0 with "Manual" returns both documents; with an Id only that one comes back.
            Assert.Equal(2, dal.DevolveRegistos(0, "Manual").Count);
            Assert.Equal(outro, Assert.Single(dal.DevolveRegistos(outro, "Manual")).Id);

            doc.Ordem = 5;
            doc.Ativo = false;
            Assert.True(dal.AlteraRegisto(doc, out var mensagem), mensagem);
            doc = dal.DevolveRegistosPorId(id);
            Assert.Equal(5, doc.Ordem);
            Assert.False(doc.Ativo);

            Assert.True(dal.ApagaRegisto(id, out mensagem), mensagem);
            // After deletion the read by Id returns null rather than throwing.
            Assert.Null(dal.DevolveRegistosPorId(id));
        }
    }
}
