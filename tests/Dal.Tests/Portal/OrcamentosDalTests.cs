/*
 * Tests OrcamentosDal: adding quotes, paging them by plate and client, updating and deleting. The
 * first test reads back the fields it wrote and checks the order. The second builds a dal on a
 * separately named database, so its totals count only its own two rows.
 */
using System;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class OrcamentosDalTests
    {
        private readonly OrcamentosDal dal = new OrcamentosDal(StandIn.ConnectionString(nameof(OrcamentosDalTests)));

        /// <summary>
        /// Adds a quote with fixed kms and the generated document ORC 12. On failure, the assertion
        /// shows the dal's message.
        /// </summary>
        private void Novo(string matricula, int cliente, DateTime data, string descricao) =>
            Assert.True(dal.AdicionaRegisto(new OrcamentosModel { IdEstado = 1, IdCliente = cliente, Matricula = matricula, Descricao = descricao, Kms = 5000, TipoDocumentoGerado = "ORC", NumeroDocumentoGerado = 12, Data = data, DataCriacao = data, UtilizadorCriacao = "oficina" }, out var mensagem), mensagem);

        [Fact]
        public void Orcamentos_AdicionaListaPorMatriculaAlteraApaga()
        {
            Novo("AA-11-BB", 5, new DateTime(2024, 5, 1), "Embraiagem");
            Novo("AA-11-BB", 5, new DateTime(2024, 6, 1), "Distribuição");
            Novo("CC-22-DD", 6, new DateTime(2024, 7, 1), "Pintura");

            // Client 0 applies no client filter. Two of the three quotes carry this plate, and the
            // later-dated one comes first.
            var orcamentos = dal.DevolveRegistos("AA-11-BB", 1, 10, 0, out var total);
            Assert.Equal(2, total);
            Assert.Equal(2, orcamentos.Count);
            var orcamento = orcamentos[0];
            Assert.Equal("Distribuição", orcamento.Descricao);
            Assert.Equal("ORC", orcamento.TipoDocumentoGerado);
            Assert.Equal(12, orcamento.NumeroDocumentoGerado);
            // An empty plate matches all three quotes, both on the page and in the total.
            Assert.Equal(3, dal.DevolveRegistos("", 1, 10, 0, out total).Count);
            Assert.Equal(3, total);

            // Changes the state and the generated number on the row just listed, then reloads it
            // by id to confirm both were written.
            orcamento.IdEstado = 2;
            orcamento.NumeroDocumentoGerado = 99;
            Assert.True(dal.AlterarRegisto(orcamento, out var mensagem), mensagem);
            orcamento = dal.DevolveRegistoId(orcamento.Id);
            Assert.Equal(2, orcamento.IdEstado);
            Assert.Equal(99, orcamento.NumeroDocumentoGerado);

            Assert.True(dal.ApagaRegisto(orcamento.Id, out mensagem), mensagem);
            // After deletion, a lookup by id returns null instead of throwing.
            Assert.Null(dal.DevolveRegistoId(orcamento.Id));
        }

        [Fact]
        public void Orcamentos_DevolveRegistos_TotalSoDoCliente()
        {
            // Two quotes share a plate but belong to different clients. Filtering on client 7 must
            // give a page of one and a total of one, so the total follows the same filter as the
            // page.
            var outra = new OrcamentosDal(StandIn.ConnectionString(nameof(OrcamentosDalTests) + "_cliente"));
            foreach (var cliente in new[] { 7, 8 })
                Assert.True(outra.AdicionaRegisto(new OrcamentosModel { IdEstado = 1, IdCliente = cliente, Matricula = "EE-33-FF", Data = new DateTime(2024, 5, cliente), DataCriacao = new DateTime(2024, 5, 1) }, out var mensagem), mensagem);
            Assert.Single(outra.DevolveRegistos("EE-33-FF", 1, 10, 7, out var total));
            Assert.Equal(1, total);
        }
    }
}
