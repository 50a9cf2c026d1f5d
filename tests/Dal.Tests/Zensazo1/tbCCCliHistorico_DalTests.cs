/*
 * Tests the customer history DAL on four documents written once through AdicionaRegisto or
 * AdicionaRegistoV2. Three belong to customer 4 and one to customer 5. The reads filter by
 * customer, type list, date range and branch, page with a total, fetch one document by number and
 * type, and sum the amounts per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCCliHistorico_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCCliHistorico_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCCliHistorico_DevolveRegistos.sql");
        private static readonly tbCCCliHistorico_Dal dal = new tbCCCliHistorico_Dal(cs);
        // os acumulados só contam o ano corrente: as datas ficam todas neste ano
        private static readonly DateTime hoje = DateTime.Today.DayOfYear < 5 ? DateTime.Today.AddDays(5) : DateTime.Today;

        static tbCCCliHistorico_DalTests()
        {
            // FT 1 and FT 2 fall two days and one day before hoje, while NC 1 and FT 3 fall on
            // hoje. Only FT 2 is on branch 2, and only NC 1 goes through the V2 insert.
            Adiciona("FT", 1, 4, 100m, hoje.AddDays(-2), 1, false);
            Adiciona("FT", 2, 4, 50m, hoje.AddDays(-1), 2, false);
            Adiciona("NC", 1, 4, 10m, hoje, 1, true);
            Adiciona("FT", 3, 5, 70m, hoje, 1, false);
        }

        /// <summary>
        /// Builds a document whose description is the type, a space and the number, due 30 days
        /// after issue with 3 points used. It stores the document with the chosen insert method and
        /// fails the fixture with the returned message.
        /// </summary>
        private static void Adiciona(string tipo, int numero, int cliente, decimal total, DateTime emissao, int filial, bool v2)
        {
            var doc = new tbCCCliHistorico_Model { teDocTipo = tipo, inDocNumero = numero, inCliente = cliente, inEntidade = cliente, moTotal = total,
                dhDatEmissao = emissao, dhDatVencimento = emissao.AddDays(30), byFilial = filial, teDescricao = tipo + " " + numero, nuPontosUsados = 3 };
            Assert.True(v2 ? dal.AdicionaRegistoV2(doc, out var mensagem) : dal.AdicionaRegisto(doc, out mensagem), mensagem);
        }

        [Fact]
        public void DevolveRegistos_FiltraPorClienteTipoDataEFilial()
        {
            // Customer 4 with an empty type list returns its three documents newest first: NC 1,
            // FT 2, FT 1.
            var docs = dal.DevolveRegistos(4, new List<string>(), null, null, 0, null, null, ficheiro);
            Assert.Equal(new[] { "NC 1", "FT 2", "FT 1" }, docs.Select(d => d.teDescricao));
            Assert.Equal(3, docs[2].nuPontosUsados);
            Assert.Equal(new[] { 2, 1 }, dal.DevolveRegistos(4, new List<string> { "FT" }, null, null, 0, null, null, ficheiro).Select(d => d.inDocNumero));
            // A start date of hoje minus one keeps FT 2 and NC 1 and drops FT 1.
            Assert.Equal(2, dal.DevolveRegistos(4, new List<string>(), hoje.AddDays(-1), null, 0, null, null, ficheiro).Count);
            // Customer 0 with branch 2 returns only FT 2, so 0 lifts the customer filter.
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(0, new List<string>(), null, null, 2, null, null, ficheiro)).inDocNumero);
            // Entity 5 with an end date of tomorrow returns only FT 3.
            Assert.Equal(3, Assert.Single(dal.DevolveRegistosEntidade(5, new List<string>(), null, hoje.AddDays(1), 0, null, null, ficheiro)).inDocNumero);
        }

        [Fact]
        public void DevolveRegistos_PaginaEDevolveOTotal()
        {
            // Paging arguments 2 and 2 over customer 4's three rows leave only the last, FT 1,
            // with Total 3.
            var pagina = dal.DevolveRegistos(4, new List<string>(), null, null, 0, 2, 2, ficheiro);
            Assert.Equal("FT 1", Assert.Single(pagina).teDescricao);
            Assert.Equal(3, pagina[0].Total);
        }

        [Fact]
        public void DevolveRegistoUnico_PeloTipoENumero()
        {
            var doc = Assert.Single(dal.DevolveRegistoUnico(2, "FT", ficheiro));
            Assert.Equal(50m, doc.moTotal);
            // FT 2 was issued at hoje minus 1 with 30 days to maturity, so its stored maturity is
            // hoje plus 29.
            Assert.Equal(hoje.AddDays(29), doc.dhDatVencimento);
        }

        [Fact]
        public void DevolveAcumulados_SomaPorTipoDosClientes()
        {
            // For customer 4, FT sums 100 + 50 = 150 with a latest date of hoje minus 1, and NC
            // sums 10. FT 3 belongs to customer 5 and is left out.
            var acumulados = dal.DevolveAcumulados(new List<int> { 4 }, new List<string> { "FT", "NC" }, false, 0);
            var ft = acumulados.Single(a => a.teDocTipo == "FT");
            Assert.Equal(150m, ft.Acumulado);
            Assert.Equal(hoje.AddDays(-1), ft.UltimaData);
            Assert.Equal(10m, acumulados.Single(a => a.teDocTipo == "NC").Acumulado);
            // With the true flag and an empty type list, customer 4 gets no rows.
            Assert.Empty(dal.DevolveAcumulados(new List<int> { 4 }, new List<string>(), true, 0));
        }
    }
}
