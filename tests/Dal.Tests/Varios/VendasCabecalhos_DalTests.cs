/*
 * Seeds three sales headers across two filiais and two months, then checks that
 * VendasCabecalhos_Dal.DevolveRegistos keeps only headers between the two dates and, when the
 * filial is not 0, only that filial.
 */
using System;
using System.Linq;
using Dal.Solrovo;
using Xunit;

namespace Dal.Tests.Varios
{
    public class VendasCabecalhos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(VendasCabecalhos_DalTests));

        [Fact]
        public void DevolveRegistos_EntreDatas_DaFilialOuDeTodas()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byFilial, teNome, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('FT', 1, 1, 'Ana', '2024-03-01 10:00:00', 12.3), ('FT', 2, 2, 'Rui', '2024-03-02', 50), ('FT', 3, 1, 'Eva', '2024-04-01', 7)");
            var dal = new VendasCabecalhos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/Solrovo/VendasCabecalhos_DevolveRegistos.sql");

            // FT 3 is from April and FT 2 belongs to filial 2, so only Ana's invoice remains. Its
            // 10:00 time on the start date does not exclude it.
            var venda = Assert.Single(dal.DevolveRegistos(ficheiro, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 1));
            Assert.Equal("Ana", venda.teNome);
            Assert.Equal(12.3m, venda.moTotal_Liquido);
            // Filial 0 returns both March headers, from both filiais, in document-number order.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(ficheiro, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), 0).Select(x => x.inDocumento_Numero));
        }
    }
}
