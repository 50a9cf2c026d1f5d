/*
 * Tests equivalence lookups from a reference and Tecdoc brand code to the internal articles linked
 * to it, with price and stock, plus the reverse lookup from an internal reference to its Tecdoc
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Tecdoc;
using Model.Tecdoc;
using Xunit;

namespace Dal.Tests.Varios
{
    public class EquivalenciasArtigosDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(EquivalenciasArtigosDalTests));
        private readonly EquivalenciasArtigosDal dal = new EquivalenciasArtigosDal(cs);

        public EquivalenciasArtigosDalTests()
        {
            // Article 1 has reference 0986 under the brand whose inTecDoc is 30, and
            // tbEquivalencias_Internas links it to article 2 (brand loWeb 0) and article 3 (brand
            // loWeb 1). Only article 2 has stock: 4 in warehouse 1 and 6 in warehouse 2.
            new Connection(cs).SetExecuta("DELETE FROM tbArtigos; DELETE FROM tbMarcas; DELETE FROM tbEquivalencias_Internas; DELETE FROM tbStocks; " +
                "INSERT INTO tbMarcas (inCodigo, teDescricao, inTecDoc, loWeb) VALUES (1, 'BOSCH', 30, 1), (2, 'INTERNA', 0, 0), (3, 'WEB', 0, 1); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia_Terceira, teDesignacao, inMarca, teMarca_Descricao, moPreco_Venda) VALUES " +
                "(1, '0986', 'Filtro Bosch', 1, 'BOSCH', 10), (2, 'INT-1', 'Filtro casa', 2, 'INTERNA', 7.5), (3, 'WEB-1', 'Filtro web', 3, 'WEB', 9); " +
                "INSERT INTO tbEquivalencias_Internas (inArtigo, inComponente) VALUES (1, 2), (1, 3); " +
                "INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (2, 1, 4), (2, 2, 6)");
        }

        [Fact]
        public void DevolveEquivalencias_DaReferenciaEMarcaTecdoc()
        {
            var pedido = new List<EquivalenciasArtigosRequest> { new EquivalenciasArtigosRequest { Referencia = "0986", IdMarca = 30 } };

            // With 1 and false, only article 2 comes back. StockTotal 10 is 4 + 6 across
            // warehouses, and StockArmazem 4 is warehouse 1's share.
            var interna = Assert.Single(dal.DevolveEquivalencias(pedido, 1, false, StandIn.Ficheiro("Querys/Tecdoc/EquivalenciasArtigos_DevolveEquivalencias.sql")));
            Assert.Equal("0986", interna.Referencia);
            Assert.Equal("INT-1", interna.ReferenciaEquivalente);
            Assert.Equal(7.5m, interna.Preco);
            Assert.Equal(10m, interna.StockTotal);
            Assert.Equal(4m, interna.StockArmazem);

            // With true, article 3, whose brand has loWeb 1, joins article 2.
            Assert.Equal(new[] { "INT-1", "WEB-1" }, dal.DevolveEquivalencias(pedido, 2, true, StandIn.Ficheiro("Querys/Tecdoc/EquivalenciasArtigos_DevolveEquivalencias.sql")).Select(x => x.ReferenciaEquivalente).OrderBy(x => x));
            // Brand code 31 matches no brand's inTecDoc, so nothing comes back.
            Assert.Empty(dal.DevolveEquivalencias(new List<EquivalenciasArtigosRequest> { new EquivalenciasArtigosRequest { Referencia = "0986", IdMarca = 31 } }, 1, true, StandIn.Ficheiro("Querys/Tecdoc/EquivalenciasArtigos_DevolveEquivalencias.sql")));
        }

        [Fact]
        public void DevolveReferenciaTecdoc_DaReferenciaInterna()
        {
            // INT-1 maps back to the teReferencia_Terceira of article 1, which lists it as an
            // equivalent. An unknown reference gives an empty string, not null.
            Assert.Equal("0986", dal.DevolveReferenciaTecdoc("INT-1"));
            Assert.Equal("", dal.DevolveReferenciaTecdoc("NAO-EXISTE"));
        }
    }
}
