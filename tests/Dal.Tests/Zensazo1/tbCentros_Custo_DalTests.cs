/*
 * Checks that tbCentros_Custo_Dal.DevolveRegistos, which takes only the query file, returns every
 * cost centre ordered by code.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCentros_Custo_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCentros_Custo_DalTests));

        [Fact]
        public void DevolveRegistos_TodosPorCodigo()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCentros_Custo (inCodigo, teDescricao) VALUES (20, 'Oficina'), (10, 'Loja')");
            var centros = new tbCentros_Custo_Dal(cs).DevolveRegistos(StandIn.Ficheiro("Querys/tbCentros_Custo_DevolveRegistos.sql"));
            // The rows are inserted as 20 then 10, so ascending order shows that the query sorts
            // them.
            Assert.Equal(new[] { 10, 20 }, centros.Select(c => c.inCodigo));
            Assert.Equal("Loja", centros[0].teDescricao);
        }
    }
}
