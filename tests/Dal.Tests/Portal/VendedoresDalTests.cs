/*
 * Tests the sellers' sales analysis for May 2024, read through a query file over data seeded by
 * PortalGestaoDados.Semeia. Analise fixes FT as the sales type, CSU, and NC as the credit-note
 * type, and varies only the seller list and the family.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class VendedoresDalTests
    {
        private readonly VendedoresDal dal = new VendedoresDal(PortalGestaoDados.Semeia(nameof(VendedoresDalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/Vendedores_AnaliseVendas.sql");
        private readonly DateTime de = new DateTime(2024, 5, 1), ate = new DateTime(2024, 5, 31);

        private List<Model.PortalGestao.VendedoresModel> Analise(List<int> vendedores, int familia) =>
            dal.GetAnaliseVendedores(de, ate, vendedores, familia, new List<string> { "FT" }, "CSU", new List<string> { "NC" }, ficheiro);

        [Fact]
        public void Vendedores_VendasENotasDeCredito_ComFiltrosDeVendedorEFamilia()
        {
            var vendedores = Analise(new List<int>(), 0);
            Assert.Equal(new[] { "Rui", "Ana" }, vendedores.Select(v => v.Nome));
            // For the first seller, Total is sales plus CSU minus credit notes: 90 + 0 - 50 = 40.
            Assert.Equal(new[] { 90m, 0m, 50m, 40m }, new[] { vendedores[0].TotalVendas, vendedores[0].TotalCsu, vendedores[0].TotalNotasCredito, vendedores[0].Total });
            Assert.Equal(200m, vendedores[1].Total);

            // An empty list means all sellers. Listing seller 2 leaves one, and family 2 leaves
            // only the second seller.
            Assert.Equal(2, Assert.Single(Analise(new List<int> { 2 }, 0)).Codigo);
            Assert.Equal("Ana", Assert.Single(Analise(new List<int>(), 2)).Nome);
        }
    }
}
