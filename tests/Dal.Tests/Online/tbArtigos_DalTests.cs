/*
 * Checks the monthly sales summary of one article for the current and previous year, and the stock
 * totals with their paged detail. The static seed builds its dates from the current year, so the
 * yearly query finds the same rows whenever the tests run.
 */
using System;
using Dal.ZensazoOnline.Data.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbArtigos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbArtigos_DalTests));
        private readonly tbArtigos_Dal dal = new tbArtigos_Dal(cs);

        static tbArtigos_DalTests()
        {
            var ano = DateTime.Now.Year;
            new Connection(cs).SetExecuta(
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, nuStock_Real, moPreco_Custo, moPreco_Custo_Medio) VALUES "
                + "(1, 'P-100', 'Pastilhas', 4, 10, 9), (2, 'F-200', 'Filtro', 10, 2, 2.5), (3, 'D-300', 'Disco', 0, 30, 30);"
                + "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inArtigo, dhData, nuQuantidade, moPreco_Total_Descontado) VALUES "
                + $"('FT', 1, 1, 1, '{ano}-03-05', 2, 40), ('FT', 2, 1, 1, '{ano}-03-20', 1, 20), ('NC', 1, 1, 1, '{ano}-03-21', -1, -20),"
                + $"('FT', 3, 1, 1, '{ano - 1}-03-10', 3, 60), ('FT', 4, 1, 1, '{ano}-05-01', 1, 25), ('FT', 5, 1, 2, '{ano}-03-01', 5, 15)");
        }

        [Fact]
        public void Acumulados_PorMesDoAnoEDoAnterior()
        {
            // Article 1 has movement in March of this year, March of last year and May of this
            // year, giving two month rows.
            var meses = dal.DevolveRegistos(1, StandIn.Ficheiro("Querys/tbArtigos_DevolveRegistos.sql"));
            Assert.Equal(2, meses.Count);
            var marco = meses[0];
            Assert.Equal(3, marco.MesNumero);
            Assert.Equal("Março", marco.Mes);
            // March sales 40 + 20 = 60, credit note 20, net 40; last year's March has the single
            // 60 sale.
            Assert.Equal(60m, marco.VendasAno);
            Assert.Equal(20m, marco.CreditosAno);
            Assert.Equal(40m, marco.TotalAno);
            Assert.Equal(60m, marco.VendasAnoAnterior);
            Assert.Equal(60m, marco.TotalAnoAnterior);
            Assert.Equal(25m, meses[1].TotalAno);

            // Article 0 has no lines, so the list is empty.
            Assert.Empty(dal.DevolveRegistos(0, StandIn.Ficheiro("Querys/tbArtigos_DevolveRegistos.sql")));
        }

        [Fact]
        public void Existencias_TotaisEDetalhePaginado()
        {
            // Quantity 4 + 10 + 0 = 14; cost 4 × 10 + 10 × 2 = 60; average cost 4 × 9 + 10 × 2.5 =
            // 61; Total counts the two articles with stock, as D-300 has none.
            var existencias = dal.DevoExistencias(StandIn.Ficheiro("Querys/tbArtigos_DevoExistencias.sql"));
            Assert.Equal(14m, existencias.Quantidade);
            Assert.Equal(60m, existencias.PrecoCusto);
            Assert.Equal(61m, existencias.PrecoCustoMedio);
            Assert.Equal(2m, existencias.Total);

            // With arguments 2 and 1 the single row is F-200, whose Total is 10 × 2.5 = 25, and
            // NumeroRegistos reports two stocked articles.
            var detalhe = dal.DevolveExistenciasDetalhe(2, 1, StandIn.Ficheiro("Querys/tbArtigos_DevolveExistenciasDetalhe.sql"));
            var filtro = Assert.Single(detalhe);
            Assert.Equal("F-200", filtro.teReferencia);
            Assert.Equal(25m, filtro.Total);
            Assert.Equal(10m, filtro.nuStock_Real);
            Assert.Equal(2, filtro.NumeroRegistos);
        }
    }
}
