/*
 * Tests the listing, lookup, update and delete methods of tbCompras_Cabecalhos_Dal, plus queries
 * that read tbCompras_Linhas. The static constructor adds three headers through AdicionaRegisto
 * and inserts two lines for article 77 by raw SQL, and all tests share these rows. Lista hides the
 * long DevolveRegistos signature behind state and type lists, an optional change date, NIF, an
 * invoiced flag, page and row count. AlteracoesFechoEApagar adds and later deletes its own VEN
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCompras_Cabecalhos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCompras_Cabecalhos_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCompras_Cabecalhos_DevolveRegistos.sql");
        private static readonly tbCompras_Cabecalhos_Dal dal = new tbCompras_Cabecalhos_Dal(cs);
        /// <summary>
        /// Passed for all three date arguments when no change date is requested.
        /// </summary>
        private static readonly DateTime nada = DateTime.MinValue;

        static tbCompras_Cabecalhos_DalTests()
        {
            Adiciona("VFA", 1, "501000001", 1, 100m, new DateTime(2024, 3, 1));
            Adiciona("VFA", 2, "502000002", 2, 250m, new DateTime(2024, 3, 5));
            Adiciona("VGR", 1, "501000001", 1, 40m, new DateTime(2024, 4, 1));
            new Connection(cs).SetExecuta("INSERT INTO tbCompras_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, byArmazem, nuQuantidade, moPreco_Medio, dhData_Execucao) VALUES " +
                "(1, 'VFA', 1, 1, 77, 1, 2, 9.5, '2024-03-01'), (2, 'VFA', 2, 1, 77, 1, 3, 10.5, '2024-03-05')");
        }

        /// <summary>
        /// The supplier number equals the document number, and teAlteracoes holds a six-digit
        /// prefix followed by ;criado, which AlteraRegisto is later expected to restamp.
        /// </summary>
        private static void Adiciona(string tipo, int numero, string nif, int estado, decimal total, DateTime data)
        {
            var compra = new tbCompras_Cabecalhos_Model { teDocumento_Tipo = tipo, inDocumento_Numero = numero, teNome = "Fornecedor " + nif, teContribuinte = nif, inFornecedor = numero,
                inEstado = estado, moTotal_Liquido = total, dhData_Emissao = data, dhData_Execucao = data, byFilial = 1, teAlteracoes = "010124;criado" };
            Assert.True(dal.AdicionaRegisto(compra, false, out var mensagem), mensagem);
        }

        /// <summary>
        /// When a change date is given, the two date arguments before it become fixed dates in 2000
        /// instead of nada. Apart from precoMin, the trailing optional arguments are null.
        /// </summary>
        private static List<tbCompras_Cabecalhos_Model> Lista(List<int> estados, List<string> docs, out int paginas, DateTime? alteracao = null, string nif = null, bool? faturado = null, int pagina = 0, int registos = 0, int? precoMin = null) =>
            dal.DevolveRegistos(estados, true, docs, alteracao.HasValue ? new DateTime(2000, 1, 1) : nada, alteracao.HasValue ? new DateTime(2000, 1, 2) : nada, alteracao ?? nada,
                0, "", ficheiro, pagina, registos, out paginas, nif, faturado, null, null, null, null, precoMin, null, null, null);

        [Fact]
        public void DevolveRegistos_FiltraOrdenaEPagina()
        {
            // An empty state list with only VFA returns both VFA documents, number 2 first.
            Assert.Equal(new[] { 2, 1 }, Lista(new List<int>(), new List<string> { "VFA" }, out var paginas).Select(c => c.inDocumento_Numero));
            // State 1 with NIF 501000001 matches VFA 1 and VGR 1, expected with VGR first.
            Assert.Equal(new[] { "VGR", "VFA" }, Lista(new List<int> { 1 }, new List<string>(), out paginas, nif: "501000001", precoMin: 0).Select(c => c.teDocumento_Tipo));
            Assert.Equal(250m, Assert.Single(Lista(new List<int> { 2 }, new List<string>(), out paginas)).moTotal_Liquido);

            // Page 1 of 2 rows over the three VFA and VGR headers returns two rows and reports 2
            // pages through the out argument.
            var pagina = Lista(new List<int>(), new List<string> { "VFA", "VGR" }, out paginas, pagina: 1, registos: 2);
            Assert.Equal(new[] { "VGR", "VFA" }, pagina.Select(c => c.teDocumento_Tipo));
            Assert.Equal(2, paginas);
        }

        [Fact]
        public void DevolveRegistosIdEV2()
        {
            var compra = dal.DevolveRegistosId("VFA", 2, ficheiro);
            Assert.Equal("502000002", compra.teContribuinte);
            Assert.Equal(new DateTime(2024, 3, 5), compra.dhData_Emissao);

            // VFA during March with page 1 of 1 row returns only number 2, while total reports the
            // 2 matches before paging.
            var v2 = dal.DevolveRegistosV2("VFA", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 1, 1, ficheiro, out var total, "Fornecedor", null, null);
            Assert.Equal(2, Assert.Single(v2).inDocumento_Numero);
            Assert.Equal(2, total);
            Assert.Equal("VGR", Assert.Single(dal.DevolveRegistos_Simplificado(0, "VGR")).teDocumento_Tipo);
        }

        [Fact]
        public void AlteracoesFechoEApagar()
        {
            Adiciona("VEN", 5, "503000003", 1, 10m, new DateTime(2024, 5, 1));
            var compra = dal.DevolveRegistosId("VEN", 5, ficheiro);
            compra.inEstado = 3;
            Assert.True(dal.AlteraRegisto(compra, out var mensagem), mensagem);
            var hoje = DateTime.Today;
            // Passing today as the change date selects documents altered today, and only VEN 5 was
            // changed above.
            var alterada = Assert.Single(Lista(new List<int>(), new List<string> { "VEN" }, out _, alteracao: hoje));
            Assert.Equal(3, alterada.inEstado);
            // The prefix given by Adiciona is replaced with today's ddMMyy stamp, and the ;criado
            // part is kept.
            Assert.Equal(hoje.ToString("ddMMyy") + ";criado", alterada.teAlteracoes);

            // Records closing document VFA 9 on VEN 5, and faturado true then finds VEN 5 as the
            // only invoiced header.
            Assert.True(dal.AlteraCampoFechoTipo(5, "VEN", 9, "VFA", out mensagem), mensagem);
            Assert.Equal(9, Assert.Single(Lista(new List<int>(), new List<string>(), out _, faturado: true)).inFecho_Numero);
            Assert.True(dal.GuardaUrlEncomendaTornevan(5, "VEN", "https://encomendas/1", out mensagem), mensagem);
            // The URL is read back from teAssinatura_Dados.
            Assert.Equal("https://encomendas/1", dal.DevolveRegistosId("VEN", 5, ficheiro).teAssinatura_Dados);

            Assert.True(dal.ApagaCabecalho(compra, out mensagem), mensagem);
            // After deletion, DevolveRegistosId returns null rather than an empty model.
            Assert.Null(dal.DevolveRegistosId("VEN", 5, ficheiro));
        }

        [Fact]
        public void Linhas_FornecedoresUltimaCompraEGiaf()
        {
            // Both VFA documents have lines for article 77, so suppliers 1 and 2 come back. The
            // test sorts them, so the query's order is not checked.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveFornecedores(new List<string> { "VFA" }, 77).Select(f => f.inFornecedor).OrderBy(f => f));
            // For article 77 with second argument 1, the newest line is VFA 2 of 5 March, with
            // average price 10.5.
            var recente = dal.DevolveDocCompraMaisRecenteIdArtigo(77, 1);
            Assert.Equal(2, recente.inDocumento_Numero);
            Assert.Equal(10.5m, recente.moPreco_Medio);
            var giaf = Assert.Single(dal.DevolveNrEncomendasGiaf(new List<Tuple<string, int>> { Tuple.Create("VFA", 1) }));
            Assert.Equal(77, giaf.inArtigo);
            Assert.Equal("Fornecedor 501000001", giaf.teNome);
            // VEN 2 has no header or lines, so adding it still yields only document 1.
            Assert.Equal(new[] { 1 }, dal.DevolveNrEncomendasGiaf(new List<Tuple<string, int>> { Tuple.Create("VFA", 1), Tuple.Create("VEN", 2) }).Select(g => g.inDocumento_Numero).Distinct());
        }
    }
}
