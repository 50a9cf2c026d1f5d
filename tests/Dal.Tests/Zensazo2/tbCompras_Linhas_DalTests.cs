/*
 * Exercises purchase-line data access end to end against one seeded article and VAT rate. Lines
 * are added, read back through the list query loaded from a file, changed one group of fields at a
 * time, and finally deleted. The first test carries one dal instance and one filtro model through
 * every step, so each assertion depends on the writes made before it. The second test checks that
 * the codes returned by the numerator-updating insert are the codes stored for its document.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbCompras_Linhas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbCompras_Linhas_DalTests));
        private readonly tbCompras_Linhas_Dal dal = new tbCompras_Linhas_Dal(cs);
        private static readonly string lista = StandIn.Ficheiro("Querys/tbCompras_Linhas_DevolveRegistos.sql");

        [Fact]
        public void ComprasLinhas_AdicionaCalculaPrecosListaAlteraApaga()
        {
            // Empties tbArtigos and tbIva before seeding, so article 7 and VAT code 1 are the only
            // article and rate the price calculation can find.
            new Connection(cs).SetExecuta("DELETE FROM tbArtigos; DELETE FROM tbIva; INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (1, 23); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, teUnidade, moPreco_Venda, byIva) VALUES (7, 'FT-07', 'Filtro de óleo', 'UN', 10, 1)");
            // The first line asks for prices to be calculated from article 7. The second uses
            // inArtigo -1 and supplies its own reference, description and unit price.
            var codigos = dal.AdicionaLinha(new List<tbCompras_Linhas_Model>
            {
                new tbCompras_Linhas_Model { inDocumento_Numero = 40, teDocumento_Tipo = "FCF", inEntidade = 3, inArtigo = 7, nuQuantidade = 2, nmCalculaPrecos = true, tePosicao = "A1" },
                new tbCompras_Linhas_Model { inDocumento_Numero = 40, teDocumento_Tipo = "FCF", inEntidade = 3, inArtigo = -1, teReferencia = "MO", teDescricao = "Mão de obra", nuQuantidade = 1, moPreco_Unitario_Bruto = 30 },
            }, false, out var mensagem);
            Assert.Equal("OK", mensagem);
            // Both returned codes must be positive, one for each line added.
            Assert.Equal(2, codigos.Count(c => c > 0));

            var linhas = dal.DevolveRegistos(0, 40, "FCF", "", "", 0, "", lista);
            // Line numbers follow insertion order, 1 then 2.
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.inNumero_Linha));
            var filtro = linhas[0];
            Assert.Equal("Filtro de óleo", filtro.teDescricao);
            Assert.Equal("FT-07", filtro.teReferencia);
            // 2 units at the article's sale price of 10 give 20 gross. With the 23% rate of VAT
            // code 1, 20 × 1.23 = 24.6 net, and 24.6 / 2 = 12.3 net per unit.
            Assert.Equal(20m, filtro.moPreco_Total_Bruto);
            Assert.Equal(24.6m, filtro.moPreco_Total_Liquido);
            Assert.Equal(12.3m, filtro.moPreco_Unitario_Liquido);
            // The text "obra" together with entity 3 must match only the manually described line.
            Assert.Equal(codigos[1], Assert.Single(dal.DevolveRegistos(0, 0, "", "", "obra", 3, "", lista)).inCodigo);
            // "A1" must match only the line whose tePosicao was set to it.
            Assert.Equal(filtro.inCodigo, Assert.Single(dal.DevolveRegistos(0, 0, "", "", "", 0, "A1", lista)).inCodigo);

            // Marks every line of FCF 40 with sale FA 9. The read that follows passes an empty
            // type and still gets both lines.
            Assert.True(dal.AlteraCamposVenda("FCF", 40, "FA", 9, 1, out mensagem), mensagem);
            Assert.All(dal.DevolveRegistos(0, 40, "", "", "", 0, "", lista), l => Assert.Equal(9, l.inVenda_Numero));
            filtro.loGuia_Saida = true;
            // Only the stock flag changes here, and reading back by code confirms it was written.
            Assert.True(dal.AlteraCamposStock(filtro, out mensagem), mensagem);
            Assert.True(dal.DevolveRegistos(filtro.inCodigo, 0, "", "", "", 0, "", lista)[0].loGuia_Saida);

            filtro.teDescricao = "Filtro de óleo longo";
            // The new description can be found by the partial text "longo".
            Assert.True(dal.AlteraLinhaZensazo(filtro, false, out mensagem), mensagem);
            Assert.Equal(filtro.inCodigo, Assert.Single(dal.DevolveRegistos(0, 0, "", "", "longo", 0, "", lista)).inCodigo);
            filtro.nuQuantidade = 5;
            // A full line update with the flag set, after which the new quantity 5 must come back.
            Assert.True(dal.AlteraLinha(filtro, true, out mensagem), mensagem);
            Assert.Equal(5m, dal.DevolveRegistos(filtro.inCodigo, 0, "", "", "", 0, "", lista)[0].nuQuantidade);
            Assert.True(dal.ApagaLinha(filtro, out mensagem), mensagem);
            // After the delete, a read by the old code returns nothing.
            Assert.Empty(dal.DevolveRegistos(filtro.inCodigo, 0, "", "", "", 0, "", lista));
        }

        [Fact]
        public void ComprasLinhas_NumeradoresAtualizados_DevolvemOCodigoGravado()
        {
            // The returned codes must equal, in order, the codes listed for document FCF 41.
            var novas = dal.AdicionaLinhaNumeradoresAtualizados(new List<tbCompras_Linhas_Model>
            {
                new tbCompras_Linhas_Model { inDocumento_Numero = 41, teDocumento_Tipo = "FCF", inEntidade = 3, inArtigo = -1, teReferencia = "PT", teDescricao = "Portes", nuQuantidade = 1, moPreco_Unitario_Bruto = 5 },
            }, false, out var mensagem);
            Assert.Equal("OK", mensagem);
            Assert.Equal(novas, dal.DevolveRegistos(0, 41, "FCF", "", "", 0, "", lista).Select(l => l.inCodigo));
        }
    }
}
