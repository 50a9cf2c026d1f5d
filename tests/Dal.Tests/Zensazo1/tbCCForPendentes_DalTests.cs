/*
 * Tests the supplier pending documents DAL on three documents for supplier 7, added once, with
 * each inOrdem taken from GetMaxInCodigo. The test checks ordering, the byTipo, type, date and
 * branch filters, and paging with a total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCForPendentes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCForPendentes_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCForPendentes_DevolveRegistos.sql");
        private static readonly tbCCForPendentes_Dal dal = new tbCCForPendentes_Dal(cs);

        static tbCCForPendentes_DalTests()
        {
            // VFA 1 is byTipo 1 on branch 2, VFA 2 is byTipo 2 on branch 1, and VNC 1 is byTipo 1
            // on branch 1. The pending amount is 5 times the number.
            Adiciona("VFA", 1, 1, 2, -10);
            Adiciona("VFA", 2, 2, 1, -5);
            Adiciona("VNC", 1, 1, 1, -1);
        }

        private static void Adiciona(string tipo, int numero, int byTipo, int filial, int dias)
        {
            var doc = new tbCCForPendentes_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = 7, byTipo = byTipo, byFilial = filial, moPendente = 5m * numero,
                dhDatEmissao = DateTime.Today.AddDays(dias), dhData_Execucao = DateTime.Today.AddDays(dias), inOrdem = dal.GetMaxInCodigo() };
            Assert.True(dal.AdicionaRegisto(doc, out var mensagem), mensagem);
        }

        [Fact]
        public void DevolveRegistos_FiltraOrdenaEPagina()
        {
            // Documents come back newest issue first: VNC 1 from yesterday, then VFA 2, then VFA
            // 1.
            Assert.Equal(new[] { "VNC", "VFA", "VFA" }, dal.DevolveRegistos(0, new List<string>(), null, null, 0, null, null, ficheiro).Select(d => d.teDocTipo));
            // byTipo 1 keeps VFA 1 and VNC 1.
            Assert.Equal(new[] { 1, 1 }, dal.DevolveRegistos(1, new List<string>(), null, null, 0, null, null, ficheiro).Select(d => d.inDocNumero));
            // Type VFA from six days ago on branch 1 leaves only VFA 2, with pending 10.
            Assert.Equal(10m, Assert.Single(dal.DevolveRegistos(0, new List<string> { "VFA" }, DateTime.Today.AddDays(-6), null, 1, null, null, ficheiro)).moPendente);

            // Paging arguments 2 and 2 over three rows leave only the last, VFA 1, whose inOrdem
            // reads as 1, with Total 3.
            var pagina = dal.DevolveRegistos(0, new List<string>(), null, null, 0, 2, 2, ficheiro);
            Assert.Equal(1, Assert.Single(pagina).inOrdem);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
