/*
 * Checks the period summary that Recebimentos_Dal.DevolveRegistos builds from the customer pending
 * and history tables for March 2024. The first run covers all sellers, and the second covers
 * seller 3 after sales headers link documents to sellers.
 */
using System;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class Recebimentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Recebimentos_DalTests));

        [Fact]
        public void Recebimentos_ResumoDoPeriodo()
        {
            // FT 1 falls due in March and FT 2 in February, while FT 3 falls due in April; history
            // has payments made in March for due dates in March, January and May, plus one made in
            // April.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inEntidade, dhDatVencimento, moValor, moPendente) VALUES "
                + "('FT', 1, 10, '2024-03-10', 100, 40), ('FT', 2, 10, '2024-02-10', 80, 80), ('FT', 3, 20, '2024-04-10', 60, 60);"
                + "INSERT INTO tbCCCliHistorico (teDocTipo, inDocNumero, inEntidade, dhDatVencimento, dhData_Liquidacao, moCredito) VALUES "
                + "('FT', 1, 10, '2024-03-10', '2024-03-12', 60), ('FT', 9, 10, '2024-01-31', '2024-03-02', 45), ('FT', 7, 20, '2024-05-31', '2024-03-20', 15), ('FT', 8, 20, '2024-03-05', '2024-04-02', 99)");

            // The end bound is the last second of March, so the whole of the 31st falls inside the
            // period.
            var resumo = new Recebimentos_Dal(cs).DevolveRegistos(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31, 23, 59, 59), 0, StandIn.Ficheiro("Querys/Recebimentos_DevolveRegistos.sql"));
            // 100 is FT 1, the only document due in March; 120 = 60 + 45 + 15 paid in March, with
            // FT 8's April payment excluded; 45 was due earlier and 15 is due later; pending 120 =
            // 40 + 80 leaves out FT 3, due in April.
            Assert.Equal(100m, resumo.ValorPrevisto);
            Assert.Equal(120m, resumo.ValorTotalRecebido);
            Assert.Equal(45m, resumo.ValorRecebidoAtraso);
            Assert.Equal(15m, resumo.ValorRecebidoAntecipado);
            Assert.Equal(60m, resumo.ValorRecebidoMes);
            Assert.Equal(120m, resumo.TotalPendente);
            Assert.Equal(40m, resumo.TotalPendenteMes);

            // Seller 3 owns FT 2 and FT 9 by header, so nothing is due in March, 45 is received
            // and 80 is pending.
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byVendedor) VALUES ('FT', 2, 3), ('FT', 9, 3), ('FT', 7, 4)");
            var doVendedor = new Recebimentos_Dal(cs).DevolveRegistos(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31, 23, 59, 59), 3, StandIn.Ficheiro("Querys/Recebimentos_DevolveRegistos.sql"));
            Assert.Equal(new[] { 0m, 45m, 80m }, new[] { doVendedor.ValorPrevisto, doVendedor.ValorTotalRecebido, doVendedor.TotalPendente });
        }
    }
}
