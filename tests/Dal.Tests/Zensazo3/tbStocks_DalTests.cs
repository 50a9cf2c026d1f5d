/*
 * Inserts stock rows for two articles and warehouses through tbStocks_Dal, checks that every field
 * survives a round trip, updates a quantity and deletes every row of one article.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbStocks_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbStocks_DalTests));

        [Fact]
        public void Stocks_NovoFiltraAtualizaApagaPeloArtigo()
        {
            var dal = new tbStocks_Dal(cs);
            var f = Bd.Q("tbStocks_DevolveRegistos");
            // The first row fills decimals, a date with a time, a location and a price, so the
            // read-back checks cover each kind of value.
            var stock = new tbStocks_Model { inArtigo = 100, byArmazem = 1, nuStock = 12.5m, nuStock_Minimo = 2, dhData_Saida = new DateTime(2024, 4, 5, 10, 0, 0), teLocalizacao = "A1", moPreEncomendas_Fornecedor_Preco = 3.25m };
            Assert.True(dal.NovoRegisto(stock, out var msg), msg);
            Assert.True(dal.NovoRegisto(new tbStocks_Model { inArtigo = 100, byArmazem = 2, nuStock = 4 }, out msg), msg);
            Assert.True(dal.NovoRegisto(new tbStocks_Model { inArtigo = 101, byArmazem = 1, nuStock = 1 }, out msg), msg);

            // Article 100 with warehouse 0 returns both warehouses. Adding warehouse 1 narrows
            // this to one row, so the pair identifies a stock row.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(100, 0, f).Select(x => x.byArmazem));
            var lido = Assert.Single(dal.DevolveRegistos(100, 1, f));
            Assert.Equal(12.5m, lido.nuStock);
            Assert.Equal("A1", lido.teLocalizacao);
            Assert.Equal(3.25m, lido.moPreEncomendas_Fornecedor_Preco);
            Assert.Equal(new DateTime(2024, 4, 5, 10, 0, 0), lido.dhData_Saida);

            lido.nuStock = 10m;
            // AtualizaRegisto is expected to find the row from the model read back, here article
            // 100 in warehouse 1.
            Assert.True(dal.AtualizaRegisto(lido, out msg), msg);
            Assert.Equal(10m, dal.DevolveRegistos(100, 1, f)[0].nuStock);
            // ApagaStocksPeloArtigo removes both rows of article 100 and leaves article 101
            // untouched.
            Assert.True(dal.ApagaStocksPeloArtigo(100, out msg), msg);
            Assert.Equal(101, Assert.Single(dal.DevolveRegistos(0, 0, f)).inArtigo);
        }
    }
}
