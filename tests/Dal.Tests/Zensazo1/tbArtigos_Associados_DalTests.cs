/*
 * Seeds three articles and three associations. It checks that
 * tbArtigos_Associados_Dal.DevolveRegistos lists an article's associated articles with their
 * designation and quantity, and that 0 returns every association.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArtigos_Associados_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbArtigos_Associados_DalTests));

        [Fact]
        public void DevolveRegistos_AssociadosDoArtigoComReferencia()
        {
            var bd = new Connection(cs);
            bd.SetExecuta("INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (1, 'KIT-1', 'Kit distribuição'), (2, 'COR-1', 'Correia'), (3, 'ROL-1', 'Rolamento')");
            bd.SetExecuta("INSERT INTO tbArtigos_Associados (inArtigo, inArtigo_Associado, nuQuantidade) VALUES (1, 2, 1), (1, 3, 2), (2, 3, 1)");
            var ficheiro = StandIn.Ficheiro("Querys/tbArtigos_Associados_DevolveRegistos.sql");

            var associados = new tbArtigos_Associados_Dal(cs).DevolveRegistos(1, ficheiro);
            // Article 1 is linked to articles 2 and 3, returned in that order. The link from 2 to
            // 3 is excluded.
            Assert.Equal(new[] { 2, 3 }, associados.Select(a => a.inArtigo_Associado));
            Assert.Equal("Rolamento", associados[1].teDesignacao);
            Assert.Equal(2, associados[1].nuQuantidade);
            // A value of 0 means no article filter, so all three links come back.
            Assert.Equal(3, new tbArtigos_Associados_Dal(cs).DevolveRegistos(0, ficheiro).Count);
        }
    }
}
