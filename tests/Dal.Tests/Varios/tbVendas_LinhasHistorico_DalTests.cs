/*
 * Checks that tbVendas_LinhasHistorico_Dal.AdicionaRegisto takes a list of sales lines and writes
 * each one to tbVendas_Linhas. Two lines of the same document are inserted. One has quantity, net
 * total and stock flag set, and the other has only a date. The table is then read back ordered by
 * line number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocHistorico;
using Model.GestocHistorico;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbVendas_LinhasHistorico_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbVendas_LinhasHistorico_DalTests));

        [Fact]
        public void AdicionaRegisto_GravaTodasAsLinhas()
        {
            var linhas = new List<tbVendas_LinhasHistorico_Model>
            {
                new tbVendas_LinhasHistorico_Model { inCodigo = 900, teDocumento_Tipo = "FT", inDocumento_Numero = 9, inNumero_Linha = 1, teReferencia = "R1", nuQuantidade = 2.5m, moPreco_Total_Liquido = 10m, loStock = true },
                new tbVendas_LinhasHistorico_Model { inCodigo = 901, teDocumento_Tipo = "FT", inDocumento_Numero = 9, inNumero_Linha = 2, teReferencia = "R2", dhData = new DateTime(2022, 8, 1) },
            };
            Assert.True(new tbVendas_LinhasHistorico_Dal(cs).AdicionaRegisto(linhas, out var mensagem), mensagem);

            // Ordering by line number lets rows 0 and 1 be matched to the two models.
            var tabela = new Connection(cs).GetRegistos("SELECT * FROM tbVendas_Linhas WHERE inDocumento_Numero = 9 ORDER BY inNumero_Linha").Tables[0];
            Assert.Equal(new object[] { "R1", "R2" }, tabela.Rows.Cast<System.Data.DataRow>().Select(x => x["teReferencia"]));
            // A fractional quantity checks that the decimal part is kept on insert.
            Assert.Equal(2.5m, tabela.Rows[0]["nuQuantidade"]);
            Assert.Equal(true, tabela.Rows[0]["loStock"]);
            Assert.Equal(new DateTime(2022, 8, 1), tabela.Rows[1]["dhData"]);
        }
    }
}
