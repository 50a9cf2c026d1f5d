/*
 * Runs the tbCodigo_Nomenclatura_Dal lifecycle in one ordered test. Two codes are added with
 * NovoRegisto, found by article, by code prefix and by description, paged, and then one is deleted
 * by article. Later steps depend on the rows that earlier ones wrote.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCodigo_Nomenclatura_DalTests
    {
        private readonly tbCodigo_Nomenclatura_Dal dal = new tbCodigo_Nomenclatura_Dal(StandIn.ConnectionString("Zensazo1_" + nameof(tbCodigo_Nomenclatura_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbCodigo_Nomenclatura_DevolveRegistos.sql");

        [Fact]
        public void Nomenclatura_NovoFiltraPaginaEApaga()
        {
            Assert.True(dal.NovoRegisto(new tbCodigo_Nomenclatura_Model { inArtigo = 1, teCodigo = "87083091", teDescricao = "Travões", loAlterado = true }, out var mensagem), mensagem);
            Assert.True(dal.NovoRegisto(new tbCodigo_Nomenclatura_Model { inArtigo = 2, teCodigo = "40111000", teDescricao = "Pneus" }, out mensagem), mensagem);

            // Article 1 was stored with loAlterado true, so reading it back checks that the flag
            // is kept.
            var travoes = Assert.Single(dal.DevolveRegistos(1, "", "", null, null, ficheiro));
            Assert.Equal("87083091", travoes.teCodigo);
            Assert.True(travoes.loAlterado);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, "4011", "", null, null, ficheiro)).inArtigo);
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, "", "Trav", null, null, ficheiro)).inArtigo);

            // Page 2 with one row per page returns 87083091 as the second row in the query's
            // order, and Total is 2.
            var pagina = dal.DevolveRegistos(0, "", "", 2, 1, ficheiro);
            Assert.Equal("87083091", Assert.Single(pagina).teCodigo);
            Assert.Equal(2, pagina[0].Total);

            // ApagaRegisto takes the article number, and afterwards article 1 lists nothing.
            Assert.True(dal.ApagaRegisto(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, "", "", null, null, ficheiro));
        }
    }
}
