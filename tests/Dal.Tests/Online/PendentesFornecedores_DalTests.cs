/*
 * Checks pending totals per supplier, where suppliers with a zero balance are left out and the
 * larger total comes first.
 */
using System.Linq;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class PendentesFornecedores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(PendentesFornecedores_DalTests));

        [Fact]
        public void Pendentes_TotalPorFornecedor()
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (1, 'Distribuidora Peças'), (2, 'Pneus SA'), (3, 'Óleos Lda');"
                + "INSERT INTO tbCCForPendentes (teDocTipo, inDocNumero, inEntidade, moPendente) VALUES "
                + "('VFA', 1, 1, 200), ('VFA', 2, 2, 500), ('VFA', 3, 1, 350.75), ('VFA', 4, 3, 0)");

            var pendentes = new PendentesFornecedores_Dal(cs).DevolveRegistos(StandIn.Ficheiro("Querys/PendentesFornecedores_DevolveRegistos.sql"));
            // Supplier 1 sums 200 + 350.75 = 550.75 and supplier 2 has 500; supplier 3's only row
            // is 0.
            Assert.Equal(new[] { 1, 2 }, pendentes.Select(p => p.inCodigo));
            Assert.Equal(550.75m, pendentes[0].Total);
            Assert.Equal("Pneus SA", pendentes[1].teNome);
        }
    }
}
