/*
 * Seeds internal equivalences in which article 10 has components 11 and 12 and is itself a
 * component of article 20.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbEquivalencias_Internas_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbEquivalencias_Internas_DalTests));

        [Fact]
        public void EquivalenciasInternas_PorArtigoEComoComponente()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbEquivalencias_Internas (inArtigo, inComponente) VALUES (10, 11), (10, 12), (20, 10)");
            var dal = new tbEquivalencias_Internas_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbEquivalencias_Internas_DevolveRegistos.sql");

            // The first lookup lists only the components of article 10.
            Assert.Equal(new[] { 11, 12 }, dal.DevolveRegistos(10, ficheiro).Select(e => e.inComponente));
            // V2 also returns rows where 10 is the component, so article 20 joins the two rows of
            // article 10.
            Assert.Equal(new[] { 10, 10, 20 }, dal.DevolveRegistosV2(10, ficheiro).Select(e => e.inArtigo));
            // Article 0 returns all three rows.
            Assert.Equal(3, dal.DevolveRegistos(0, ficheiro).Count);
        }
    }
}
