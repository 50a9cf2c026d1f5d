/*
 * Checks that tbCatalogos_Dal.DevolveRegistos combines a code filter with several text filters.
 * Zero, empty strings and null are each expected to leave a filter out.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCatalogos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCatalogos_DalTests));

        [Fact]
        public void DevolveRegistos_FiltraPelasReferencias()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCatalogos (inCodigo, teReferencia1, teReferencia2, teReferencia3, teDescricao) VALUES " +
                "(1, 'VW', 'Golf', '1.9 TDI', 'Golf diesel'), (2, 'VW', 'Golf', '1.4', 'Golf gasolina'), (3, 'VW', 'Polo', '1.2', 'Polo')");
            var dal = new tbCatalogos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCatalogos_DevolveRegistos.sql");

            // VW plus Golf matches codes 1 and 2, with the remaining text filters empty.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(0, "VW", "Golf", "", "", "", ficheiro).Select(c => c.inCodigo));
            // Adding the third reference 1.4 narrows the two Golf rows to one, and the trailing
            // nulls must not filter anything.
            Assert.Equal("Golf gasolina", Assert.Single(dal.DevolveRegistos(0, "VW", "Golf", "1.4", null, null, ficheiro)).teDescricao);
            // Code 3 alone, with every text filter null, picks the Polo row.
            Assert.Equal("Polo", Assert.Single(dal.DevolveRegistos(3, null, null, null, null, null, ficheiro)).teReferencia2);
        }
    }
}
