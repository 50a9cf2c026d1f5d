/*
 * Checks PontosDal.DevolveTodos, which builds a paged points statement for one client. The
 * statement opens with an initial-balance row, followed by sales documents and current-account
 * entries. Every row carries the client's stored points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalOficinasV2;
using Xunit;

namespace Dal.Tests.Portal
{
    public class PontosDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(PontosDalTests));

        [Fact]
        public void Pontos_SaldoInicialDocumentosEMovimentosDoCliente_Paginados()
        {
            // Inserts two clients, a points period for each, three document types with sign and
            // settlement flags, sales for both clients and one receipt in the history. Client 6's
            // rows must not appear in client 5's statement.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbClientes (inCodigo, teNome, nuPontos, loInactivo) VALUES (5, 'Oficina Central', 30, 0), (6, 'Outra', 0, 0);" +
                "INSERT INTO tbPontos (inCodigo, inCliente, dhData_Inicio, dhData_Fim, inPontos_Inicial) VALUES (1, 5, '2024-01-01', '2024-12-31', 100), (2, 6, '2024-01-01', '2024-12-31', 7);" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, loLiquidacao, inResumo_Sinal) VALUES ('FT', 0, 1), ('NC', 0, -1), ('RE', 1, 1);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, inCliente, moTotal_Liquido, nuPontos_Usados) VALUES " +
                "('FT', 1, '2024-02-01', 5, 250, 0), ('NC', 1, '2024-03-01', 5, 50, 0), ('FT', 2, '2025-01-10', 5, 100, 0), ('FT', 3, '2024-02-01', 6, 999, 0);" +
                "INSERT INTO tbCCCliHistorico (inCliente, teDocTipo, teDescricao, dhData_Execucao, moTotal, nuPontos_Usados) VALUES (5, 'RE', 'Recibo 7', '2024-04-01', 40, 10)");
            var dal = new PontosDal(cs);
            var documentos = new List<string> { "FT", "NC", "RE" };

            // Page 1 of size 3 for client 5. The total of 5 counts the initial balance, FT 1, NC
            // 1, the receipt and FT 2. The expected points are 100 for the balance, 25 for the 250
            // invoice and -5 for the 50 credit note, which takes the negative sign of its type.
            var pontos = dal.DevolveTodos(1, 3, 5, documentos, out var total);
            Assert.Equal(5, total);
            Assert.Equal(new[] { "Saldo Inicial", "FT 1", "NC 1" }, pontos.Select(p => p.Documento));
            Assert.Equal(new[] { 100m, 25m, -5m }, pontos.Select(p => p.PontosDocumento));
            Assert.Equal(250m, pontos[1].Valor);
            // Pontos is the client's stored balance of 30 on every row, not a running total.
            Assert.All(pontos, p => Assert.Equal(30m, p.Pontos));
            Assert.Equal("Oficina Central", pontos[0].Nome);
            Assert.Equal(new DateTime(2024, 2, 1), pontos[1].Data);

            // Page 2 holds the receipt and FT 2, which is dated after the points period ends. The
            // receipt's value is expected as -40 with 10 points used, and both rows earn 0 points.
            var resto = dal.DevolveTodos(2, 3, 5, documentos, out _);
            Assert.Equal(new[] { "Recibo 7", "FT 2" }, resto.Select(p => p.Documento));
            Assert.Equal(-40m, resto[0].Valor);
            Assert.Equal(10m, resto[0].PontosUsados);
            Assert.Equal(new[] { 0m, 0m }, resto.Select(p => p.PontosDocumento));
        }
    }
}
