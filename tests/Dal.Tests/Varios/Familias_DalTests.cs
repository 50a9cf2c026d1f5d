/*
 * Checks the family sales rankings of Familias_Dal against three seeded sale lines. Before each
 * test the constructor resets and seeds the tables, and each query reads its SQL from a file under
 * Querys/AnaliseGrafica.
 */
using System;
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Familias_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Familias_DalTests));
        private readonly Familias_Dal dal = new Familias_Dal(cs);

        public Familias_DalTests()
        {
            // Using today's date keeps the seeded lines current on whatever day the test runs.
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("DELETE FROM tbFamilias; DELETE FROM tbArtigos; DELETE FROM tbVendas_Linhas; " +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (1, 'Travagem'), (2, 'Filtros'); " +
                "INSERT INTO tbArtigos (inNumero, inFamilia) VALUES (100, 1), (200, 2); " +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, inEntidade, byVendedor, byOperador, dhData, moPreco_Total_Descontado) VALUES " +
                $"('FT', 1, 1, 100, 5, 3, 4, '{hoje}', 300), ('FT', 1, 2, 200, 5, 3, 9, '{hoje}', 50), ('FT', 2, 1, 200, 6, 8, 9, '{hoje}', 400)");
        }

        private static string Ficheiro(string nome) => StandIn.Ficheiro("Querys/AnaliseGrafica/Familias_" + nome + ".sql");

        [Fact]
        public void TopFamilias_OrdenadoPeloTotal_EFiltrado()
        {
            // Filter 0 is expected to return every family. Filtros totals 50 + 400 = 450, so it
            // comes before Travagem at 300.
            var todas = dal.TopFamilias(Ficheiro("TopFamilias"), 0);
            Assert.Equal(new[] { 2, 1 }, todas.Select(x => x.Codigo));
            Assert.Equal("Filtros", todas[0].Descricao);
            Assert.Equal(450m, todas[0].Total);

            // With 5, only entity 5's lines count: 300 for family 1 and 50 for family 2. That
            // reverses the order.
            Assert.Equal(new[] { 1, 2 }, dal.TopFamilias(Ficheiro("TopFamilias"), 5).Select(x => x.Codigo));
            // Seller 3 sold family 1 for 300 and family 2 for 50; only family 1 is checked.
            Assert.Equal(300m, Assert.Single(dal.Vendedor_TopFamilias(Ficheiro("Vendedor_TopFamilias"), 3).Where(x => x.Codigo == 1)).Total);
            // Operator 9 sold only family 2 lines, 50 + 400, so a single row remains.
            Assert.Equal(450m, Assert.Single(dal.Operador_TopFamilias(Ficheiro("Operador_TopFamilias"), 9)).Total);
        }
    }
}
