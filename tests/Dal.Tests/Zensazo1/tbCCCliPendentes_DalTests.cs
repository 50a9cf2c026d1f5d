/*
 * Tests the customer pending documents DAL. Three document types are seeded with a credit limit
 * flag and an account type, then four pending documents are added once. Adiciona takes each
 * inOrdem from GetMaxInCodigo, so the inserts run one after another. The reads cover the customer,
 * byTipo, type list, date and branch filters, ordering, paging with a total, the credit-limit
 * list, and the pending and overdue sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCCliPendentes_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCCliPendentes_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCCliPendentes_DevolveRegistos.sql");
        private static readonly tbCCCliPendentes_Dal dal = new tbCCCliPendentes_Dal(cs);

        static tbCCCliPendentes_DalTests()
        {
            // FT and LT have loCredito_Limite 1 and NC has 0. LT is the only type with account
            // type 4.
            new Connection(cs).SetExecuta("INSERT INTO tbCCCliDocumentos (teCodigo, loCredito_Limite, teTipo_Conta) VALUES ('FT', 1, '1'), ('LT', 1, '4'), ('NC', 0, '1')");
            // Customer 4 has FT 1 issued 40 days ago, FT 2 five days ago and LT 1 three days ago.
            // NC 1 belongs to customer 6, and FT 2 is the only document with byTipo 2.
            Adiciona("FT", 1, 4, 100m, 1, -40, false);
            Adiciona("FT", 2, 4, 60m, 2, -5, false);
            Adiciona("LT", 1, 4, 30m, 1, -3, true);
            Adiciona("NC", 1, 6, 15m, 1, -1, true);
        }

        /// <summary>
        /// Value and pending are the same amount. Issue and execution are dias from today, maturity
        /// is 30 days later, and inOrdem is whatever GetMaxInCodigo returns at that moment.
        /// </summary>
        private static void Adiciona(string tipo, int numero, int cliente, decimal pendente, int byTipo, int dias, bool v2)
        {
            var doc = new tbCCCliPendentes_Model { teDocTipo = tipo, inDocNumero = numero, inCliente = cliente, inEntidade = cliente, moValor = pendente, moPendente = pendente,
                byTipo = byTipo, byFilial = 1, dhDatEmissao = DateTime.Today.AddDays(dias), dhDatVencimento = DateTime.Today.AddDays(dias + 30),
                dhData_Execucao = DateTime.Today.AddDays(dias), inOrdem = dal.GetMaxInCodigo(), teDescricao = tipo + " " + numero };
            Assert.True(v2 ? dal.AdicionaRegistoV2(doc, out var mensagem) : dal.AdicionaRegisto(doc, out mensagem), mensagem);
        }

        [Fact]
        public void DevolveRegistos_FiltraOrdenaEPagina()
        {
            // Customer 4's documents come back newest first: LT 1, FT 2, FT 1.
            var docs = dal.DevolveRegistos(4, 0, new List<string>(), null, null, 0, null, null, ficheiro);
            Assert.Equal(new[] { "LT 1", "FT 2", "FT 1" }, docs.Select(d => d.teDescricao));
            Assert.Equal(60m, docs[1].moPendente);
            // byTipo 2 keeps only FT 2.
            Assert.Equal(new[] { 2 }, dal.DevolveRegistos(4, 2, new List<string>(), null, null, 0, null, null, ficheiro).Select(d => d.inDocNumero));
            // All customers, type FT, the last 60 days and branch 1 together return FT 1 and FT 2.
            Assert.Equal(2, dal.DevolveRegistos(0, 0, new List<string> { "FT" }, DateTime.Today.AddDays(-60), DateTime.Today, 1, null, null, ficheiro).Count);

            // Paging arguments 1 and 3 over all four documents give a full page of three with
            // Total 4.
            var pagina = dal.DevolveRegistos(0, 0, new List<string>(), null, null, 0, 1, 3, ficheiro);
            Assert.Equal(3, pagina.Count);
            Assert.Equal(4, pagina[0].Total);
        }

        [Fact]
        public void DevolveRegistosIdClienteDocs_SoDocumentosComLimiteDeCredito()
        {
            // Customer 4's result holds FT 2 then FT 1. LT 1, the type with account type 4, is not
            // in it.
            Assert.Equal(new[] { 2, 1 }, dal.DevolveRegistosIdClienteDocs(4, null, null, ficheiro).Select(d => d.inDocNumero));
        }

        [Fact]
        public void DevolveAcumulados_SomaOPendenteEOVencido()
        {
            // Unfiltered, customer 4 sums 100 + 60 + 30 = 190, and type FT with last argument 1
            // gives 100 + 60 = 160. With the true flag only 100 remains: FT 1 matured 10 days ago,
            // while FT 2 and LT 1 mature in 25 and 27 days.
            Assert.Equal(190m, Assert.Single(dal.DevolveAcumulados(new List<int> { 4 }, new List<string>(), false, 0)).Acumulado);
            Assert.Equal(160m, dal.DevolveAcumulados(new List<int> { 4 }, new List<string> { "FT" }, false, 1).Single().Acumulado);
            Assert.Equal(100m, dal.DevolveAcumulados(new List<int> { 4 }, new List<string>(), true, 0).Single().Acumulado);
        }
    }
}
