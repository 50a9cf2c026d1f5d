/*
 * Checks the web catalog definition table, keyed by family and subfamily, whose reads bring in
 * descriptions from tbFamilias and tbSubFamilias. In the seed, the subfamily table's first column
 * is the family, so pair (1,1) is Filtros and (2,1) is Pastilhas. After two inserts, the test
 * reads by key, by family and by a list of key pairs. It then updates titles and flags, bumps the
 * counter and deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWebS_CatalogosDefinicoes_DalTests
    {
        [Fact]
        public void CatalogosDefinicoes_AdicionaDevolveAtualizaContaApaga()
        {
            var cs = StandIn.ConnectionString("Z5_WebS_CatalogosDefinicoes");
            new Connection(cs).SetExecuta("INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (1, 'Motor'), (2, 'Travagem'); " +
                "INSERT INTO tbSubFamilias (inFamilia, inCodigo, teDescricao) VALUES (1, 1, 'Filtros'), (2, 1, 'Pastilhas')", new List<Connection.ParametrosSql>());
            var dal = new tbWebS_CatalogosDefinicoes_Dal(cs);
            Assert.True(dal.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 1, inSubFamilia = 1, teCodigo = "MF", inPeso = 3, teTitulo1 = "Marca", loAtiva1 = true, loStd = true, teDescricaoStd = "Filtro", dhData = new DateTime(2024, 1, 1) }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 2, inSubFamilia = 1, teCodigo = "TP", loEbay = true }, out mensagem), mensagem);

            // DevolveRegisto returns one object for the pair, or null when no row has it, as the
            // end of the test shows.
            var definicao = dal.DevolveRegisto(1, 1);
            Assert.Equal("Motor", definicao.teDescricaoFamilia);
            Assert.Equal("Filtros", definicao.teDescricaoSubFamilia);
            Assert.Equal("Marca", definicao.teTitulo1);
            Assert.True(definicao.loAtiva1);
            // loAtiva2 was not set on insert, so it must read back false.
            Assert.False(definicao.loAtiva2);
            Assert.True(definicao.loStd);
            // With no family filter both rows return, TP before MF, which is not insert order.
            Assert.Equal(new[] { "TP", "MF" }, dal.DevolveRegistos(0, 0).Select(d => d.teCodigo));
            Assert.Equal("Pastilhas", Assert.Single(dal.DevolveRegistos(2, 0)).teDescricaoSubFamilia);
            // Each tuple is a family and subfamily pair; (3,3) matches no row and is skipped
            // rather than failing.
            Assert.Equal("TP", Assert.Single(dal.DevolveRegistos(new List<Tuple<int, int>> { Tuple.Create(2, 1), Tuple.Create(3, 3) })).teCodigo);
            // An empty pair list yields an empty result.
            Assert.Empty(dal.DevolveRegistos(new List<Tuple<int, int>>()));

            definicao.teTitulo2 = "Modelo";
            definicao.loAtiva2 = true;
            Assert.True(dal.AtualizaRegisto(definicao, out mensagem), mensagem);
            // Two counter calls on the same key must leave inContador at 2, checked after the
            // reread below.
            Assert.True(dal.AtualizaContador(1, 1, out mensagem), mensagem);
            Assert.True(dal.AtualizaContador(1, 1, out mensagem), mensagem);
            definicao = dal.DevolveRegisto(1, 1);
            Assert.Equal("Modelo", definicao.teTitulo2);
            Assert.True(definicao.loAtiva2);
            Assert.Equal(2, definicao.inContador);
            Assert.True(dal.ApagaRegisto(1, 1, out mensagem), mensagem);
            Assert.Null(dal.DevolveRegisto(1, 1));
        }
    }
}
