/*
 * Tests tbVendas_Encomendas_Linhas_Dal against a connection that the static constructor seeds once
 * with a 23% VAT code and article 6, priced 100. Lines are built by Linha. For an article line the
 * dal computes prices and fills in article data. An article 0 line keeps the description,
 * reference and total it was given. The first test adds lines in three ways and filters them. The
 * second edits one line through the partial update methods and then removes both lines of its
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbVendas_Encomendas_Linhas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_Encomendas_Linhas_DalTests));
        private readonly tbVendas_Encomendas_Linhas_Dal dal = new tbVendas_Encomendas_Linhas_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbVendas_Encomendas_Linhas_DevolveRegistos.sql");

        /// <summary>
        /// Being static, this runs once for the class, so article 6 and its VAT rate exist before
        /// any test's dal reads them.
        /// </summary>
        static tbVendas_Encomendas_Linhas_DalTests()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (1, 23);"
                + "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, teUnidade, byIva) VALUES (6, 'BT-6', 'Bateria 70Ah', 100, 'UN', 1)");
        }

        /// <summary>
        /// nmCalculaPrecos follows from the article: true for a real article, false for article 0,
        /// which gets the MO reference and the given description instead. Every line carries plate
        /// 22-BB-33 and entity 9, which the filters below rely on.
        /// </summary>
        private static tbVendas_Encomendas_Linhas_Model Linha(int numero, int artigo, decimal quantidade, string descricao = null) => new tbVendas_Encomendas_Linhas_Model
        {
            teEncomenda_Tipo = "EC", inEncomenda_Numero = numero, inArtigo = artigo, nuQuantidade = quantidade, nmCalculaPrecos = artigo > 0, teDescricao = descricao,
            teReferencia = artigo > 0 ? null : "MO", nuIva_Taxa = 23, moPreco_Unitario_Bruto = 10, moPreco_Total_Liquido = 12.3m, teProcesso = "22-BB-33", inEntidade = 9
        };

        /// <summary>
        /// Reads every line of order EC with number numero through the query file.
        /// </summary>
        private List<tbVendas_Encomendas_Linhas_Model> Encomenda(int numero) => dal.DevolveRegistos(0, numero, "EC", null, null, 0, ficheiro);

        [Fact]
        public void EncomendasLinhas_AdicionaCalculaPrecosEFiltra()
        {
            var codigos = dal.AdicionaLinha(new List<tbVendas_Encomendas_Linhas_Model> { Linha(1, 6, 3), Linha(1, 0, 1, "Montagem") }, true, out var mensagem);
            Assert.Equal("OK", mensagem);
            var linhas = Encomenda(1);
            Assert.Equal(codigos, linhas.Select(l => l.inCodigo));
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.inNumero_Linha));
            Assert.Equal("Bateria 70Ah", linhas[0].teDescricao);
            Assert.Equal("BT-6", linhas[0].teReferencia);
            // The article line takes its price from tbArtigos: 3 × 100 = 300, plus 23% VAT, gives
            // 369. The Montagem line keeps the 12.3 passed in.
            Assert.Equal(369m, linhas[0].moPreco_Total_Liquido);
            Assert.Equal(12.3m, linhas[1].moPreco_Total_Liquido);

            var nova = dal.AdicionaLinhaNumeradoresAtualizados(new List<tbVendas_Encomendas_Linhas_Model> { Linha(2, 6, 1) }, false, out mensagem);
            Assert.Equal(nova, Encomenda(2).Select(l => l.inCodigo));
            var diversos = dal.AdicionaLinha_Diversos(new List<tbVendas_Encomendas_Linhas_Model> { Linha(2, 0, 2, "Terminal") }, false, out mensagem);
            // The first argument is a line code, so the Diversos line is read back on its own.
            Assert.Equal("Terminal", dal.DevolveRegistos(diversos[0], 0, null, null, null, 0, ficheiro).Single().teDescricao);

            // BT matches the BT-6 reference of the two article lines, one in order 1 and one in
            // order 2, both for entity 9.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "EC", "BT", null, 9, ficheiro).Count);
            // The plate is given without dashes and matches the stored 22-BB-33.
            Assert.Equal("Montagem", Assert.Single(dal.DevolveRegistosMatricula(1, "EC", "22BB33"), l => l.inNumero_Linha == 2).teDescricao);
            // Orders 1 and 2 hold two lines each at this point. Sorting removes any dependence on
            // return order.
            Assert.Equal(new[] { 1, 1, 2, 2 }, dal.DevolveRegistos_Simplificado(0, "EC").Select(s => s.inEncomenda_Numero).OrderBy(n => n));
        }

        [Fact]
        public void EncomendasLinhas_AlteraEApaga()
        {
            dal.AdicionaLinha(new List<tbVendas_Encomendas_Linhas_Model> { Linha(10, 0, 3, "Escovas"), Linha(10, 0, 1, "Lâmpada") }, false, out var mensagem);
            var linha = Encomenda(10)[0];

            linha.nuQuantidade = 5;
            // Each partial update below receives the same line object, and the re-read checks that
            // every change was kept.
            Assert.True(dal.AlteraLinha(linha, true, out mensagem), mensagem);
            linha.loEncomenda_Saida = true;
            Assert.True(dal.AlteraCamposStock(linha, out mensagem), mensagem);
            linha.teCompra_Tipo = "EF";
            linha.inCompra_Numero = 15;
            Assert.True(dal.AlteraCamposCompras(linha, out mensagem), mensagem);
            // Only the number set here, 40, is checked below, as inDocumento_Numero.
            // AlteraCamposGuia likewise sets inGuia_Numero to 50.
            Assert.True(dal.AlteraCamposLinha(40, "FT", 8, linha.inCodigo, out mensagem), mensagem);
            Assert.True(dal.AlteraCamposGuia(50, "GR", 7, linha.inCodigo, out mensagem), mensagem);
            linha = Encomenda(10)[0];
            Assert.Equal(5m, linha.nuQuantidade);
            Assert.True(linha.loEncomenda_Saida);
            Assert.Equal(15, linha.inCompra_Numero);
            Assert.Equal(40, linha.inDocumento_Numero);
            Assert.Equal(50, linha.inGuia_Numero);

            linha.teDescricao = "Escovas limpa-vidros";
            Assert.True(dal.AlteraLinhaZensazo(linha, true, out mensagem), mensagem);
            Assert.Equal("Escovas limpa-vidros", Encomenda(10)[0].teDescricao);

            linha.nuQuantidade = 0;
            // With quantity 0, AlteraLinha is expected to remove this line. Order 10 had two lines
            // and is empty after a single ApagaLinha, which removes the line that was left.
            Assert.True(dal.AlteraLinha(linha, true, out mensagem), mensagem);
            Assert.True(dal.ApagaLinha(Encomenda(10)[0].inCodigo, out mensagem), mensagem);
            Assert.Empty(Encomenda(10));
        }
    }
}
