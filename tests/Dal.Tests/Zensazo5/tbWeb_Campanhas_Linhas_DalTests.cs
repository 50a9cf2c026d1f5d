/*
 * Runs the campaign-line DAL through inserts, reads by line id and by campaign with paging, and a
 * delete. DevolveRegistos takes line id, campaign, page, page size, an out page count and the
 * query file; ids 1 to 3 assume an empty table.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Campanhas_Linhas_DalTests
    {
        [Fact]
        public void CampanhasLinhas_AdicionaFiltraPaginaApaga()
        {
            var dal = new tbWeb_Campanhas_Linhas_Dal(StandIn.ConnectionString("Z5_Web_Campanhas_Linhas"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Campanhas_Linhas_DevolveRegistos.sql");
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 1, inArtigo = 10, moValor = 49.9m, moDesconto = 10m, nuQuantidade = 2.5m }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 1, inArtigo = 11 }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 2, inArtigo = 12 }, out mensagem));

            var linha = Assert.Single(dal.DevolveRegistos(1, 0, null, null, out var totalPaginas, ficheiro));
            // Both decimals are expected back with their fractional parts intact.
            Assert.Equal(49.9m, linha.moValor);
            Assert.Equal(2.5m, linha.nuQuantidade);
            // Campaign 1 holds articles 10 and 11; page 1 of size 1 returns article 10, with Total
            // 2 on the row and 2 pages out.
            var pagina = dal.DevolveRegistos(0, 1, 1, 1, out totalPaginas, ficheiro);
            Assert.Equal(10, Assert.Single(pagina).inArtigo);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, totalPaginas);

            Assert.True(dal.ApagaRegisto(1, out mensagem));
            // The success text of this delete is checked word for word, so changing it breaks this
            // test.
            Assert.Equal("Registo apagado com sucesso!", mensagem);
            Assert.Equal(11, Assert.Single(dal.DevolveRegistos(0, 1, null, null, out totalPaginas, ficheiro)).inArtigo);
        }
    }
}
