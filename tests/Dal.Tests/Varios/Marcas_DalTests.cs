/*
 * Checks the brand sales rankings of Marcas_Dal on the same data shape as the family tests, with
 * the filter value passed before the SQL file. The constructor resets and seeds the tables before
 * each test.
 */
using System;
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Marcas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Marcas_DalTests));
        private readonly Marcas_Dal dal = new Marcas_Dal(cs);

        public Marcas_DalTests()
        {
            // Using today's date keeps the seeded lines current whenever the test runs.
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            new Connection(cs).SetExecuta("DELETE FROM tbMarcas; DELETE FROM tbArtigos; DELETE FROM tbVendas_Linhas; " +
                "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (1, 'Travagem'), (2, 'Filtros'); " +
                "INSERT INTO tbArtigos (inNumero, inMarca) VALUES (100, 1), (200, 2); " +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, inEntidade, byVendedor, byOperador, dhData, moPreco_Total_Descontado) VALUES " +
                $"('FT', 1, 1, 100, 5, 3, 4, '{hoje}', 300), ('FT', 1, 2, 200, 5, 3, 9, '{hoje}', 50), ('FT', 2, 1, 200, 6, 8, 9, '{hoje}', 400)");
        }

        private static string Ficheiro(string nome) => StandIn.Ficheiro("Querys/AnaliseGrafica/Marcas_" + nome + ".sql");

        [Fact]
        public void TopMarcas_OrdenadoPeloTotal_EFiltrado()
        {
            // 0 returns every brand. Filtros sums 50 + 400 = 450, which puts it ahead of Travagem
            // at 300.
            var todas = dal.TopMarcas(0, Ficheiro("TopMarcas"));
            Assert.Equal(new[] { 2, 1 }, todas.Select(x => x.Codigo));
            Assert.Equal("Filtros", todas[0].Descricao);
            Assert.Equal(450m, todas[0].Total);

            // Entity 5 alone has 300 for brand 1 and 50 for brand 2, which reverses the order.
            Assert.Equal(new[] { 1, 2 }, dal.TopMarcas(5, Ficheiro("TopMarcas")).Select(x => x.Codigo));
            // Seller 3's brand 1 line is worth 300.
            Assert.Equal(300m, Assert.Single(dal.Vendedor_TopMarcas(3, Ficheiro("Vendedor_TopMarcas")).Where(x => x.Codigo == 1)).Total);
            // Operator 9 sold only brand 2, for 50 + 400.
            Assert.Equal(450m, Assert.Single(dal.Operador_TopMarcas(9, Ficheiro("Operador_TopMarcas"))).Total);
        }
    }
}
