/*
 * Tests the articles data access class: reading one article with its VAT rate, the Excel and ad
 * listings, the filtered and paged listing with a count of matching vehicles, and changes to
 * price, location, active state and the whole record. The constructor wipes and reseeds the tables
 * before every test, because the alteration test changes articles that the others read.
 */
using System.Linq;
using Dal.Sucata;
using Xunit;

namespace Dal.Tests.Varios
{
    public class ArtigosDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(ArtigosDalTests));
        private readonly ArtigosDal dal = new ArtigosDal(cs);

        public ArtigosDalTests()
        {
            // Article 1 is active with stock, price and a catalogue row. Article 2 has no VAT code
            // and zero stock and price. Article 3 is inactive.
            new Connection(cs).SetExecuta("DELETE FROM tbArtigos; DELETE FROM tbIva; DELETE FROM tbFamilias; DELETE FROM tbSubFamilias; DELETE FROM tbWebS_CatalogosArtigos; DELETE FROM tbViaturas; " +
                "INSERT INTO tbIva (byCodigo, nuTaxa) VALUES (1, 23); INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (1, 'Motor'); INSERT INTO tbSubFamilias (inFamilia, inCodigo, teDescricao) VALUES (1, 1, 'Alternadores'); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teReferencia_Segunda, teDesignacao, nuStock_Real, moPreco_Venda, inFamilia, inSubFamilia, byIva, loInactivo, inLocalizacao, teLocalizacao, meObservacoes) VALUES " +
                "(1, 'SUC-1', 'ALT 123', 'Alternador', 1, 80, 1, 1, 1, 0, 2, 'P2', 'usado bom'), (2, 'SUC-2', 'MOT 9', 'Motor', 0, 0, 1, 1, NULL, 0, 1, 'P1', ''), (3, 'SUC-3', 'ALT 77', 'Alternador velho', 2, 15, 1, 1, 1, 1, 1, 'P1', ''); " +
                "INSERT INTO tbWebS_CatalogosArtigos (inCodigo, inArtigo, teCampo1, teCampo2, teCampo5) VALUES (1, 1, 'Renault', 'Clio', 'Diesel'); INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, loInactivo) VALUES ('11-AA-11', 'Renault', 'Clio', 0); " +
                "DELETE FROM tbWebS_CatalogosDefinicoes; INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, teDescricaoEspanhol, teDescricaoMilAnuncios, inPeso, loMilAnuncios) VALUES (1, 1, 'Alternador', 'Alternador usado', 7, 1)");
        }

        [Fact]
        public void DevolveRegistoEListagens()
        {
            var artigo = dal.DevolveRegisto(1);
            Assert.Equal("ALT 123", artigo.teReferencia_Segunda);
            // The rate comes from tbIva through byIva. Article 2 has a NULL byIva and gets 0.
            Assert.Equal(23m, artigo.nuTaxa);
            Assert.Equal(0m, dal.DevolveRegisto(2).nuTaxa);

            var excel = dal.DevolveListagemArtigosExcel();
            // The Excel listing holds all three articles, the inactive one included, with the
            // subfamily and catalogue fields joined in.
            Assert.Equal(3, excel.Count);
            Assert.Equal("Alternadores", excel[0].SubFamilia);
            Assert.Equal("Renault", excel.Single(x => x.Numero == 1).Campo1);

            // A single ad row is expected, article 1, with its description and weight taken from
            // the catalogue definition for family 1, subfamily 1.
            var anuncio = Assert.Single(dal.DevolveListagemArtigosMilAnuncios());
            Assert.Equal("ALT 123", anuncio.ReferenciaSegunda);
            Assert.Equal("Alternador usado", anuncio.Descricao);
            Assert.Equal(7, anuncio.Peso);
        }

        [Fact]
        public void DevolveListagemArtigos_FiltrosPaginacaoEViaturas()
        {
            // "ALT" matches articles 1 and 3, so total is 2, while page 1 of size 1 holds article
            // 1.
            var lista = dal.DevolveListagemArtigos(0, "", "ALT", null, null, "", "", 1, 1, -1, -1, -1, -1, 0, null, null, null, "", out var total, out var viaturas);
            Assert.Equal(2, total);
            Assert.Equal(1, Assert.Single(lista).inNumero);

            // Passing false here leaves articles 1 and 2, the ones with loInactivo 0.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveListagemArtigos(0, "", "", null, null, "", "", null, null, -1, -1, -1, -1, 0, null, null, false, "", out total, out viaturas).Select(x => x.inNumero));
            // Lower-case text matches the make in article 1's catalogue row, and viaturas is 1,
            // matching the single seeded vehicle with that make and model.
            Assert.Equal(1, Assert.Single(dal.DevolveListagemArtigos(0, "", "", null, null, "renault", "", null, null, -1, -1, -1, -1, 0, null, null, null, "", out total, out viaturas)).inNumero);
            Assert.Equal(1, viaturas);
            // Here 50 and 2 replace the -1 and 0 defaults, and "diesel" matches article 1's
            // teCampo5, so article 1 is still the only result.
            Assert.Equal(1, Assert.Single(dal.DevolveListagemArtigos(0, "", "", null, null, "", "", null, null, -1, -1, 50, -1, 2, null, null, null, "diesel", out total, out viaturas)).inNumero);
        }

        [Fact]
        public void Alteracoes_PrecoLocalizacaoEInativacao()
        {
            Assert.True(dal.AlteraPreco(2, 12.5m, out var mensagem), mensagem);
            Assert.True(dal.ExistePreco(2));
            Assert.True(dal.AlteraLocalizaco(2, "P9", 9, out mensagem), mensagem);
            // Reads the new location back through the listing, filtered to article 2.
            Assert.Equal("P9", dal.DevolveListagemArtigos(2, "", "", null, null, "", "", null, null, -1, -1, -1, -1, 0, null, null, null, "", out var total, out var viaturas).Single().teLocalizacao);

            Assert.True(dal.ExisteReferencia("ALT 123"));
            // InativaArtigo works by the main reference SUC-1. Afterwards, ExisteReferencia on its
            // second reference and ExisteStock for article 1 are both false.
            Assert.True(dal.InativaArtigo("SUC-1", out mensagem), mensagem);
            Assert.False(dal.ExisteReferencia("ALT 123"));
            Assert.False(dal.ExisteStock(1));

            var modelo = new Model.Gestoc.tbArtigos_Model { inNumero = 3, teDesignacao = "Alternador revisto", teReferencia = "SUC-3", inFamilia = 1, inSubFamilia = 1, byIva = 1, moPreco_Venda = 30m, nuStock_Real = 1, teLocalizacao = "P3" };
            // AtualizaRegisto rewrites article 3 from the model, and the designation and price are
            // read back to confirm it.
            Assert.True(dal.AtualizaRegisto(modelo, out mensagem), mensagem);
            var artigo = dal.DevolveRegisto(3);
            Assert.Equal("Alternador revisto", artigo.teDesignacao);
            Assert.Equal(30m, artigo.moPreco_Venda);
        }
    }
}
