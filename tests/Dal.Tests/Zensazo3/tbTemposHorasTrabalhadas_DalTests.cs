/*
 * Seeds three guide lines and checks that tbTemposHorasTrabalhadas_Dal filters them by a list of
 * guide numbers.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTemposHorasTrabalhadas_DalTests
    {
        [Fact]
        public void HorasTrabalhadas_FiltraPelaListaDeGuias()
        {
            var cs = Bd.Cs(nameof(tbTemposHorasTrabalhadas_DalTests));
            Bd.Sql(cs, "INSERT INTO tbVendas_Guias_Linhas (inCodigo, teGuia_Tipo, inGuia_Numero, inArtigo, teDescricao, nuQuantidade) " +
                "VALUES (1, 'GS', 1, 900, 'Mão de obra', 2.5), (2, 'GS', 2, 900, 'Mão de obra', 1), (3, 'GS', 3, 901, 'Diagnóstico', 0.5)");
            var dal = new tbTemposHorasTrabalhadas_Dal(cs);
            var f = Bd.Q("tbTemposHorasTrabalhadas_DevolveRegistos");

            // Guide numbers 1 and 3 return those two lines. A one-item list returns that line with
            // its decimal quantity and description.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(new List<int> { 1, 3 }, f).Select(x => x.inGuia_Numero));
            var guia = Assert.Single(dal.DevolveRegistos(new List<int> { 1 }, f));
            Assert.Equal(2.5m, guia.nuQuantidade);
            Assert.Equal("Mão de obra", guia.teDescricao);
            // An empty list applies no filter and returns all three lines.
            Assert.Equal(3, dal.DevolveRegistos(new List<int>(), f).Count);
        }
    }
}
