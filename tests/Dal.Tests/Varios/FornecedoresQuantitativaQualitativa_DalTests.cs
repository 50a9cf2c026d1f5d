/*
 * Checks that DevolveAnaliseFornecedor groups purchase lines by reference and reports either
 * quantity or value. Results are filtered by supplier and sorted by the given column and
 * direction.
 */
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class FornecedoresQuantitativaQualitativa_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(FornecedoresQuantitativaQualitativa_DalTests));
        private readonly FornecedoresQuantitativaQualitativa_Dal dal = new FornecedoresQuantitativaQualitativa_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/FornecedoresQuantitativaQualitativa_DevolveAnalise.sql");

        [Fact]
        public void AnaliseFornecedor_QuantidadeOuValorPorReferencia()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCompras_Linhas (inCodigo, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Descontado) VALUES " +
                "(1, 3, 1, 'FILT-1', 'Filtro', 10, 25), (2, 3, 2, 'OLEO-5', 'Oleo', 2, 60), (3, 4, 2, 'OLEO-5', 'Oleo', 7, 210)");

            // true selects quantities. Supplier 3 has FILT-1 at 10 and OLEO-5 at 2, so descending
            // order puts FILT-1 first.
            var quantidades = dal.DevolveAnaliseFornecedor(3, true, "Valor", "DESC", ficheiro);
            Assert.Equal(new[] { "FILT-1", "OLEO-5" }, quantidades.Select(x => x.Referencia));
            Assert.Equal(new[] { 10m, 2m }, quantidades.Select(x => x.Valor));

            // false selects value, and OLEO-5 at 60 beats FILT-1 at 25.
            Assert.Equal(60m, dal.DevolveAnaliseFornecedor(3, false, "Valor", "DESC", ficheiro)[0].Valor);
            // Supplier 0 spans all suppliers, so OLEO-5 sums 60 + 210 = 270.
            Assert.Equal(270m, dal.DevolveAnaliseFornecedor(0, false, "Referencia", "ASC", ficheiro).Single(x => x.Referencia == "OLEO-5").Valor);
        }
    }
}
