/*
 * Tests the other-account history DAL on three documents for entity 12, issued on a fixed day and
 * the two days after it. DevolveRegistos takes type, number, a from–to date pair, page and size,
 * an out total, then branch and operator. Each insert takes inOrdem from GetMaxInCodigo.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCOutHistorico_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCOutHistorico_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCOutHistorico_DevolveRegistos.sql");
        private static readonly tbCCOutHistorico_Dal dal = new tbCCOutHistorico_Dal(cs);
        /// <summary>
        /// A fixed day keeps the date range in the paging test independent of when the tests run.
        /// </summary>
        private static readonly DateTime dia = new DateTime(2024, 5, 10);

        static tbCCOutHistorico_DalTests()
        {
            Adiciona("ODC", 1, 1, 3, 0);
            Adiciona("ODC", 2, 1, 4, 1);
            Adiciona("OCR", 1, 2, 3, 2);
        }

        private static void Adiciona(string tipo, int numero, int filial, int operador, int dias)
        {
            // moTotal is 7.25 times the number, so ODC 2 totals 14.5. Descriptions join type and
            // number with no space, such as ODC2.
            var doc = new tbCCOutHistorico_Model { teDocTipo = tipo, inDocNumero = numero, inOutro = 12, byFilial = filial, byOperador_Numero = operador,
                moTotal = 7.25m * numero, dhDatEmissao = dia.AddDays(dias), inOrdem = dal.GetMaxInCodigo(), teDescricao = tipo + numero };
            Assert.True(dal.AdicionaRegisto(doc, out var mensagem), mensagem);
        }

        [Fact]
        public void DevolveRegistos_FiltraPorTipoNumeroFilialEOperador()
        {
            // With DateTime.MinValue in both date slots, type ODC and number 0 return both ODC
            // documents, and the out total is 1.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos("ODC", 0, DateTime.MinValue, DateTime.MinValue, null, null, out var total, 0, 0, ficheiro).Select(d => d.inDocNumero).OrderBy(n => n));
            Assert.Equal(1, total);
            var odc2 = Assert.Single(dal.DevolveRegistos("ODC", 2, DateTime.MinValue, DateTime.MinValue, null, null, out total, 0, 0, ficheiro));
            Assert.Equal(14.5m, odc2.moTotal);
            Assert.Equal(12, odc2.inOutro);
            // Branch 2 selects OCR, the only document on it. Operator 3 selects ODC 1 and OCR 1.
            Assert.Equal("OCR", Assert.Single(dal.DevolveRegistos("", 0, DateTime.MinValue, DateTime.MinValue, null, null, out total, 2, 0, ficheiro)).teDocTipo);
            Assert.Equal(2, dal.DevolveRegistos("", 0, DateTime.MinValue, DateTime.MinValue, null, null, out total, 0, 3, ficheiro).Count);
        }

        [Fact]
        public void DevolveRegistos_PaginaPorDataEConta()
        {
            // From dia to the next day, ODC 1 and ODC 2 match. Page 2 of size 1 holds ODC 2, and
            // the out total is 2.
            var pagina = dal.DevolveRegistos("", 0, dia, dia.AddDays(1), 2, 1, out var total, 0, 0, ficheiro);
            Assert.Equal("ODC2", Assert.Single(pagina).teDescricao);
            Assert.Equal(2, total);
        }
    }
}
