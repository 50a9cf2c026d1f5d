/*
 * Tests tbArtigos_Caracteristicas_Dal. NovoRegisto returns the new record's number,
 * DevolveRegistos filters by number, article or description, and ApagaRegisto removes a record by
 * number. Two characteristics are created for the same article, and the test expects the second
 * number to be the first plus one.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArtigos_Caracteristicas_DalTests
    {
        private readonly tbArtigos_Caracteristicas_Dal dal = new tbArtigos_Caracteristicas_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbArtigos_Caracteristicas_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbArtigos_Caracteristicas_DevolveRegistos.sql");

        [Fact]
        public void Caracteristicas_NovaFiltraEApaga()
        {
            var primeira = dal.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9, teDescricao = "Sem glúten" }, out var mensagem);
            Assert.Equal("OK", mensagem);
            var segunda = dal.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9, teDescricao = "Vegetariano" }, out mensagem);
            // Back-to-back inserts get consecutive numbers.
            Assert.Equal(primeira + 1, segunda);

            // An article filter of 9 with empty text returns both descriptions in insert order.
            Assert.Equal(new[] { "Sem glúten", "Vegetariano" }, dal.DevolveRegistos(0, 9, "", ficheiro).Select(c => c.teDescricao));
            Assert.Equal(segunda, Assert.Single(dal.DevolveRegistos(0, 9, "Vegetariano", ficheiro)).inNumero);
            // Filtering by number alone returns that record with its article.
            Assert.Equal(9, Assert.Single(dal.DevolveRegistos(primeira, 0, "", ficheiro)).inArtigo);

            Assert.True(dal.ApagaRegisto(primeira, out mensagem), mensagem);
            // After the delete, a lookup by that number returns nothing.
            Assert.Empty(dal.DevolveRegistos(primeira, 0, "", ficheiro));
        }
    }
}
