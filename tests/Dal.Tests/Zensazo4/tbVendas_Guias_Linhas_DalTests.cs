/*
 * Tests tbVendas_Guias_Linhas_Dal with the same pattern as the order-line tests. The static
 * constructor seeds a 23% VAT code and article 3, priced 40. Linha builds article or free-text
 * lines for GR guides that also point to order EC 70. The first test adds lines and filters them,
 * and the second applies partial updates and then removes the lines.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo4
{
    public class tbVendas_Guias_Linhas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_Guias_Linhas_DalTests));
        private readonly tbVendas_Guias_Linhas_Dal dal = new tbVendas_Guias_Linhas_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbVendas_Guias_Linhas_DevolveRegistos.sql");

        /// <summary>
        /// Runs once per class, so article 3 and its VAT code exist before the first dal call.
        /// </summary>
        static tbVendas_Guias_Linhas_DalTests()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (1, 23);"
                + "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, moPreco_Venda, teUnidade, byIva) VALUES (3, 'AM-3', 'Amortecedor', 40, 'UN', 1)");
        }

        /// <summary>
        /// Article lines get nmCalculaPrecos true and take their data from tbArtigos. Article 0
        /// lines keep the DESL reference, the given description and the 24.6 total. All lines share
        /// plate 11-AA-22, entity 4 and order EC 70.
        /// </summary>
        private static tbVendas_Guias_Linhas_Model Linha(int guia, int artigo, decimal quantidade, string descricao = null) => new tbVendas_Guias_Linhas_Model
        {
            teGuia_Tipo = "GR", inGuia_Numero = guia, inArtigo = artigo, nuQuantidade = quantidade, nmCalculaPrecos = artigo > 0, teDescricao = descricao,
            teReferencia = artigo > 0 ? null : "DESL", nuIva_Taxa = 23, moPreco_Unitario_Bruto = 20, moPreco_Total_Liquido = 24.6m, teProcesso = "11-AA-22",
            teEncomenda_Tipo = "EC", inEncomenda_Numero = 70, inEntidade = 4
        };

        private List<tbVendas_Guias_Linhas_Model> Guia(int numero) => dal.DevolveRegistos(0, numero, "GR", null, null, 0, ficheiro);

        [Fact]
        public void GuiasLinhas_AdicionaCalculaPrecosEFiltra()
        {
            // The codes come back in input order, and the lines are numbered 1 and 2.
            var codigos = dal.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> { Linha(1, 3, 2), Linha(1, 0, 1, "Deslocação") }, true, out var mensagem);
            Assert.Equal("OK", mensagem);
            var linhas = Guia(1);
            Assert.Equal(codigos, linhas.Select(l => l.inCodigo));
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.inNumero_Linha));
            Assert.Equal("Amortecedor", linhas[0].teDescricao);
            // 2 × 40 = 80, plus 23% VAT, gives 98.4. The unit price with VAT is 40 × 1.23 = 49.2.
            Assert.Equal(98.4m, linhas[0].moPreco_Total_Liquido);
            Assert.Equal(49.2m, linhas[0].moPreco_Unitario_Bruto_Com_Iva);
            Assert.Equal(24.6m, linhas[1].moPreco_Total_Liquido);

            var nova = dal.AdicionaLinhaNumeradoresAtualizados(new List<tbVendas_Guias_Linhas_Model> { Linha(2, 3, 1) }, false, out mensagem);
            Assert.Equal(nova, Guia(2).Select(l => l.inCodigo));
            var diversos = dal.AdicionaLinha_Diversos(new List<tbVendas_Guias_Linhas_Model> { Linha(2, 0, 5, "Óleo a granel") }, false, out mensagem);
            // The Diversos line added to guide 2 follows the article line already there, so it
            // gets line number 2.
            Assert.Equal(2, dal.DevolveRegistos(diversos[0], 0, null, null, null, 0, ficheiro).Single().inNumero_Linha);

            // Type G matches GR here, and reference AM matches the AM-3 article lines of guides 1
            // and 2, both for entity 4.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "G", "AM", null, 4, ficheiro).Count);
            Assert.Equal("Deslocação", Assert.Single(dal.DevolveRegistosMatricula(1, "GR", "11AA22"), l => l.inNumero_Linha == 2).teDescricao);
            // The lines also carry order EC 70, yet a lookup by that type and number finds
            // nothing, because the match is on the guide type and number.
            Assert.Empty(dal.DevolveRegistosMatricula(70, "EC", "11AA22"));
            // Guides 1 and 2 hold two lines each at this point, and sorting removes any dependence
            // on return order.
            Assert.Equal(new[] { 1, 1, 2, 2 }, dal.DevolveRegistos_Simplificado(0, "GR").Select(s => s.inGuia_Numero).OrderBy(n => n));
        }

        [Fact]
        public void GuiasLinhas_AlteraEApaga()
        {
            dal.AdicionaLinha(new List<tbVendas_Guias_Linhas_Model> { Linha(10, 0, 3, "Pneu"), Linha(10, 0, 1, "Válvula") }, false, out var mensagem);
            var linha = Guia(10)[0];

            linha.nuQuantidade = 4;
            linha.inEstado = 1;
            // The partial updates below each save different fields of the same object. The re-read
            // then checks quantity, stock flag, purchase number and document type and number
            // together.
            Assert.True(dal.AlteraLinha(linha, true, out mensagem), mensagem);
            linha.loGuia_Saida = true;
            Assert.True(dal.AlteraCamposStock(linha, out mensagem), mensagem);
            linha.teCompra_Tipo = "CF";
            linha.inCompra_Numero = 12;
            Assert.True(dal.AlteraCamposCompra(linha, out mensagem), mensagem);
            // AlteraCamposLinha sets the document number to 33 and its type to FT. The 9 is not
            // checked here.
            Assert.True(dal.AlteraCamposLinha(33, "FT", 9, linha.inCodigo, out mensagem), mensagem);
            linha = Guia(10)[0];
            Assert.Equal(4m, linha.nuQuantidade);
            Assert.True(linha.loGuia_Saida);
            Assert.Equal(12, linha.inCompra_Numero);
            Assert.Equal("FT", linha.teDocumento_Tipo);
            Assert.Equal(33, linha.inDocumento_Numero);

            linha.teDescricao = "Pneu 205/55 R16";
            Assert.True(dal.AlteraLinhaZensazo(linha, true, out mensagem), mensagem);
            Assert.Equal("Pneu 205/55 R16", Guia(10)[0].teDescricao);

            linha.nuQuantidade = 0;
            // Here AlteraLinhaZensazo with quantity 0 is expected to drop the line, since one
            // ApagaLinha on the remaining line leaves guide 10 empty.
            Assert.True(dal.AlteraLinhaZensazo(linha, true, out mensagem), mensagem);
            Assert.True(dal.ApagaLinha(Guia(10)[0].inCodigo, out mensagem), mensagem);
            Assert.Empty(Guia(10));
        }
    }
}
