/*
 * Seeds keys for two publications. It checks reads by publication, with or without a key name,
 * then an update of one key's value and date.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_PublicacoesChaves_DalTests
    {
        [Fact]
        public void PublicacoesChaves_DevolvePorChaveEAtualiza()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_PublicacoesChaves");
            new Connection(cs).SetExecuta("INSERT INTO tbWebS_PublicacoesChaves (inPublicacao, teChave, teValor, dhData, teUtilizador) VALUES " +
                "(1, 'token', 'abc', '2024-01-01', 'ana'), (1, 'loja', 'zensazo', '2024-01-01', 'ana'), (2, 'token', 'xyz', '2024-01-01', 'ana')",
                new List<Connection.ParametrosSql>());
            var dal = new tbWebS_PublicacoesChaves_Dal(cs);

            // An empty key name returns every key of publication 1.
            Assert.Equal(2, dal.DevolveRegisto(1, "").Count);
            var chave = Assert.Single(dal.DevolveRegisto(1, "token"));
            Assert.Equal("abc", chave.teValor);

            chave.teValor = "novo";
            chave.dhData = new DateTime(2024, 9, 9);
            Assert.True(dal.AtualizaRegisto(chave, out var mensagem), mensagem);
            chave = Assert.Single(dal.DevolveRegisto(1, "token"));
            Assert.Equal("novo", chave.teValor);
            Assert.Equal(new DateTime(2024, 9, 9), chave.dhData);
            // The update must touch only publication 1's token, so publication 2 keeps its value.
            Assert.Equal("xyz", Assert.Single(dal.DevolveRegisto(2, "token")).teValor);
        }
    }
}
