/*
 * Adds two lines to expense header DSP 3 and one to receipt header REC 3, then checks the filters
 * by header, by line number and by code.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFinanceiros_Linhas_DalTests
    {
        private readonly tbFinanceiros_Linhas_Dal dal = new tbFinanceiros_Linhas_Dal(StandIn.ConnectionString(nameof(tbFinanceiros_Linhas_DalTests)));

        [Fact]
        public void FinanceirosLinhas_AdicionaEFiltra()
        {
            var ficheiro = StandIn.Ficheiro("Querys/tbFinanceiros_Linhas_DevolveRegistos.sql");
            Assert.True(dal.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inLinha = 1, teCabecalho_Tipo = "DSP", inCabecalho_Numero = 3, dhCabecalho_Data = new DateTime(2024, 7, 1), teDescricao = "Portagens", moPagar = 12.3m, nuIva_Taxa = 23 }, out var mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inLinha = 2, teCabecalho_Tipo = "DSP", inCabecalho_Numero = 3, teDescricao = "Gasóleo", moPagar = 60m }, out mensagem), mensagem);
            Assert.True(dal.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inLinha = 1, teCabecalho_Tipo = "REC", inCabecalho_Numero = 3, teDescricao = "Sucata", moReceber = 40m }, out mensagem), mensagem);

            // Type DSP with number 3 returns its two lines in line order, with the amount and
            // header date kept.
            var despesa = dal.DevolveRegistos(0, 0, "DSP", 3, ficheiro);
            Assert.Equal(new[] { "Portagens", "Gasóleo" }, despesa.Select(l => l.teDescricao));
            Assert.Equal(12.3m, despesa[0].moPagar);
            Assert.Equal(new DateTime(2024, 7, 1), despesa[0].dhCabecalho_Data);
            Assert.Equal("Gasóleo", Assert.Single(dal.DevolveRegistos(0, 2, "", 0, ficheiro)).teDescricao);
            // The code one past Gasóleo's is expected to be the Sucata line, which was added right
            // after it.
            Assert.Equal("Sucata", Assert.Single(dal.DevolveRegistos(despesa[1].inCodigo + 1, 0, "", 0, ficheiro)).teDescricao);
        }
    }
}
