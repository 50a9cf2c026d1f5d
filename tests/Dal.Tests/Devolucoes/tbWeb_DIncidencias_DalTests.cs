/*
 * Tests tbWeb_DIncidencias_Dal against shared rows for states, a reason, a client, a branch, a
 * sale, a brand, two articles and a supplier purchase. Incidences are created through the Nova
 * helper. The test then checks the joined descriptions, the filters and paging, update, lookup of
 * supplier pre-returns, and the top-10 article and brand counts. Deletion is checked last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Devolucoes;
using Model.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DIncidencias_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DIncidencias_DalTests));
        /// <summary>
        /// Static and lazy so the reference rows are inserted only once per class. Nova reads Value
        /// before each insertion.
        /// </summary>
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            new Connection(bd).SetExecuta(
                "INSERT INTO tbWeb_DEstados (Id, Descricao) VALUES (1, 'Aberta'), (2, 'Fechada');" +
                "INSERT INTO tbWeb_DMotivosIncidencia (Id, Descricao) VALUES (4, 'Peça partida');" +
                "INSERT INTO tbClientes (inCodigo, teNome) VALUES (7, 'Oficina Silva');" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira) VALUES (2, 'Loja Porto');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial) VALUES ('FT', 100, 2);" +
                "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (9, 'BOSCH');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca) VALUES (50, 'REF-A', 'Pastilhas', 9), (51, 'REF-B', 'Discos', 9);" +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inFornecedor) VALUES ('PDV', 8, 33);", new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly tbWeb_DIncidencias_Dal dal = new tbWeb_DIncidencias_Dal(bd);

        private int Nova(string referencia, int estado, string preDevolucao, int numeroPreDevolucao)
        {
            Assert.True(dados.Value);
            Assert.True(dal.NovaIncidencia(new tbWeb_DIncidencias_Model
            {
                NumeroDocumento = 100, TipoDocumento = "FT", Linha = 1, Referencia = referencia, TipoIncidencia = 1, MotivoIncidencia = 4,
                Cliente = 7, Estado = estado, Quantidade = 2.5m, Ativo = true, DataCriacao = new DateTime(2024, 3, 10, 9, 0, 0),
                TipoDocumentoPreDevolucaoGerado = preDevolucao, NumeroDocumentoPreDevolucaoGerado = numeroPreDevolucao
            }, out var mensagem, out var id), mensagem);
            return id;
        }

        [Fact]
        public void Incidencias_NovaListaFiltraPaginaAlteraApaga()
        {
            // Three incidences: REF-A in state 1 with generated pre-return PDV 8, REF-B in state
            // 2, and REF-A in state 2.
            var id = Nova("REF-A", 1, "PDV", 8);
            Nova("REF-B", 2, "", 0);
            Nova("REF-A", 2, "", 0);

            var incidencia = Assert.Single(dal.DevolveRegistos(id, 0, 0, null, null, 0, 0, 0, DateTime.MinValue, DateTime.MinValue, null, null, out var total));
            // Loja comes through the sale: FT 100 has branch 2, which tbEmpresas names Loja Porto.
            Assert.Equal(("Aberta", "Peça partida", "Oficina Silva", "Loja Porto"), (incidencia.DescricaoEstado, incidencia.DescricaoMotivoIncidencia, incidencia.DescricaoCliente, incidencia.Loja));
            Assert.Equal(2.5m, incidencia.Quantidade);
            // Type FT, reference REF-A, client 7 and a March date range match two of the three.
            // All were created on 10 March, so an April range finds none.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, 0, "FT", "REF-A", 0, 0, 7, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), null, null, out total).Count);
            Assert.Empty(dal.DevolveRegistos(0, 0, 0, null, null, 0, 0, 0, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30), null, null, out total));

            // The 2 in the sixth argument keeps the two incidences in state 2. Page 2 of size 1
            // shows one of them and total counts both.
            var pagina = dal.DevolveRegistos(0, 0, 0, null, null, 2, 0, 0, DateTime.MinValue, DateTime.MinValue, 2, 1, out total);
            Assert.Equal(2, total);
            Assert.Equal("REF-A", Assert.Single(pagina).Referencia);

            incidencia.Estado = 2;
            incidencia.Observacoes = "Devolvida ao fornecedor";
            Assert.True(dal.AlteraIncidencia(incidencia, out var mensagem), mensagem);
            var alterada = dal.DevolveRegistos(id, 0, 0, null, null, 0, 0, 0, DateTime.MinValue, DateTime.MinValue, null, null, out total)[0];
            Assert.Equal(("Fechada", "Devolvida ao fornecedor"), (alterada.DescricaoEstado, alterada.Observacoes));

            // Purchase PDV 8 belongs to supplier 33, and only the first incidence generated PDV 8,
            // so it is the only match.
            Assert.Equal(id, Assert.Single(dal.DevolvePreDevolucoesFornecedor(33, "PDV")).Id);
            Assert.Empty(dal.DevolvePreDevolucoesFornecedor(34, ""));

            // Articles are linked by reference: REF-A (article 50) has two incidences and ranks
            // above REF-B with one.
            var artigo = dal.DevolveTop10ArtigosIncidentes().First();
            Assert.Equal((50, 2, "Pastilhas"), (artigo.IdArtigo, artigo.Incidencias, artigo.DescricaoArtigo));
            // Both articles belong to brand 9, so BOSCH totals all 3 incidences.
            var marca = Assert.Single(dal.DevolveTop10MarcasIncidentes());
            Assert.Equal((9, 3, "BOSCH"), (marca.IdMarca, marca.Incidencias, marca.DescricaoMarca));

            Assert.True(dal.ApagaIncidencia(id, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(id, 0, 0, null, null, 0, 0, 0, DateTime.MinValue, DateTime.MinValue, null, null, out total));
        }
    }
}
