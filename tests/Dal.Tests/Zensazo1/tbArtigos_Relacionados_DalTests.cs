/*
 * Seeds two articles related to each other in both directions. It then checks that DevolveRegistos
 * for article 1 returns only its link to article 2, carrying article 2's reference DIS-1. The
 * reverse link 2 to 1 must not appear, because Assert.Single fails on a second row.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArtigos_Relacionados_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbArtigos_Relacionados_DalTests));

        [Fact]
        public void DevolveRegistos_RelacionadosDoArtigo()
        {
            var bd = new Connection(cs);
            // These rows are inserted inside the test rather than in a static constructor, as this
            // class has a single test.
            bd.SetExecuta("INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (1, 'PAS-1', 'Pastilhas'), (2, 'DIS-1', 'Discos')");
            bd.SetExecuta("INSERT INTO tbArtigos_Relacionados (inArtigo, inArtigo_Relacionado) VALUES (1, 2), (2, 1)");

            var relacionado = Assert.Single(new tbArtigos_Relacionados_Dal(cs).DevolveRegistos(1, StandIn.Ficheiro("Querys/tbArtigos_Relacionados_DevolveRegistos.sql")));
            Assert.Equal(2, relacionado.inArtigo_Relacionado);
            Assert.Equal("DIS-1", relacionado.teReferencia);
        }
    }
}
