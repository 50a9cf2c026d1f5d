/*
 * Checks quantity-discount tiers read per discount, where the query file comes before the discount
 * code in the argument list. Discount 1 has tiers at 10 and 50 units giving 5 and 12.5, and
 * discount 0 returns all three rows.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDescontos_Quantidade_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbDescontos_Quantidade_DalTests));

        [Fact]
        public void DescontosQuantidade_ListaPorDesconto()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbDescontos_Quantidade (inCodigo, inDesconto, nuQuantidade, nuDesconto) VALUES (1, 1, 10, 5), (2, 1, 50, 12.5), (3, 2, 10, 3)");
            var dal = new tbDescontos_Quantidade_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbDescontos_Quantidade_DevolveRegistos.sql");

            var escaloes = dal.DevolveRegistos(ficheiro, 1);
            Assert.Equal(new[] { 5m, 12.5m }, escaloes.Select(e => e.nuDesconto));
            // The second tier of discount 1 is the 50-unit one.
            Assert.Equal(50m, escaloes[1].nuQuantidade);
            Assert.Equal(3, dal.DevolveRegistos(ficheiro, 0).Count);
        }
    }
}
