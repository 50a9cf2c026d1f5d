/*
 * Runs the appointment DAL through inserts, reads filtered by client, plate text and state, a
 * paged read that reports row and page totals, an update and a delete. DevolveRegistos takes id,
 * client, plate text, state, page, page size, an out page count and the query file; 0, an empty
 * string or null mean no filter or no paging. Ids 1 to 3 assume an empty table.
 */
using System;
using Dal.Zensazo;
using Model;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Agendamento_DalTests
    {
        [Fact]
        public void Agendamento_AdicionaFiltraPaginaAtualizaApaga()
        {
            var dal = new tbWeb_Agendamento_Dal(StandIn.ConnectionString("Z5_Web_Agendamento"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Agendamento_DevolveRegistos.sql");
            var data = new DateTime(2024, 5, 10, 9, 30, 0);
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Agendamento_Model { IdEstado = 1, IdCliente = 7, Matricula = "AA-11-BB", Titulo = "Revisão", Kms = 90000, Data = data, DataCriacao = data, UtilizadorCriacao = "web" }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Agendamento_Model { IdEstado = 2, IdCliente = 7, Matricula = "CC-22-DD", Titulo = "Pneus", Data = data.AddDays(1), DataCriacao = data }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Agendamento_Model { IdEstado = 1, IdCliente = 8, Matricula = "EE-33-FF", Titulo = "Travões", Data = data.AddDays(2), DataCriacao = data }, out mensagem));

            // The plate filter matches part of a plate, and with no paging the page count comes
            // back as 1.
            var lido = Assert.Single(dal.DevolveRegistos(0, 0, "11-BB", 0, null, null, out var totalPaginas, ficheiro));
            Assert.Equal(1, totalPaginas);
            Assert.Equal(90000, lido.Kms);
            // Data carries a time of day, so this checks hours and minutes survive the round trip.
            Assert.Equal(data, lido.Data);
            Assert.Equal(3, Assert.Single(dal.DevolveRegistos(0, 8, "", 0, null, null, out totalPaginas, ficheiro)).Id);

            // Client 7 has appointments 1 and 2; page 1 of size 1 returns 2, the later date, so
            // newest rows come first. Total on the row counts both matches and the out value gives
            // 2 pages.
            var pagina = dal.DevolveRegistos(0, 7, "", 0, 1, 1, out totalPaginas, ficheiro);
            Assert.Equal(2, Assert.Single(pagina).Id);
            Assert.Equal(2, pagina[0].Total);
            Assert.Equal(2, totalPaginas);
            // State 1 is set on appointments 1 and 3.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, "", 1, null, null, out totalPaginas, ficheiro).Count);

            lido.IdEstado = 3;
            lido.Titulo = "Revisão dos 90 mil";
            Assert.True(dal.AtualizaRegisto(lido, out mensagem), mensagem);
            Assert.Equal("Revisão dos 90 mil", Assert.Single(dal.DevolveRegistos(0, 0, "", 3, null, null, out totalPaginas, ficheiro)).Titulo);
            Assert.True(dal.ApagaRegisto(1, out mensagem), mensagem);
            // Once appointment 1 is deleted, a read by its id returns an empty list.
            Assert.Empty(dal.DevolveRegistos(1, 0, "", 0, null, null, out totalPaginas, ficheiro));
        }
    }
}
