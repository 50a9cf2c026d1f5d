/*
 * Tests the returnable document lines DAL on the invoice, guide and order line tables, each seeded
 * once with the same five lines. Only REF-A Pastilhas and REF-B Discos are expected back, so the
 * MO service article, the loStock line and the discounted line are all left out. The tests then
 * cover the text search, entity filter and paging on invoices, plus the Guias and Encomendas
 * variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Devolucoes;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_DDocumentosLinhas_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_DDocumentosLinhas_DalTests));
        private static readonly Lazy<bool> dados = new Lazy<bool>(() =>
        {
            var valores = "(1, 1, 'REF-A', 'Pastilhas', 2, '2024-03-05', 0, 0), (2, 1, 'REF-B', 'Discos', 1, '2024-03-05', 0, 0), (3, 2, 'MO', 'Mão de obra', 1, '2024-03-05', 0, 0), " +
                          "(4, 1, 'REF-A', 'Pastilhas em stock', 1, '2024-03-05', 1, 0), (5, 1, 'REF-A', 'Pastilhas oferta', 1, '2024-03-05', 0, 0.01)";
            // The regex turns each leading "(n" into "(document, n, n". For example, "(1, 1,
            // 'REF-A'" with "'FT', 10" becomes "('FT', 10, 1, 1, 1, 'REF-A'", so the first value
            // fills both inCodigo and inNumero_Linha and the second fills inArtigo.
            string Linhas(string tabela, string tipo, string numero, string documento) =>
                "INSERT INTO " + tabela + " (" + tipo + ", " + numero + ", inCodigo, inNumero_Linha, inArtigo, teReferencia, teDescricao, nuQuantidade, dhData, loStock, nuDesconto_Linha_Primeiro_Percentagem) VALUES " + System.Text.RegularExpressions.Regex.Replace(valores, @"\((\d+)", "(" + documento + ", $1, $1") + ";";
            new Connection(bd).SetExecuta(
                "INSERT INTO tbArtigos (inNumero, teReferencia, loServico_Interno, loServico_Externo, teCodigo_Barras) VALUES (1, 'REF-A', 0, 0, '5601234'), (2, 'MO', 1, 0, '');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade) VALUES ('FT', 10, 7), ('GR', 11, 7), ('EC', 12, 8);" +
                Linhas("tbVendas_Linhas", "teDocumento_Tipo", "inDocumento_Numero", "'FT', 10") +
                Linhas("tbVendas_Guias_Linhas", "teGuia_Tipo", "inGuia_Numero", "'GR', 11") +
                Linhas("tbVendas_Encomendas_Linhas", "teEncomenda_Tipo", "inEncomenda_Numero", "'EC', 12"),
                new List<Connection.ParametrosSql>());
            return true;
        });
        private readonly tbWeb_DDocumentosLinhas_Dal dal = new tbWeb_DDocumentosLinhas_Dal(bd);

        [Fact]
        public void Linhas_SoArtigosDevolviveisPesquisaPagina()
        {
            Assert.True(dados.Value);
            var linhas = dal.DevolveRegistos(new List<string> { "FT" }, 10, "FT", "", 7, new DateTime(2024, 3, 1), null, null, out var total);
            Assert.Equal(new[] { "REF-A", "REF-B" }, linhas.Select(x => x.Referencia));
            Assert.Equal((2m, "Pastilhas", new DateTime(2024, 3, 5)), (linhas[0].Quantidade, linhas[0].Descricao, linhas[0].DataEmissao));
            // Total stays 0 when no paging is given.
            Assert.Equal(0, total);

            // "astilh" also fits the stock and discounted lines by text, yet one REF-A row
            // returns, so the exclusions still apply during a search.
            Assert.Equal("REF-A", Assert.Single(dal.DevolveRegistos(new List<string>(), 0, "", "astilh", 0, DateTime.MinValue, null, null, out total)).Referencia);
            // Arguments 2 and 1 over the two lines give REF-B alone, with a total of 2.
            var pagina = dal.DevolveRegistos(new List<string>(), 0, "", "", 0, DateTime.MinValue, 2, 1, out total);
            Assert.Equal(("REF-B", 2), (Assert.Single(pagina).Referencia, total));
            // Entity 8 has no invoice, so nothing comes back.
            Assert.Empty(dal.DevolveRegistos(new List<string>(), 0, "", "", 8, DateTime.MinValue, null, null, out total));
        }

        [Fact]
        public void Linhas_GuiasEEncomendas()
        {
            Assert.True(dados.Value);
            // "disc" matches Discos only, so the guide result has one line and a total of 1.
            var guias = dal.DevolveRegistos_Guias(new List<string> { "GR" }, 11, "GR", "disc", 7, DateTime.MinValue, 1, 5, out var total);
            Assert.Equal(("REF-B", "GR", 11, 1), (Assert.Single(guias).Referencia, guias[0].TipoDocumento, guias[0].NumeroDocumento, total));

            var encomendas = dal.DevolveRegistos_Encomendas(new List<string> { "EC" }, 12, "", "", 8, new DateTime(2024, 3, 1), null, null, out total);
            Assert.Equal(new[] { "REF-A", "REF-B" }, encomendas.Select(x => x.Referencia));
            // EC 12 belongs to entity 8, so entity 7 gets no order lines.
            Assert.Empty(dal.DevolveRegistos_Encomendas(new List<string>(), 0, "", "", 7, DateTime.MinValue, null, null, out total));
        }
    }
}
