/*
 * Tests the sales analysis DAL on one seeded dataset. It covers totals by product family, rows by
 * group for the whole set and for one numeric filter, a paged list for a single group with an out
 * total, and cost and margin figures by family and subfamily, each from its own SQL file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class AnaliseVendasDalTests
    {
        /// <summary>
        /// Seeded once, lazily, and shared by every test in the class.
        /// </summary>
        private static readonly Lazy<string> cs = new Lazy<string>(() => PortalGestaoDados.Semeia(nameof(AnaliseVendasDalTests)));
        private readonly AnaliseVendasDal dal = new AnaliseVendasDal(cs.Value);
        private readonly DateTime de = new DateTime(2024, 5, 1), ate = new DateTime(2024, 5, 31);
        private readonly List<string> documentos = new List<string> { "FT", "NC" };

        [Fact]
        public void Vendas_PorFamilia_ComFiltroDeFilial()
        {
            // Only invoices are counted here. Branch 0 gives both families, and branch 2 further
            // down leaves only one.
            var familias = dal.GetAnaliseVendas(de, ate, new List<string> { "FT" }, 0, StandIn.Ficheiro("Querys/AnaliseVendas_PorFamilia.sql"));
            Assert.Equal(new[] { "Filtros", "Travões" }, familias.Select(f => f.Familia));
            Assert.Equal(new[] { 2m, 4m }, familias.Select(f => f.Quantidade));
            Assert.Equal(new[] { 90m, 200m }, familias.Select(f => f.Total));
            Assert.Equal("Travões", Assert.Single(dal.GetAnaliseVendas(de, ate, new List<string> { "FT" }, 2, StandIn.Ficheiro("Querys/AnaliseVendas_PorFamilia.sql"))).Familia);
        }

        [Fact]
        public void Vendas_PorGrupo_DoCliente_EDoGrupoPaginado()
        {
            var ficheiro = StandIn.Ficheiro("Querys/AnaliseVendas_Grupos.sql");
            // With 5 as the last numeric argument, two rows of one group come back totalling 140;
            // with 0 the result widens to three rows.
            var doCliente = dal.GetAnaliseVendasGrupo(de, ate, documentos, 0, 5, ficheiro);
            Assert.Equal(new[] { "Manutenção", "Manutenção" }, doCliente.Select(g => g.Grupo));
            Assert.Equal(140m, doCliente.Sum(g => g.Total));
            Assert.Equal(3, dal.GetAnaliseVendasGrupo(de, ate, documentos, 0, 0, ficheiro).Count);

            // The group list takes a group name, page 2 and a page size of 1. The out total counts
            // both rows of that group, while the page holds one row of 50.
            var pagina = dal.GetAnaliseVendasGrupoPorGrupo(de, ate, documentos, 0, "Manutenção", ficheiro, 2, 1, out var total);
            Assert.Equal(2, total);
            var linha = Assert.Single(pagina);
            Assert.Equal(new DateTime(2024, 5, 25), linha.Data);
            Assert.Equal(50m, linha.Total);
        }

        [Fact]
        public void Vendas_CustosEMargens_PorFamiliaESubFamilia()
        {
            var familias = dal.GetAnaliseVendasCustos(de, ate, StandIn.Ficheiro("Querys/AnaliseVendas_Custos.sql"));
            Assert.Equal(new[] { "Filtros", "Travões" }, familias.Select(f => f.Familia));
            // Margin is sales minus cost: 140 − 90 = 50.
            Assert.Equal(new[] { 140m, 90m, 50m }, new[] { familias[0].Vendas, familias[0].Custo, familias[0].Margem });

            var subFamilias = dal.GetAnaliseVendasSubFamiliasCustos(de, ate, StandIn.Ficheiro("Querys/AnaliseVendas_SubFamiliasCustos.sql"));
            // A subfamily with no name comes back as an empty string and is still listed as its
            // own row.
            Assert.Equal(new[] { "Óleo", "" }, subFamilias.Select(f => f.SubFamilia));
            Assert.Equal(50m, subFamilias[1].Margem);
        }
    }
}
