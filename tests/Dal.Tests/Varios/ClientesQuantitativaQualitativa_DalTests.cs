/*
 * Tests the per-reference analysis of purchases, summed as quantity or as value from sales lines
 * through a query file. It covers one client, client 0 for everyone, or a list of clients, with
 * the sort column and direction passed as text.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.AnaliseGrafica;
using Xunit;

namespace Dal.Tests.Varios
{
    public class ClientesQuantitativaQualitativa_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(ClientesQuantitativaQualitativa_DalTests));
        private readonly ClientesQuantitativaQualitativa_Dal dal = new ClientesQuantitativaQualitativa_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/AnaliseGrafica/ClientesQuantitativaQualitativa_DevolveAnalise.sql");

        public ClientesQuantitativaQualitativa_DalTests()
        {
            // Client 10 buys PAST-01 twice (4 + 2 units, 80 + 40) and DISC-02 once (1 unit, 150).
            // Client 20 buys DISC-02 (5 units, 700).
            new Connection(cs).SetExecuta("DELETE FROM tbVendas_Linhas; INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Total_Descontado) VALUES " +
                "('FT', 1, 1, 10, 1, 'PAST-01', 'Pastilhas', 4, 80), ('FT', 1, 2, 10, 1, 'PAST-01', 'Pastilhas', 2, 40), ('FT', 1, 3, 10, 2, 'DISC-02', 'Discos', 1, 150), ('FT', 2, 1, 20, 2, 'DISC-02', 'Discos', 5, 700)");
        }

        [Fact]
        public void AnaliseCliente_QuantidadeOuValorPorReferencia()
        {
            // true sums quantity, so PAST-01's 6 units come before DISC-02's 1 in descending
            // order.
            var quantidades = dal.DevolveAnaliseCliente(10, true, "Valor", "DESC", ficheiro);
            Assert.Equal(new[] { "PAST-01", "DISC-02" }, quantidades.Select(x => x.Referencia));
            Assert.Equal(6m, quantidades[0].Valor);
            Assert.Equal("Pastilhas", quantidades[0].Descricao);

            var valores = dal.DevolveAnaliseCliente(10, false, "Valor", "DESC", ficheiro);
            // false sums moPreco_Total_Descontado: 150 for DISC-02 comes before 120 for PAST-01.
            Assert.Equal(new[] { 150m, 120m }, valores.Select(x => x.Valor));

            // Client 0 spans every client, so DISC-02 adds 150 and 700 to make 850.
            Assert.Equal(850m, dal.DevolveAnaliseCliente(0, false, "Referencia", "ASC", ficheiro).Single(x => x.Referencia == "DISC-02").Valor);
        }

        [Fact]
        public void AnaliseGruposCliente_SomaOsClientesDaLista()
        {
            var grupo = dal.DevolveAnaliseGruposCliente(new List<int> { 10, 20 }, true, "Referencia", "ASC", ficheiro);
            // Clients 10 and 20 together give DISC-02 1 + 5 = 6 units and PAST-01 4 + 2 = 6.
            Assert.Equal(6m, grupo.Single(x => x.Referencia == "DISC-02").Valor);
            Assert.Equal(6m, grupo.Single(x => x.Referencia == "PAST-01").Valor);
            // Client 20 alone bought only DISC-02.
            Assert.Single(dal.DevolveAnaliseGruposCliente(new List<int> { 20 }, true, "Referencia", "ASC", ficheiro));
        }

        [Fact]
        public void OrdenacaoInvalida_ERecusada()
        {
            // A sort column holding SQL text must be refused with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => dal.DevolveAnaliseCliente(10, true, "Valor; DROP TABLE x", "DESC", ficheiro));
        }
    }
}
