/*
 * Exercises tbVendas_Linhas_Dal against a database seeded with one VAT rate and one article. It
 * checks that inserted sale lines come back through the DevolveRegistos query file with the values
 * the DAL computes or keeps. The first test inserts lines with and without an article, then
 * filters them. The second edits one document's lines through each update method and then removes
 * them. Both tests share the seeded data but use different document numbers (1 and 2 against 10),
 * so neither reads the other's lines.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbVendas_Linhas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_Linhas_DalTests));
        private readonly tbVendas_Linhas_Dal dal = new tbVendas_Linhas_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbVendas_Linhas_DevolveRegistos.sql");

        /// <summary>
        /// Runs once for the class, before the first test instance is created, so the 23% rate
        /// under code 1 and article 5 priced at 10 exist for every test.
        /// </summary>
        static tbVendas_Linhas_DalTests()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (1, 23);"
                + "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, teUnidade, byIva) VALUES (5, 'FO-5', 'Filtro de óleo', 10, 'UN', 1)");
        }

        /// <summary>
        /// Lines with an article ask for price calculation and lines without one carry the
        /// reference MO. The preset prices differ from what article 5 yields, so each assertion
        /// shows whether a value was recalculated or kept.
        /// </summary>
        private static tbVendas_Linhas_Model Linha(int numero, int artigo, decimal quantidade, string descricao = null) => new tbVendas_Linhas_Model
        {
            teDocumento_Tipo = "FT", inDocumento_Numero = numero, inArtigo = artigo, nuQuantidade = quantidade, nmCalculaPrecos = artigo > 0,
            teDescricao = descricao, teReferencia = artigo > 0 ? null : "MO", nuIva_Taxa = 23, moPreco_Unitario_Bruto = 30, moPreco_Total_Liquido = 36.9m,
            moPreco_Unitario_Liquido = 99, teProcesso = "AA-11-BB", inEntidade = 8
        };

        /// <summary>
        /// Reads every line of one FT document by number, leaving the other filters at 0 or null.
        /// </summary>
        private List<tbVendas_Linhas_Model> Doc(int numero) => dal.DevolveRegistos(0, numero, "FT", null, null, 0, null, ficheiro);

        [Fact]
        public void Linhas_AdicionaCalculaPrecosEFiltra()
        {
            // Expected pricing for the article line: sale price 10 plus 23% gives 12.3 per unit,
            // and quantity 2 gives 24.6. The line without an article keeps its supplied 36.9
            // total.
            var codigos = dal.AdicionaLinha(new List<tbVendas_Linhas_Model> { Linha(1, 5, 2), Linha(1, 0, 1, "Mão de obra") }, true, out var mensagem);
            Assert.Equal("OK", mensagem);
            var linhas = Doc(1);
            Assert.Equal(codigos, linhas.Select(l => l.inCodigo));
            // Lines are expected to be numbered 1 and 2 in insertion order within the document.
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.inNumero_Linha));
            Assert.Equal("Filtro de óleo", linhas[0].teDescricao);
            Assert.Equal("FO-5", linhas[0].teReferencia);
            Assert.Equal("UN", linhas[0].teUnidade);
            Assert.Equal(24.6m, linhas[0].moPreco_Total_Liquido);
            Assert.Equal(12.3m, linhas[0].moPreco_Unitario_Liquido);
            Assert.Equal(36.9m, linhas[1].moPreco_Total_Liquido);

            var nova = dal.AdicionaLinhaNumeradoresAtualizados(new List<tbVendas_Linhas_Model> { Linha(2, 5, 1, "Filtro") }, false, out mensagem);
            Assert.Equal(nova, Doc(2).Select(l => l.inCodigo));
            var diversos = dal.AdicionaLinha_Diversos(new List<tbVendas_Linhas_Model> { Linha(2, 5, 1) }, false, out mensagem);
            var diverso = dal.DevolveRegistos(diversos[0], 0, null, null, null, 0, null, ficheiro).Single();
            Assert.Equal(2, diverso.inNumero_Linha);
            Assert.Equal(99m, diverso.moPreco_Unitario_Liquido);

            // Type pattern F%, reference FO and entity 8 apply together, and the test expects two
            // of the lines added so far to match.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "F%", "FO", null, 8, null, ficheiro).Count);
            // The plate is passed as AA11-BB while the lines store AA-11-BB in teProcesso, so the
            // lookup is expected to match despite the hyphens.
            Assert.Equal("Mão de obra", Assert.Single(dal.DevolveRegistosMatricula(1, "FT", "AA11-BB"), l => l.inNumero_Linha == 2).teDescricao);
        }

        [Fact]
        public void Linhas_AlteraEApaga()
        {
            var codigos = dal.AdicionaLinha(new List<tbVendas_Linhas_Model> { Linha(10, 0, 3, "Lavagem"), Linha(10, 0, 1, "Aspiração") }, false, out var mensagem);
            // Index 0 is the Lavagem line, relying on the read returning lines in line-number
            // order.
            var linha = Doc(10)[0];

            linha.nuQuantidade = 4;
            linha.inEstado = 2;
            // The three update calls run in sequence on one object, and the reread below expects
            // the quantity, state, stock flag and purchase number all to be stored.
            Assert.True(dal.AlteraLinha(linha, true, out mensagem), mensagem);
            linha.loGuia_Saida = true;
            Assert.True(dal.AlteraCamposStock(linha, out mensagem), mensagem);
            linha.teCompra_Tipo = "CF";
            linha.inCompra_Numero = 44;
            Assert.True(dal.AlteraCamposCompra(linha, out mensagem), mensagem);
            linha = Doc(10)[0];
            Assert.Equal(4m, linha.nuQuantidade);
            Assert.Equal(2, linha.inEstado);
            Assert.True(linha.loGuia_Saida);
            Assert.Equal(44, linha.inCompra_Numero);

            linha.teDescricao = "Lavagem completa";
            linha.moPreco_Total_Liquido = 15m;
            Assert.True(dal.AlteraLinhaZensazo(linha, true, out mensagem), mensagem);
            Assert.Equal(15m, Doc(10)[0].moPreco_Total_Liquido);
            Assert.Equal("Lavagem completa", Doc(10)[0].teDescricao);

            // A zero quantity passed to AlteraLinha is expected to remove the line. The next
            // read's first line is then Aspiração, and deleting it leaves the document empty.
            linha.nuQuantidade = 0;
            Assert.True(dal.AlteraLinha(linha, true, out mensagem), mensagem);
            Assert.True(dal.ApagaLinha(Doc(10)[0], out mensagem), mensagem);
            Assert.Empty(Doc(10));
        }
    }
}
