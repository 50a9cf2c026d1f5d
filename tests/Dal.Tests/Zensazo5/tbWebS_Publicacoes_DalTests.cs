/*
 * Seeds two publications, plus two article rows for the first. It checks that reads carry
 * NrArtigos, the count of article rows per publication, and that AtualizaRegisto stores the
 * percentage and the date.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_Publicacoes_DalTests
    {
        [Fact]
        public void Publicacoes_DevolveComNumeroDeArtigosEAtualiza()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_Publicacoes");
            new Connection(cs).SetExecuta("INSERT INTO tbWebS_Publicacoes (inCodigo, inProtocolo, teDescricao, moPercentagem, dhData, teUtilizador) VALUES " +
                "(1, 1, 'Loja STD', 10.5, '2024-01-01', 'ana'), (2, 3, 'Ebay', 0, '2024-01-01', 'ana'); " +
                "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo, dhData, teUtilizador) VALUES (10, 1, 'X', '2024-01-01', ''), (11, 1, 'Y', '2024-01-01', '')",
                new List<Connection.ParametrosSql>());
            var dal = new tbWebS_Publicacoes_Dal(cs);

            // DevolveRegisto returns one publication, or null for a code never seeded, such as 3.
            var publicacao = dal.DevolveRegisto(1);
            Assert.Equal("Loja STD", publicacao.teDescricao);
            Assert.Equal(10.5m, publicacao.moPercentagem);
            Assert.Equal(2, publicacao.NrArtigos);
            // A code of 0 lists every publication.
            Assert.Equal(2, dal.DevolveRegistos(0).Count);
            Assert.Null(dal.DevolveRegisto(3));

            publicacao.moPercentagem = 12m;
            publicacao.dhData = new DateTime(2024, 6, 1);
            Assert.True(dal.AtualizaRegisto(publicacao, out var mensagem), mensagem);
            publicacao = dal.DevolveRegisto(1);
            Assert.Equal(12m, publicacao.moPercentagem);
            Assert.Equal(new DateTime(2024, 6, 1), publicacao.dhData);
            // Publication 2 has no article rows, so its count reads 0 rather than being absent.
            Assert.Equal(0, dal.DevolveRegisto(2).NrArtigos);
        }
    }
}
