/*
 * Checks that StocksDal.DevolveRegistos merges stock movements from sales and purchases in a date
 * window. It also pulls sales from the historical database, which come back with Apgado set. Seed
 * rows cover three cases the query must handle: a sale outside the period, a text-only line with
 * inArtigo -1, and empty strings in the document-type lists. The sign of each movement and the
 * article's real stock are read from the document-type and article tables and attached to each
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.WsStocks;
using Xunit;

namespace Dal.Tests.Varios
{
    public class StocksDalTests
    {
        // A consulta nomeia as bases de dados Gestoc e Gestoc_Historico (Gestoc.dbo.*, Gestoc_Historico.dbo.*).
        private static readonly string cs = StandIn.ConnectionString("Gestoc");

        [Fact]
        public void DevolveRegistos_MovimentosDeVendasECompras_NoPeriodo()
        {
            // The historical sale FT 7 is dated 4 May, inside the queried period, so it must
            // appear next to the current rows.
            new Connection(StandIn.ConnectionString("Gestoc_Historico")).SetExecuta(
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teRequisicao, dhData_Execucao) VALUES ('FT', 7, 'ANTIGA', '2024-05-04'); " +
                "INSERT INTO tbVendas_Linhas (inCodigo, inNumero_Linha, teDocumento_Tipo, inDocumento_Numero, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES (1, 1, 'FT', 7, 1, 'P1', 'Pastilha', 3)");
            new Connection(cs).SetExecuta("INSERT INTO tbCCCliDocumentos (teCodigo, inResumo_Sinal) VALUES ('FT', -1); INSERT INTO tbCCForDocumentos (teCodigo, inResumo_Sinal) VALUES ('VFA', 1); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, nuStock_Real) VALUES (1, 'P1', 7); " +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, teRequisicao, dhData_Execucao) VALUES ('FT', 1, 'REQ', '2024-05-02 10:00:00'), ('FT', 2, '', '2024-07-01'); " +
                "INSERT INTO tbVendas_Linhas (inNumero_Linha, teDocumento_Tipo, inDocumento_Numero, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES (1, 'FT', 1, 1, 'P1', 'Pastilha', 2), (2, 'FT', 1, -1, '', 'Texto', 0), (3, 'FT', 2, 1, 'P1', 'Pastilha', 9); " +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Execucao) VALUES ('VFA', 5, '2024-05-03'); " +
                "INSERT INTO tbCompras_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES (1, 'VFA', 5, 1, 'P1', 'Pastilha', 10)");

            // The period runs from 1 to 31 May. FT 2, dated 1 July, falls outside it. Both type
            // lists carry an extra empty string.
            var movimentos = new StocksDal(cs).DevolveRegistos(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), new List<string> { "FT", "" }, new List<string> { "VFA", "" });
            var venda = movimentos.First(x => x.DocVenda);
            Assert.Equal("REQ", venda.teRequisicao);
            // The -1 comes from the tbCCCliDocumentos row for 'FT', and the stock of 7 comes from
            // tbArtigos article 1.
            Assert.Equal(-1, venda.inResumo_Sinal);
            Assert.Equal(2m, venda.nuQuantidade);
            Assert.Equal(7m, venda.nuStock_Real);
            var compra = movimentos.First(x => !x.DocVenda);
            Assert.Equal(5, compra.inDocumento_Numero);
            Assert.Equal(10m, compra.nuQuantidade);
            // Text lines (inArtigo -1) and out-of-period documents must both be left out.
            Assert.DoesNotContain(movimentos, x => x.inArtigo == -1 || x.inDocumento_Numero == 2);
            // The tuples are sorted, so only the set matters: current sale 1 and purchase 5 are
            // not Apgado, and historical sale 7 is.
            Assert.Equal(new[] { (1, false), (5, false), (7, true) }, movimentos.Select(x => (x.inDocumento_Numero, x.Apgado)).OrderBy(x => x));
            // Dropping the empty strings from the type lists must not change how many rows come
            // back.
            Assert.Equal(movimentos.Count, new StocksDal(cs).DevolveRegistos(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), new List<string> { "FT" }, new List<string> { "VFA" }).Count);
        }
    }
}
