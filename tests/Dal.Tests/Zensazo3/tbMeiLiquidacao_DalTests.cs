/*
 * Checks the tbMeiLiquidacao_Dal filters against three seeded payment methods whose loFinanceira
 * and loWeb_Ativo flags differ.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbMeiLiquidacao_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbMeiLiquidacao_DalTests));

        [Fact]
        public void MeiosLiquidacao_FiltraPorCodigoFinanceiraEWeb()
        {
            Bd.Sql(cs, "INSERT INTO tbMeiLiquidacao (byCodigo, teDescricao, loFinanceira, loWeb_Ativo) VALUES (1, 'Numerário', 1, 1), (2, 'Multibanco', 1, 0), (3, 'Vale', 0, 0)");
            var dal = new tbMeiLiquidacao_Dal(cs);
            var f = Bd.Q("tbMeiLiquidacao_DevolveRegistos");

            // True on the first flag keeps codes 1 and 2 (loFinanceira 1), and false on the second
            // keeps 2 and 3 (loWeb_Ativo 0). Null skips a flag and code 0 skips the code filter.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, true, null, f).Select(x => x.byCodigo));
            Assert.Equal(new[] { 2, 3 }, dal.DevolveRegistos(0, null, false, f).Select(x => x.byCodigo));
            var vale = Assert.Single(dal.DevolveRegistos(3, null, null, f));
            Assert.Equal("Vale", vale.teDescricao);
            Assert.False(vale.loFinanceira);
        }
    }
}
