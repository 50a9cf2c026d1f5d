/*
 * Checks that the service-group data access lists every group sorted by Ordem and returns only the
 * matching row when given an Id, against a database seeded by raw SQL.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_ServicoGrupo_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_ServicoGrupo_DalTests));

        [Fact]
        public void ServicoGrupos_ListaPorOrdemEPorId()
        {
            // The rows go in with Ordem 2 before Ordem 1, so the expected listing order can only
            // come from sorting, not from insertion order.
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_ServicoGrupo (Designacao, Ordem, Ativo) VALUES ('Travões', 2, 1), ('Revisão', 1, 1)", new List<Connection.ParametrosSql>());
            var dal = new tbWeb_ServicoGrupo_Dal(bd);
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_ServicoGrupo_DevolveRegistos.sql");

            var grupos = dal.DevolveRegistos(0, ficheiro);
            Assert.Equal(new[] { "Revisão", "Travões" }, grupos.Select(x => x.Designacao));
            // grupos[1] is Travões (Ordem 2), and fetching by its Id must yield exactly that one
            // row.
            Assert.Equal(("Travões", 2, true), (dal.DevolveRegistos(grupos[1].Id, ficheiro).Single().Designacao, grupos[1].Ordem, grupos[1].Ativo));
        }
    }
}
