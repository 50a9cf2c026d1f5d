/*
 * Tests paging and filtering of sales headers read through a query file, over data that
 * PortalGestaoDados.Semeia puts in a database named after the class. Procura fixes every other
 * parameter to zero, MinValue or empty, so each assert sets only the filter it checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.PortalGestao;
using Xunit;

namespace Dal.Tests.Portal
{
    public class VendasCabecalhosDalTests
    {
        /// <summary>
        /// Lazy, so seeding runs once for the class even though xUnit builds an instance for each
        /// test.
        /// </summary>
        private static readonly Lazy<string> cs = new Lazy<string>(() => PortalGestaoDados.Semeia(nameof(VendasCabecalhosDalTests)));
        private readonly VendasCabecalhosDal dal = new VendasCabecalhosDal(cs.Value);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/VendasCabecalhos_DevolveRegistos.sql");
        private readonly List<string> faturas = new List<string> { "FT" };

        private List<Model.PortalGestao.VendasCabecalhosModel> Procura(out int total, string matricula = "", int filial = 0, bool? fechado = null, int pagina = 0, int registos = 0, DateTime dataDe = default, DateTime dataAte = default) =>
            dal.DevolveRegistos(0, faturas, matricula, filial, 0, out total, dataDe, dataAte, DateTime.MinValue, DateTime.MinValue, 0, fechado, pagina, registos, ficheiro);

        [Fact]
        public void Cabecalhos_PaginadosPelaDataDeInicio_ComTotal()
        {
            // Page 1 of two rows out of three holds documents 3 then 1, so the order follows the
            // start date, not the number. Page 2 holds document 2.
            var pagina = Procura(out var total, pagina: 1, registos: 2);
            Assert.Equal(3, total);
            Assert.Equal(new[] { 3, 1 }, pagina.Select(c => c.NumeroDocumento));
            Assert.Equal("Oficina Central", pagina[0].Nome);
            Assert.Equal(110.7m, pagina[1].TotalDocumento);
            Assert.Equal(2, Assert.Single(Procura(out total, pagina: 2, registos: 2)).NumeroDocumento);
            Assert.Equal(3, total);
        }

        [Fact]
        public void Cabecalhos_FiltrosDeMatriculaFilialFechoEDatas()
        {
            Assert.Equal(1, Assert.Single(Procura(out _, matricula: "AA-11-BB")).NumeroDocumento);
            Assert.Equal(2, Assert.Single(Procura(out _, filial: 2)).NumeroDocumento);
            // fechado true keeps only document 2, and false returns the other two.
            Assert.Equal(2, Assert.Single(Procura(out _, fechado: true)).NumeroDocumento);
            Assert.Equal(2, Procura(out _, fechado: false).Count);
            // The April 2024 range matches only document 3, and the total follows the filter.
            Assert.Equal(3, Assert.Single(Procura(out var total, dataDe: new DateTime(2024, 4, 1), dataAte: new DateTime(2024, 4, 30))).NumeroDocumento);
            Assert.Equal(1, total);
            // An unknown plate gives an empty list and a total of 0.
            Assert.Empty(Procura(out total, matricula: "ZZ-99-ZZ"));
            Assert.Equal(0, total);
        }
    }
}
