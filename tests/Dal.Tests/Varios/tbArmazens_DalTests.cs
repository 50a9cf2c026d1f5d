/*
 * Seeds two warehouses and checks that a code of 0 returns all of them while a nonzero code
 * returns only that warehouse, including its branch.
 */
using System.Linq;
using Dal.ZensazoSistema;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbArmazens_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbArmazens_DalTests));

        [Fact]
        public void DevolveRegistos_TodosOuUm()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbArmazens (byCodigo, teDescricao, byFilial) VALUES (1, 'Central', 1), (2, 'Loja Braga', 2)");
            var dal = new tbArmazens_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/ZensazoSistema/tbArmazens_DevolveRegistos.sql");

            // A code of 0 acts as no code filter.
            Assert.Equal(2, dal.DevolveRegistos(0, ficheiro).Count);
            var armazem = Assert.Single(dal.DevolveRegistos(2, ficheiro));
            Assert.Equal("Loja Braga", armazem.teDescricao);
            Assert.Equal(2, armazem.byFilial);
        }
    }
}
