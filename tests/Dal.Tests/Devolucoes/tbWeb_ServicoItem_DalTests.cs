/*
 * Checks the catalogue item listing filtered by a list of references, by group and by Id,
 * including the joined group name and the Ativo flag.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.RececaoAtiva;
using Xunit;

namespace Dal.Tests.Devolucoes
{
    public class tbWeb_ServicoItem_DalTests
    {
        private static readonly string bd = StandIn.ConnectionString(nameof(tbWeb_ServicoItem_DalTests));

        [Fact]
        public void ServicoItens_PorReferenciasGrupoEId()
        {
            // Revisão becomes group 1 and Travões group 2; S-PAST sits in group 2 and is inactive.
            new Connection(bd).SetExecuta("INSERT INTO tbWeb_ServicoGrupo (Designacao) VALUES ('Revisão'), ('Travões');" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao, ReferenciaGestoc, Ativo) VALUES (1, 'S-OLEO', 'Mudança de óleo', 'MO01', 1), (1, 'S-FILTRO', 'Filtro de ar', 'MO02', 1), (2, 'S-PAST', 'Pastilhas', 'MO03', 0)",
                new List<Connection.ParametrosSql>());
            var dal = new tbWeb_ServicoItem_Dal(bd);
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_ServicoItem_DevolveRegistos.sql");

            // The null entry adds no row and the inactive S-PAST is still returned, so this filter
            // does not drop inactive items.
            Assert.Equal(new[] { "S-OLEO", "S-PAST" }, dal.DevolveRegistos(0, new List<string> { "S-OLEO", "S-PAST", null }, 0, ficheiro).Select(x => x.Referencia));
            // An empty reference list with group 1 returns both items of that group.
            Assert.Equal(new[] { "S-OLEO", "S-FILTRO" }, dal.DevolveRegistos(0, new List<string>(), 1, ficheiro).Select(x => x.Referencia));
            // Id 3 is S-PAST, the third item inserted; its Grupo comes from the join to Travões.
            var pastilhas = Assert.Single(dal.DevolveRegistos(3, new List<string>(), 0, ficheiro));
            Assert.Equal(("Travões", "Pastilhas", "MO03", false), (pastilhas.Grupo, pastilhas.Designacao, pastilhas.ReferenciaGestoc, pastilhas.Ativo));
        }
    }
}
