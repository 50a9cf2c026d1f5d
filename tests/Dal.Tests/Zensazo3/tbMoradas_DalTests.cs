/*
 * Seeds three addresses for entities 5 and 6 under types C and F, then checks how tbMoradas_Dal
 * filters by entity and type.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMoradas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMoradas_DalTests));

        [Fact]
        public void Moradas_FiltraPorEntidadeETipo()
        {
            Bd.Sql(cs, "INSERT INTO tbMoradas (inEntidade, teEntidade_Tipo, teMorada, teCodigo_Postal, teLocalidade) " +
                "VALUES (5, 'C', 'Rua A, 1', '4000-001', 'Porto'), (5, 'F', 'Rua B, 2', '1000-001', 'Lisboa'), (6, 'C', 'Rua C, 3', '3000-001', 'Coimbra')");
            var dal = new tbMoradas_Dal(cs);
            var f = Bd.Q("tbMoradas_DevolveRegistos");

            // Entity 5 with a null type returns both of its addresses, and adding "F" narrows this
            // to the Lisboa one. Entity 0 with "C" drops the entity filter and returns the C rows
            // of entities 5 and 6.
            Assert.Equal(new[] { "Rua A, 1", "Rua B, 2" }, dal.DevolveRegistos(5, null, f).Select(x => x.teMorada));
            Assert.Equal("Lisboa", Assert.Single(dal.DevolveRegistos(5, "F", f)).teLocalidade);
            Assert.Equal(new[] { 5, 6 }, dal.DevolveRegistos(0, "C", f).Select(x => x.inEntidade));
        }
    }
}
