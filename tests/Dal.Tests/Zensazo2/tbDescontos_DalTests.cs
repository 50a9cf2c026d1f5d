/*
 * Seeds two discount types in reverse code order and checks that the full list comes back as code
 * 1 then code 2.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbDescontos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbDescontos_DalTests));

        [Fact]
        public void Descontos_Lista()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbDescontos (inCodigo, teDescricao) VALUES (2, 'Revendedor'), (1, 'Frota')");
            var descontos = new tbDescontos_Dal(cs).DevolveRegistos(StandIn.Ficheiro("Querys/tbDescontos_DevolveRegistos.sql"));
            // Frota, code 1, comes before Revendedor even though it was inserted second.
            Assert.Equal(new[] { "Frota", "Revendedor" }, descontos.Select(d => d.teDescricao));
            Assert.Equal(1, descontos[0].inCodigo);
        }
    }
}
