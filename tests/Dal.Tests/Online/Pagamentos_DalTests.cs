/*
 * Checks the period summary that Pagamentos_Dal.DevolveRegistos builds from the supplier pending
 * and history tables for March 2024, first over all sellers and then for seller 3 only.
 */
using System;
using Dal.GestocOnline.Data.Pendentes.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class Pagamentos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Pagamentos_DalTests));

        [Fact]
        public void Pagamentos_ResumoDoPeriodo()
        {
            // Doc 1 falls due in March (500, 200 still pending) and doc 2 fell due in January;
            // history holds an on-time March payment, a February due date paid in March, and a
            // payment made in February.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbCCForPendentes (teDocTipo, inDocNumero, inEntidade, dhDatVencimento, moValor, moPendente) VALUES "
                + "('VFA', 1, 1, '2024-03-15', 500, 200), ('VFA', 2, 2, '2024-01-15', 70, 70);"
                + "INSERT INTO tbCCForHistorico (teDocTipo, inDocNumero, inEntidade, dhDatVencimento, dhData_Liquidacao, moDebito) VALUES "
                + "('VFA', 1, 1, '2024-03-15', '2024-03-16', 300), ('VFA', 5, 2, '2024-02-15', '2024-03-02', 25), ('VFA', 6, 2, '2024-02-15', '2024-02-20', 999)");

            var resumo = new Pagamentos_Dal(cs).DevolveRegistos(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 0, StandIn.Ficheiro("Querys/Pagamentos_DevolveRegistos.sql"));
            // 500 is doc 1's value; 325 = 300 + 25 paid in March, leaving out the 999 paid in
            // February; 25 is the late part; 270 = 200 + 70 still pending; 200 is what remains due
            // in March.
            Assert.Equal(500m, resumo.ValorPrevisto);
            Assert.Equal(325m, resumo.ValorTotalRecebido);
            Assert.Equal(25m, resumo.ValorRecebidoAtraso);
            Assert.Equal(0m, resumo.ValorRecebidoAntecipado);
            Assert.Equal(300m, resumo.ValorRecebidoMes);
            Assert.Equal(270m, resumo.TotalPendente);
            Assert.Equal(200m, resumo.TotalPendenteMes);

            // Purchase lines tie doc 1 to seller 3 and doc 5 to seller 4; doc 2 has none, so
            // seller 3 keeps doc 1 alone: 500 expected, 300 received, 200 pending.
            new Connection(cs).SetExecuta("INSERT INTO tbCompras_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, byVendedor) VALUES (1, 'VFA', 1, 3), (2, 'VFA', 5, 4)");
            var doVendedor = new Pagamentos_Dal(cs).DevolveRegistos(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 3, StandIn.Ficheiro("Querys/Pagamentos_DevolveRegistos.sql"));
            Assert.Equal(new[] { 500m, 300m, 200m }, new[] { doVendedor.ValorPrevisto, doVendedor.ValorTotalRecebido, doVendedor.TotalPendente });
        }
    }
}
