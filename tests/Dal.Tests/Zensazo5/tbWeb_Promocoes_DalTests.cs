/*
 * Runs the promotion DAL through inserts, reads filtered by id and a date range, paged reads that
 * report totals, an update and a delete. DevolveRegistos takes id, a from date, a to date, page,
 * page size, an out page count and the query file; DateTime.MinValue disables a date and null
 * disables paging. Ids 1 to 3 assume an empty table.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Promocoes_DalTests
    {
        [Fact]
        public void Promocoes_AdicionaFiltraPaginaAtualizaApaga()
        {
            var dal = new tbWeb_Promocoes_Dal(StandIn.ConnectionString("Z5_Web_Promocoes"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Promocoes_DevolveRegistos.sql");
            var nada = DateTime.MinValue;
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Promocoes_Model { tePromocao_Assunto = "Óleo", tePromocao = "-20% em óleos", dhDataInicio = new DateTime(2024, 1, 1), dhDataFim = new DateTime(2024, 1, 31), byOperador = 2 }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Promocoes_Model { tePromocao_Assunto = "Pneus", dhDataInicio = new DateTime(2024, 3, 1), dhDataFim = new DateTime(2024, 3, 31) }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Promocoes_Model { tePromocao_Assunto = "Travões", dhDataInicio = new DateTime(2024, 5, 1), dhDataFim = new DateTime(2024, 5, 31) }, out mensagem));

            var oleo = Assert.Single(dal.DevolveRegistos(1, nada, nada, null, null, out var totalPaginas, ficheiro));
            Assert.Equal("-20% em óleos", oleo.tePromocao);
            Assert.Equal(new DateTime(2024, 1, 31), oleo.dhDataFim);
            // A from date of 1 February excludes the January promotion, leaving the March and May
            // ones.
            Assert.Equal(2, dal.DevolveRegistos(0, new DateTime(2024, 2, 1), nada, null, null, out totalPaginas, ficheiro).Count);

            // Of those two, page 1 of size 1 returns promotion 3, the later one, so newest come
            // first; TotalRegistos on the row is 2 and 2 pages are reported out.
            var pagina = dal.DevolveRegistos(0, new DateTime(2024, 2, 1), nada, 1, 1, out totalPaginas, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(2, pagina[0].TotalRegistos);
            Assert.Equal(2, totalPaginas);
            // With page size 10 and one match, TotalRegistos counts that single row.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(1, nada, nada, 1, 10, out totalPaginas, ficheiro)).TotalRegistos);

            oleo.tePromocao = "-30% em óleos";
            Assert.True(dal.AtualizaRegisto(oleo, out mensagem), mensagem);
            // A to date of 1 February still includes the promotion ending 31 January.
            Assert.Equal("-30% em óleos", Assert.Single(dal.DevolveRegistos(1, nada, new DateTime(2024, 2, 1), null, null, out totalPaginas, ficheiro)).tePromocao);
            Assert.True(dal.ApagaRegisto(1, out mensagem), mensagem);
            Assert.Empty(dal.DevolveRegistos(1, nada, nada, null, null, out totalPaginas, ficheiro));
        }
    }
}
