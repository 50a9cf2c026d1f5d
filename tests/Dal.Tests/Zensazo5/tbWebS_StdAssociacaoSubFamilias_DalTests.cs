/*
 * Checks the table linking a standard subfamily to a store family and subfamily. The seed fills
 * the standard family and subfamily, the store family and two store subfamilies, so each read can
 * return all four descriptions. Two links from standard subfamily 7 are added, read back, and one
 * is deleted by its full three-part key.
 */
using System;
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_StdAssociacaoSubFamilias_DalTests
    {
        [Fact]
        public void StdAssociacao_AdicionaDevolveComDescricoesApaga()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_StdAssociacaoSubFamilias");
            new Connection(cs).SetExecuta("INSERT INTO tbWebS_FamiliasStd (inCodigo, teDescricao) VALUES (5, 'Motor STD'); " +
                "INSERT INTO tbWebS_SubFamiliasStd (inCodigo, inFamiliaStd, teDescricao) VALUES (7, 5, 'Filtros STD'); " +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (1, 'Motor'); " +
                "INSERT INTO tbSubFamilias (inFamilia, inCodigo, teDescricao) VALUES (1, 2, 'Filtros'), (1, 3, 'Correias')", new List<Connection.ParametrosSql>());
            var dal = new tbWebS_StdAssociacaoSubFamilias_Dal(cs);
            Assert.True(dal.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inSubFamiliaStd = 7, inFamilia = 1, inSubFamilia = 2, dhData = new DateTime(2024, 2, 2), teUtilizador = "ana" }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inSubFamiliaStd = 7, inFamilia = 1, inSubFamilia = 3 }, out mensagem), mensagem);

            // DevolveRegisto takes store family and subfamily, and returns null when no link
            // exists.
            var associacao = dal.DevolveRegisto(1, 2);
            Assert.Equal("Motor STD", associacao.teDescricaoFamiliaStd);
            Assert.Equal("Filtros STD", associacao.teDescricaoSubFamiliaStd);
            Assert.Equal("Motor", associacao.teDescricaoFamilia);
            Assert.Equal("Filtros", associacao.teDescricaoSubFamilia);
            Assert.Equal("ana", associacao.teUtilizador);
            // The first argument filters by standard subfamily; both links point to 7.
            Assert.Equal(2, dal.DevolveRegistos(7, 0, 0).Count);
            // Family 1 with subfamily 3 selects the second link, described as Correias.
            Assert.Equal("Correias", Assert.Single(dal.DevolveRegistos(0, 1, 3)).teDescricaoSubFamilia);

            Assert.True(dal.ApagaRegisto(7, 1, 2, out mensagem), mensagem);
            Assert.Null(dal.DevolveRegisto(1, 2));
        }
    }
}
