/*
 * Runs the campaign DAL through inserts, reads filtered by id, brand and three dates, a paged read
 * and an update. DateTime.MinValue is passed wherever a date filter should be ignored, null
 * disables paging, and ids 1 to 3 assume an empty table.
 */
using System;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Campanhas_DalTests
    {
        [Fact]
        public void Campanhas_AdicionaFiltraDatasPaginaAtualiza()
        {
            var dal = new tbWeb_Campanhas_Dal(StandIn.ConnectionString("Z5_Web_Campanhas"));
            var ficheiro = StandIn.Ficheiro("Querys/tbWeb_Campanhas_DevolveRegistos.sql");
            var nada = DateTime.MinValue;
            Assert.Equal(1, dal.AdicionaRegisto(new tbWeb_Campanhas_Model { teDesignacao = "Verão", inMarca = 1, loAtivo = true, dhData_Inicio = new DateTime(2024, 6, 1), dhData_Fim = new DateTime(2024, 8, 31), byOperador = 3 }, out var mensagem));
            Assert.Equal(2, dal.AdicionaRegisto(new tbWeb_Campanhas_Model { teDesignacao = "Inverno", inMarca = 1, dhData_Inicio = new DateTime(2024, 11, 1), dhData_Fim = new DateTime(2025, 2, 28) }, out mensagem));
            Assert.Equal(3, dal.AdicionaRegisto(new tbWeb_Campanhas_Model { teDesignacao = "Pneus", inMarca = 2, dhData_Inicio = new DateTime(2024, 7, 1), dhData_Fim = new DateTime(2024, 7, 31) }, out mensagem));

            var verao = Assert.Single(dal.DevolveRegistos(1, 0, nada, nada, nada, null, null, out var totalPaginas, ficheiro));
            Assert.True(verao.loAtivo);
            Assert.Equal(new DateTime(2024, 8, 31), verao.dhData_Fim);
            // The third date selects campaigns running on that day: 15 July 2024 falls within
            // Verão, June to August, and Pneus, July, but not Inverno.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, nada, nada, new DateTime(2024, 7, 15), null, null, out totalPaginas, ficheiro).Count);
            // The first date leaves only Inverno, id 2, the one campaign whose dates lie after 1
            // October 2024.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, 0, new DateTime(2024, 10, 1), nada, nada, null, null, out totalPaginas, ficheiro)).inRegisto);

            // Brand 1 has Verão and Inverno; page 2 of size 1 yields Inverno, the second added,
            // and the out count reports 2 pages.
            var pagina = dal.DevolveRegistos(0, 1, nada, nada, nada, 2, 1, out totalPaginas, ficheiro);
            Assert.Equal("Inverno", Assert.Single(pagina).teDesignacao);
            Assert.Equal(2, totalPaginas);

            // Turning loAtivo off checks that the update writes false, not only the new name.
            verao.loAtivo = false;
            verao.teDesignacao = "Verão 2024";
            Assert.True(dal.AtualizaRegisto(verao, out mensagem), mensagem);
            verao = Assert.Single(dal.DevolveRegistos(1, 0, nada, nada, nada, null, null, out totalPaginas, ficheiro));
            Assert.Equal("Verão 2024", verao.teDesignacao);
            Assert.False(verao.loAtivo);
        }
    }
}
