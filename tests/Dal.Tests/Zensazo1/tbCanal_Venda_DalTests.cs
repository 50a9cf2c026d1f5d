/*
 * Checks that tbCanal_Venda_Dal.DevolveRegistos returns sales channels ordered by code, matches
 * descriptions by substring and filters by code, where empty text and code zero mean no filter.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCanal_Venda_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCanal_Venda_DalTests));

        [Fact]
        public void DevolveRegistos_FiltraPorCodigoEDescricao()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbCanal_Venda (inCodigo, teDescricao) VALUES (2, 'Loja online'), (1, 'Balcão'), (3, 'Loja física')");
            var dal = new tbCanal_Venda_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbCanal_Venda_DevolveRegistos.sql");

            // The rows are inserted as 2, 1, 3, so this assertion expects the query itself to sort
            // by code.
            Assert.Equal(new[] { 1, 2, 3 }, dal.DevolveRegistos("", 0, ficheiro).Select(c => c.inCodigo));
            // The text Loja is contained in both descriptions of codes 2 and 3.
            Assert.Equal(new[] { 2, 3 }, dal.DevolveRegistos("Loja", 0, ficheiro).Select(c => c.inCodigo));
            Assert.Equal("Balcão", Assert.Single(dal.DevolveRegistos("", 1, ficheiro)).teDescricao);
        }
    }
}
