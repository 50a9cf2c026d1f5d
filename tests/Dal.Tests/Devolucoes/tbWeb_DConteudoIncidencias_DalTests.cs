/*
 * Adds three attachments for incidents 3 and 4, then filters them by incident and by GuidUnico.
 * One attachment is moved to incident 4 with new notes and then deleted. Each write returns a
 * bool, with mensagem describing a failure.
 */
using System;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DConteudoIncidencias_DalTests
    {
        private readonly tbWeb_DConteudoIncidencias_Dal dal = new tbWeb_DConteudoIncidencias_Dal(StandIn.ConnectionString(nameof(tbWeb_DConteudoIncidencias_DalTests)));

        [Fact]
        public void Conteudos_NovoFiltraAlteraApaga()
        {
            Assert.True(dal.NovoConteudo(new tbWeb_DConteudoIncidencias_Model { Incidencia = 3, Caminho = "/anexos/foto1.jpg", Estado = 1, Observacoes = "Frente", GuidUnico = "g-1", DataCriacao = new DateTime(2024, 2, 3, 4, 5, 6) }, out var mensagem), mensagem);
            Assert.True(dal.NovoConteudo(new tbWeb_DConteudoIncidencias_Model { Incidencia = 3, Caminho = "/anexos/foto2.jpg", GuidUnico = "g-2" }, out mensagem), mensagem);
            Assert.True(dal.NovoConteudo(new tbWeb_DConteudoIncidencias_Model { Incidencia = 4, Caminho = "/anexos/fatura.pdf", GuidUnico = "g-3" }, out mensagem), mensagem);

            // Incident 3 has two attachments; a zero id and a null guid leave those filters off.
            Assert.Equal(2, dal.DevolveRegistos(0, 3, null).Count);
            var foto = Assert.Single(dal.DevolveRegistos(0, 0, "g-1"));
            Assert.Equal(("/anexos/foto1.jpg", 1, "Frente"), (foto.Caminho, foto.Estado, foto.Observacoes));
            Assert.Equal(new DateTime(2024, 2, 3, 4, 5, 6), foto.DataCriacao);

            foto.Incidencia = 4;
            foto.Observacoes = "Traseira";
            Assert.True(dal.AlteraConteudo(foto, out mensagem), mensagem);
            // Filtering by the row Id together with incident 4 confirms the move and the new
            // notes.
            Assert.Equal("Traseira", Assert.Single(dal.DevolveRegistos(foto.Id, 4, null)).Observacoes);

            Assert.True(dal.ApagaConteudo(foto.Id, out mensagem), mensagem);
            // The guid lookup comes back empty once the row is deleted.
            Assert.Empty(dal.DevolveRegistos(0, 0, "g-1"));
        }
    }
}
