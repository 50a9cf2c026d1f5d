/*
 * Checks that the seller listing returns only active sellers, sorted by name, and can filter by
 * part of the name.
 */
using System.Linq;
using Dal.GestocOnline.Data.Utilizadores.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class Vendedores_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Vendedores_DalTests));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/Vendedores_DevolveRegistos.sql");

        [Fact]
        public void Vendedores_SoOsAtivosEFiltraPorNome()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbFuncionarios (byCodigo, teNome, loVendedor, loInactivo) VALUES "
                + "(1, 'Rui Costa', 1, 0), (2, 'Ana Lima', 1, 0), (3, 'Paulo Sá', 0, 0), (4, 'Rita Neves', 1, 1)");
            var dal = new Vendedores_Dal(cs);

            // Paulo is not a seller and Rita is inactive, leaving Ana and Rui in name order;
            // byNumero carries the byCodigo value.
            var vendedores = dal.DevolveRegistos("", ficheiro);
            Assert.Equal(new[] { "Ana Lima", "Rui Costa" }, vendedores.Select(v => v.teNome));
            Assert.Equal(2, vendedores[0].byNumero);
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos("Costa", ficheiro)).byNumero);
        }
    }
}
