/*
 * Seeds three customers and five pending rows once per class, then checks totals per customer,
 * their order, the document-type filter and restriction to a list of customers.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class PendentesClientes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(PendentesClientes_DalTests));
        private readonly PendentesClientes_Dal dal = new PendentesClientes_Dal(cs);

        static PendentesClientes_DalTests()
        {
            // Customer 30's only row has moPendente 0, and the test expects it left out of every
            // result.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbClientes (inCodigo, teNome) VALUES (10, 'Oficina Norte'), (20, 'Oficina Sul'), (30, 'Stand Centro');"
                + "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inEntidade, inCliente, moPendente) VALUES "
                + "('FT', 1, 10, 10, 100), ('FT', 2, 10, 10, 25.5), ('ND', 1, 20, 20, 300), ('FT', 3, 30, 30, 0), ('FT', 4, 20, 20, 10)");
        }

        [Fact]
        public void Pendentes_TotalPorClienteEFiltroDeDocumentos()
        {
            var ficheiro = StandIn.Ficheiro("Querys/PendentesClientes_DevolveRegistos.sql");
            var pendentes = dal.DevolveRegistos(ficheiro, new List<string>());
            // Customer 20 totals 300 + 10 = 310 and customer 10 totals 100 + 25.5 = 125.5; the
            // expected order is the larger total first.
            Assert.Equal(new[] { 20, 10 }, pendentes.Select(p => p.inCodigo));
            Assert.Equal(310m, pendentes[0].Total);
            Assert.Equal("Oficina Norte", pendentes[1].teNome);
            Assert.Equal(125.5m, pendentes[1].Total);

            var faturas = dal.DevolveRegistos(ficheiro, new List<string> { "FT" });
            // With only FT, customer 10 keeps 125.5 and customer 20 drops its ND row, leaving FT
            // 4's 10.
            Assert.Equal(new[] { 125.5m, 10m }, faturas.Select(p => p.Total));
        }

        [Fact]
        public void GruposCliente_SoOsClientesDoGrupo()
        {
            var ficheiro = StandIn.Ficheiro("Querys/PendentesClientes_GruposCliente_DevolveRegistos.sql");
            // Of customers 20 and 30, only 20 has a nonzero FT balance (10).
            var grupo = Assert.Single(dal.GruposCliente_DevolveRegistos(ficheiro, new List<string> { "FT" }, new List<int> { 20, 30 }));
            Assert.Equal("Oficina Sul", grupo.teNome);
            Assert.Equal(10m, grupo.Total);
            // A null customer list and no types give the two customers with a balance.
            Assert.Equal(2, dal.GruposCliente_DevolveRegistos(ficheiro, new List<string>(), null).Count);
        }
    }
}
