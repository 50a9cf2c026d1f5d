/*
 * Checks temporary order lines keyed by header Id and line number: adding, listing one header or
 * selected lines, updating and removing one line.
 */
using System.Linq;
using Dal.GestocOnline.Model.Encomendas;
using Dal.ZensazoOnline.Data.Encomendas.Classes;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbEncomendasTemp_Lin_DalTests
    {
        private readonly tbEncomendasTemp_Lin_Dal dal = new tbEncomendasTemp_Lin_Dal(StandIn.ConnectionString(nameof(tbEncomendasTemp_Lin_DalTests)));
        private readonly string ficheiro = StandIn.Ficheiro("Querys/tbEncomendasTemp_Lin_DevolveRegistos.sql");

        /// <summary>
        /// All lines share these values: 12.5 less 10 % is 11.25, two units give 22.5, and 23 % VAT
        /// brings it to 27.675.
        /// </summary>
        private tbEncomendasTemp_Lin_Model Linha(int cabecalho, int linha) => new tbEncomendasTemp_Lin_Model
        {
            IdEncomendasTemp_Cab = cabecalho, IdLinha = linha, IdProduto = 100 + linha, Referencia = "REF" + linha, Designacao = "Artigo " + linha,
            IdArmazem = 1, Quantidade = 2, PrecoUni = 12.5m, PrecoUniDescontado = 11.25m, DscPrimeiro = 10, TaxaIva = 23,
            TotalLiquido = 22.5m, Total = 27.675m, Matricula = "AA-00-BB", Diversos = true, PrecoCompra = 7.3m, DescCompra = 5
        };

        [Fact]
        public void Linhas_NovaFiltraAlteraRemove()
        {
            Assert.True(dal.NovaLinha(Linha(1, 1), out var mensagem), mensagem);
            Assert.True(dal.NovaLinha(Linha(1, 2), out mensagem), mensagem);
            Assert.True(dal.NovaLinha(Linha(2, 1), out mensagem), mensagem);

            // A null line list returns every line of header 1, in line order.
            var linhas = dal.DevolveRegistos(1, null, ficheiro);
            Assert.Equal(new[] { 1, 2 }, linhas.Select(l => l.IdLinha));
            Assert.Equal(11.25m, linhas[0].PrecoUniDescontado);
            Assert.Equal(27.675m, linhas[0].Total);
            Assert.Equal("AA-00-BB", linhas[0].Matricula);
            Assert.True(linhas[0].Diversos);
            Assert.Equal(7.3m, linhas[0].PrecoCompra);
            Assert.Equal(5m, linhas[0].DescCompra);

            var segunda = Assert.Single(dal.DevolveRegistos(1, new int?[] { 2 }, ficheiro));
            segunda.Quantidade = 5;
            // 5 × 11.25 = 56.25 plus 23 % VAT is 69.1875, so 69.19 checks that the saved value
            // reads back as 69.19.
            segunda.Total = 69.19m;
            Assert.True(dal.AlteraLinha(segunda, out mensagem), mensagem);
            segunda = Assert.Single(dal.DevolveRegistos(1, new int?[] { 2 }, ficheiro));
            Assert.Equal(5m, segunda.Quantidade);
            Assert.Equal(69.19m, segunda.Total);

            Assert.True(dal.RemoveLinha(1, 1, out mensagem), mensagem);
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos(1, null, ficheiro)).IdLinha);
            Assert.Single(dal.DevolveRegistos(2, null, ficheiro));
        }
    }
}
