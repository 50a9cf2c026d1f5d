/*
 * Seeds three drawers in two filials and checks that the list query filters by code, by
 * description and by filial.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbGavetas_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbGavetas_DalTests));

        [Fact]
        public void Gavetas_FiltraPorCodigoDescricaoEFilial()
        {
            Bd.Sql(cs, "INSERT INTO tbGavetas (inCodigo, teDescricao, inFilial) VALUES (1, 'Caixa 1', 1), (2, 'Caixa 2', 1), (3, 'Caixa Porto', 2)");
            var dal = new tbGavetas_Dal(cs);
            var f = Bd.Q("tbGavetas_DevolveRegistos");

            // Filial 1 holds drawers 1 and 2, which come back in code order.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, null, 1, f).Select(x => x.inCodigo));
            // The full description picks out the drawer in filial 2.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, "Caixa Porto", 0, f)).inFilial);
            Assert.Equal("Caixa 2", Assert.Single(dal.DevolveRegistos(2, "", 0, f)).teDescricao);
        }
    }
}
