/*
 * Tests the supplier history DAL on three documents added once: VFA 1 and VFA 2 for supplier 7,
 * and VNC 1 for supplier 8, issued three, two and one days ago. DevolveRegistos takes an extra
 * free-text filter and returns the query it ran through an out parameter, which the first read
 * inspects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbCCForHistorico_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbCCForHistorico_DalTests));
        private static readonly string ficheiro = StandIn.Ficheiro("Querys/tbCCForHistorico_DevolveRegistos.sql");
        private static readonly tbCCForHistorico_Dal dal = new tbCCForHistorico_Dal(cs);

        static tbCCForHistorico_DalTests()
        {
            // moTotal is 10 times the number, so VFA 2 totals 20. Only VFA 1 has #doc55 in its
            // description.
            Adiciona("VFA", 1, 7, "Fatura 1 #doc55", -3);
            Adiciona("VFA", 2, 7, "Fatura 2", -2);
            Adiciona("VNC", 1, 8, "Crédito", -1);
        }

        private static void Adiciona(string tipo, int numero, int fornecedor, string descricao, int dias)
        {
            var doc = new tbCCForHistorico_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = fornecedor, teDescricao = descricao, moTotal = 10m * numero,
                dhDatEmissao = DateTime.Today.AddDays(dias), dhDatVencimento = DateTime.Today, byFilial = 1 };
            Assert.True(dal.AdicionaRegisto(doc, out var mensagem), mensagem);
        }

        [Fact]
        public void DevolveRegistos_FiltraPorFornecedorTipoEFicheiro()
        {
            // Supplier 7 returns VFA 2 then VFA 1, newest first. Without paging arguments, the
            // returned query does not contain @paginado.
            var docs = dal.DevolveRegistos(7, new List<string>(), null, null, 0, null, null, ficheiro, "", out var query);
            Assert.Equal(new[] { 2, 1 }, docs.Select(d => d.inDocNumero));
            Assert.Equal(20m, docs[0].moTotal);
            Assert.DoesNotContain("@paginado", query);

            // Type VNC with branch 1 finds the single credit, which belongs to supplier 8.
            Assert.Equal(8, Assert.Single(dal.DevolveRegistos(0, new List<string> { "VNC" }, null, null, 1, null, null, ficheiro, null, out query)).inFornecedor);
            // The text #doc55 matches only VFA 1's description.
            Assert.Equal(1, Assert.Single(dal.DevolveRegistos(0, new List<string>(), null, null, 0, null, null, ficheiro, "#doc55", out query)).inDocNumero);

            // From three days ago to today all three documents match. Page 1 of size 2 holds two
            // of them, with Total 3.
            var pagina = dal.DevolveRegistos(0, new List<string>(), DateTime.Today.AddDays(-3), DateTime.Today, 0, 1, 2, ficheiro, null, out query);
            Assert.Equal(2, pagina.Count);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
