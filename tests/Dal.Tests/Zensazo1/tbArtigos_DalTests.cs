/*
 * Exercises the article DAL against one shared database. The static constructor inserts a VAT rate
 * and three articles through Novo. It then adds a fourth article with a brand code and third-party
 * reference, followed by that brand's row and a barcode. Lista wraps the long positional
 * DevolveRegistos signature so each test names only the filters it uses, always sorting by
 * teReferencia. AtualizaInativaAtivaEApaga creates and deletes its own article; the other tests
 * work on the seeded ones.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArtigos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbArtigos_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbArtigos_Comercial_DevolveRegistos.sql");
        /// <summary>
        /// One DAL instance is shared by the static constructor, Novo and every test.
        /// </summary>
        private static readonly tbArtigos_Dal dal = new tbArtigos_Dal(cs);
        /// <summary>
        /// These are the ids NovoRegisto returned for the seeded articles, assigned once in the
        /// static constructor.
        /// </summary>
        private static readonly int pastilhas, discos, oleo, ventilado;

        static tbArtigos_DalTests()
        {
            // Every seeded article uses byIva = 2, so this rate of 23 is what the tests read back
            // as nmTaxaIva or TaxaIva.
            new Connection(cs).SetExecuta("INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (2, 23)");
            pastilhas = Novo("PAS 100", "Pastilhas de travão", "Bosch", 1, 35.5m, true);
            discos = Novo("DIS-200", "Discos de travão", "Brembo", 1, 80m, false);
            oleo = Novo("OLE-5W30", "Óleo 5W30", "Castrol", 2, 12m, false);
            // ventilado is stored with brand code 9 and third-party reference 0986 but no brand
            // description, and it is the only article given dhAlteracao_Data.
            ventilado = dal.NovoRegisto(new tbArtigos_Model { teReferencia = "DIS-2", teDesignacao = "Disco ventilado", inMarca = 9, teReferencia_Terceira = "0986",
                byIva = 2, inFamilia = 3, dhAlteracao_Data = System.DateTime.Now }, out _);
            // Both rows come after NovoRegisto because the barcode needs ventilado's id. Textar
            // carries TecDoc code 55, which the Tecdoc lookups use with 0986 to reach ventilado.
            new Connection(cs).SetExecuta("INSERT INTO tbMarcas (inCodigo, teDescricao, inTecDoc) VALUES (9, 'Textar', 55); INSERT INTO tbCodigos_Barras (inArtigo, teCodigo_Barras) VALUES (" + ventilado + ", '789123')");
        }

        /// <summary>
        /// Inserts an article with VAT code 2, real stock 4 and a barcode of 560 followed by the
        /// reference length (PAS 100 gives 5607). It fails the fixture unless the message is OK,
        /// then returns the new id.
        /// </summary>
        private static int Novo(string referencia, string designacao, string marca, int familia, decimal preco, bool stock)
        {
            var id = dal.NovoRegisto(new tbArtigos_Model { teReferencia = referencia, teDesignacao = designacao, teMarca_Descricao = marca, inFamilia = familia,
                moPreco_Venda = preco, loStock = stock, byIva = 2, nuStock_Real = 4, teCodigo_Barras = "560" + referencia.Length }, out var mensagem);
            Assert.Equal("OK", mensagem);
            return id;
        }

        /// <summary>
        /// Only the named filters vary; the brand and catalogue texts go into their positional
        /// slots, the sort column is teReferencia, and paginas receives the page count.
        /// </summary>
        private static List<tbArtigos_Model> Lista(out int paginas, int id = 0, string referencia = null, bool? contida = null, string designacao = null, int? familia = null,
            bool? inativo = null, bool? generico = null, string marca = null, int? pagina = null, int? registos = null, string catalogo1 = null, string catalogo2 = null) =>
            dal.DevolveRegistos(id, referencia, inativo, null, null, familia, null, null, null, null, null, pagina, registos, generico, null, "teReferencia", null, contida, null,
                designacao, true, null, null, marca, catalogo1, catalogo2, null, null, null, ficheiro, null, null, out paginas);

        [Fact]
        public void NovoEDevolveRegistos_PelosFiltrosDoCaller()
        {
            // pastilhas and discos are inserted back to back, and the test expects consecutive ids
            // for them.
            Assert.Equal(pastilhas + 1, discos);
            var lido = Assert.Single(Lista(out _, id: pastilhas));
            Assert.Equal("Pastilhas de travão", lido.teDesignacao);
            Assert.Equal(35.5m, lido.moPreco_Venda);
            Assert.Equal(23m, lido.nmTaxaIva);
            Assert.Equal(4, lido.nuStock_Real);

            // The search text PAS100 has no space, yet the contained search still finds the stored
            // PAS 100.
            Assert.Equal(pastilhas, Assert.Single(Lista(out _, referencia: "PAS100", contida: true)).inNumero);
            // travão matches both brake articles, returned in reference order with DIS-200 before
            // PAS 100. "Disco ventilado" does not contain the word.
            Assert.Equal(new[] { discos, pastilhas }, Lista(out _, designacao: "travão").Select(a => a.inNumero));
            Assert.Equal(oleo, Assert.Single(Lista(out _, familia: 2)).inNumero);
            // pastilhas is the only article stored with loStock true, and it is the only one
            // generico true returns.
            Assert.Equal(pastilhas, Assert.Single(Lista(out _, generico: true)).inNumero);
            // Brem is only part of Brembo, so the brand filter matches on part of the description.
            Assert.Equal(discos, Assert.Single(Lista(out _, marca: "Brem")).inNumero);
            // Catalogue 1 (VW, Golf) is linked to pastilhas and catalogue 2 (VW, Polo) to discos.
            // catalogo1 VW therefore returns both, and adding Golf with the travão text narrows
            // the result to pastilhas.
            new Connection(cs).SetExecuta("INSERT INTO tbCatalogos (inCodigo, teReferencia1, teReferencia2) VALUES (1, 'VW', 'Golf'), (2, 'VW', 'Polo'); " +
                "INSERT INTO tbCatalogacao (inCatalogo, inArtigo) VALUES (1, " + pastilhas + "), (2, " + discos + ")");
            Assert.Equal(new[] { discos, pastilhas }, Lista(out _, catalogo1: "VW").Select(a => a.inNumero));
            Assert.Equal(pastilhas, Assert.Single(Lista(out _, designacao: "travão", catalogo1: "VW", catalogo2: "Golf")).inNumero);
            // The id-list overload is sorted descending here. oleo was inserted after discos, so
            // its id comes first.
            Assert.Equal(new[] { oleo, discos }, dal.DevolveRegistos(new List<int> { oleo, discos }, ficheiro).Select(a => a.inNumero).OrderByDescending(i => i));
        }

        [Fact]
        public void DevolveRegistos_PaginaEContaAsPaginas()
        {
            // Sorted by reference the four articles run DIS-2, DIS-200, OLE-5W30, PAS 100. Page 2
            // of size 2 is therefore oleo then pastilhas, the page count is 4 / 2 = 2, and Total
            // stays 4.
            var pagina = Lista(out var paginas, pagina: 2, registos: 2);
            Assert.Equal(new[] { oleo, pastilhas }, pagina.Select(a => a.inNumero));
            Assert.Equal(2, paginas);
            Assert.Equal(4, pagina[0].Total);
        }

        [Fact]
        public void Stock_LeEAltera()
        {
            // The stock starts at the 4 set by Novo. A fractional 2.5 written back through
            // AlteraStockArtigo reads back unchanged.
            var stock = dal.DevolveStokcArtigo(discos);
            Assert.Equal(4, stock.nuStock_Real);
            stock.nuStock_Real = 2.5;
            stock.nuRequisicoes = 1;
            Assert.True(dal.AlteraStockArtigo(stock, out var mensagem), mensagem);
            Assert.Equal(2.5, dal.DevolveStokcArtigo(discos).nuStock_Real);
        }

        [Fact]
        public void PesquisasSimplificadas()
        {
            // DIS-20 with true finds discos (DIS-200) with TaxaIva 23. The same text with false
            // returns none of the seeded articles.
            Assert.Equal(23m, Assert.Single(dal.DevolveArtigosReferencia("DIS-20", true)).TaxaIva);
            Assert.Empty(dal.DevolveArtigosReferencia("DIS-20", false));
            Assert.Equal("Castrol", dal.DevolveRegistoInNumero(oleo).teMarca_Descricao);
            // DevolveRegistoInNumero carries the brand description given at insert, and
            // DevolveArtigoGenerico returns discos for its own id.
            Assert.Equal(discos, dal.DevolveArtigoGenerico(discos, ficheiro).inNumero);
        }

        [Fact]
        public void TecdocAutoCompleteEOrdenacaoPelaReferencia()
        {
            // TecDoc brand code 55 plus third-party reference 0986 locate ventilado, which comes
            // back with its VAT rate of 23.
            var tecdoc = dal.DevolveRegisto_Tecdoc(55, "0986");
            Assert.Equal(ventilado, tecdoc.inNumero);
            Assert.Equal(23m, tecdoc.nmTaxaIva);
            Assert.Equal("Textar", Assert.Single(dal.DevolveArtigosTecdoc()).teMarca_Descricao);
            // The search text 09 86 contains a space, yet it still matches the stored 0986.
            Assert.Equal(55, Assert.Single(dal.DevolveArtigoTecdoc("09 86", 55)).inTecDoc);
            // ventilado is the only article inserted with dhAlteracao_Data set, and it is the
            // single one DevolveArtigosAlterados returns.
            Assert.Equal(ventilado, Assert.Single(dal.DevolveArtigosAlterados()).inNumero);

            // Autocomplete finds oleo from the start of its reference, and finds ventilado from
            // the barcode 789123 inserted in the static constructor.
            Assert.Equal(oleo, Assert.Single(dal.DevolveRegistos_AutoComplete("OLE-5W", false, 1)).inNumero);
            Assert.Equal(ventilado, Assert.Single(dal.DevolveRegistos_AutoComplete("789123", false, 1)).inNumero);
            // With reference DIS-2 and the final flag true, the V2 search returns exactly
            // ventilado followed by discos: the exact DIS-2 comes ahead of DIS-200.
            var v2 = dal.DevolveRegistosV2(0, "DIS-2", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                null, true, null, null, null, null, null, null, null, null, ficheiro, null, null, out _, true);
            Assert.Equal(new[] { ventilado, discos }, v2.Select(a => a.inNumero));
        }

        [Fact]
        public void AtualizaInativaAtivaEApaga()
        {
            // The test creates its own article so the updates and the delete leave the seeded
            // articles untouched.
            var id = Novo("TMP-1", "Temporário", "", 3, 1m, false);
            var artigo = Assert.Single(Lista(out _, id: id));
            artigo.teDesignacao = "Temporário POS";
            artigo.moPreco_Venda = 2m;
            artigo.loInactivo = true;
            // AtualizaRegisto_Pos saves the designation, the price and the inactive flag.
            // Afterwards DevolveArtigoGenerico returns null for the id, and only the inativo true
            // filter finds it, with price 2.
            Assert.True(dal.AtualizaRegisto_Pos(artigo, out var mensagem), mensagem);
            Assert.Null(dal.DevolveArtigoGenerico(id, ficheiro));
            Assert.Equal(2m, Assert.Single(Lista(out _, id: id, inativo: true)).moPreco_Venda);

            // Reactivating makes the article visible to inativo false. AtualizaRegisto then
            // changes the reference, and the designation saved earlier is still there.
            Assert.True(dal.AtivaArtigos(new List<int> { id }, out mensagem), mensagem);
            artigo = Assert.Single(Lista(out _, id: id, inativo: false));
            artigo.teReferencia = "TMP-2";
            Assert.True(dal.AtualizaRegisto(artigo, out mensagem), mensagem);
            Assert.Equal("Temporário POS", Assert.Single(Lista(out _, referencia: "TMP-2")).teDesignacao);

            // After ApagaArtigo even a plain id search finds nothing.
            Assert.True(dal.ApagaArtigo(id, out mensagem), mensagem);
            Assert.Empty(Lista(out _, id: id));
        }
    }
}
