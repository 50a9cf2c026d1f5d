/*
 * Inserts two check-up groups. Listing with id 0 should return all of them ordered by Ordem, and
 * passing a group's Id should return just that group with its fields mapped.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_CheckUpGrupos_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_CheckUpGrupos_DalTests));

        [Fact]
        public void Grupos_ListaPorOrdemEPorId()
        {
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_CheckUpGrupos (Descricao, Ordem, Ativo) VALUES ('Exterior', 2, 1), ('Interior', 1, 0)", new List<Connection.ParametrosSql>());
            var dal = new tbWeb_CheckUpGrupos_Dal(bd);
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_CheckUpGrupos_DevolveRegistos.sql");

            var grupos = dal.DevolveRegistos(0, ficheiro);
            // Interior has Ordem 1, so it comes first despite being inserted second, and its Ativo
            // 0 reads as false.
            Assert.Equal(new[] { "Interior", "Exterior" }, grupos.Select(x => x.Descricao));
            Assert.False(grupos[0].Ativo);
            var exterior = Assert.Single(dal.DevolveRegistos(grupos[1].Id, ficheiro));
            Assert.Equal(("Exterior", 2, true), (exterior.Descricao, exterior.Ordem, exterior.Ativo));
        }
    }
}
