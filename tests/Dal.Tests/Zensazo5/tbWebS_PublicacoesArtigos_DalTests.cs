/*
 * Checks which articles the publishing logic selects for a standard store and which it drops. The
 * seed gives three active articles in one family and subfamily. Articles 10 and 12 have stock,
 * catalog rows and images, and 11 has none of these. It also adds a standard link and definition
 * for that pair and publication 1. Articles 12 and 11 are then recorded as published there.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_PublicacoesArtigos_DalTests
    {
        [Fact]
        public void PublicacoesArtigos_AdicionaEscolheArtigosApaga()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_PublicacoesArtigos");
            var ligacao = new Connection(cs);
            ligacao.SetExecuta("INSERT INTO tbArtigos (inNumero, inFamilia, inSubFamilia, nuStock_Real, moPreco_Venda, loInactivo) VALUES (10, 1, 2, 5, 20, 0), (11, 1, 2, 0, 20, 0), (12, 1, 2, 3, 15, 0); " +
                "INSERT INTO tbWebS_StdAssociacaoSubFamilias (inSubFamiliaStd, inFamilia, inSubFamilia) VALUES (7, 1, 2); " +
                "INSERT INTO tbWebS_CatalogosArtigos (inCodigo, inArtigo) VALUES (1, 10), (2, 12); " +
                "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem) VALUES (10, 1), (12, 1); " +
                "INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, loStd) VALUES (1, 2, 1); " +
                "INSERT INTO tbWebS_Publicacoes (inCodigo, inProtocolo, teDescricao) VALUES (1, 1, 'Loja STD')", new List<Connection.ParametrosSql>());
            var dal = new tbWebS_PublicacoesArtigos_Dal(cs);
            Assert.True(dal.AdiconarRegisto(new tbWebS_PublicacoesArtigos_Model { inArtigo = 12, inPublicacao = 1, teCodigo = "STD-12", teUtilizador = "ana" }, out var mensagem), mensagem);
            Assert.True(dal.AdiconarRegisto(new tbWebS_PublicacoesArtigos_Model { inArtigo = 11, inPublicacao = 1 }, out mensagem), mensagem);

            // With article and publication, DevolveRegisto returns one record; with the article
            // alone, it returns a list.
            var publicado = dal.DevolveRegisto(12, 1);
            Assert.Equal("STD-12", publicado.teCodigo);
            Assert.Equal("ana", publicado.teUtilizador);
            Assert.Single(dal.DevolveRegisto(12));
            Assert.Equal(2, dal.DevolveRegistos(new List<int> { 11, 12 }).Count);

            // Article 10 has stock, a catalog row and an image but is not yet published, and it is
            // the only article expected here.
            Assert.Equal(new List<int> { 10 }, dal.DevolveArtigoPublicarStd());
            // Both published articles, 11 and 12 alike, are expected for removal.
            Assert.Equal(new List<int> { 11, 12 }, dal.DevolveArtigosRemoverStd());
            Assert.Empty(dal.DevolveArtigosRemoverEbay());
            // Article 11, published on 1 with zero stock, is expected as an article and
            // publication pair.
            Assert.Equal(new List<Tuple<int, int>> { Tuple.Create(11, 1) }, dal.DevolveArtigoRemoverStock());

            Assert.True(dal.ApagaRegisto(new tbWebS_PublicacoesArtigos_Model { inArtigo = 11, inPublicacao = 1 }, out mensagem), mensagem);
            Assert.Null(dal.DevolveRegisto(11, 1));
            // Two codes are listed and tbWebS_Std then counts two rows; GetValor returns that
            // count as a string.
            Assert.True(dal.InsereListagemStd(new List<string> { "STD-10", "STD-12" }, out mensagem), mensagem);
            Assert.Equal("2", ligacao.GetValor("SELECT COUNT(*) FROM tbWebS_Std"));
        }
    }
}
