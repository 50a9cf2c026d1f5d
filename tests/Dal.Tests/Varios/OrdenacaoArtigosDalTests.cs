/*
 * Checks that DevolveOrdenacao returns the brand order for the requested references. Each
 * request's IdMarca is matched against the brand's inTecDoc.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Tecdoc;
using Model.Tecdoc;
using Xunit;

namespace Dal.Tests.Varios
{
    public class OrdenacaoArtigosDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(OrdenacaoArtigosDalTests));

        [Fact]
        public void DevolveOrdenacao_DasReferenciasPedidas()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbMarcas (inCodigo, inTecDoc, inOrdem) VALUES (1, 30, 2), (2, 31, 1); " +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inMarca) VALUES (1, 'F1', 1), (2, 'F2', 2), (3, 'F3', 2)");
            var dal = new OrdenacaoArtigosDal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/Tecdoc/OrdenacaoArtigos_DevolveOrdenacao.sql");

            var ordem = dal.DevolveOrdenacao(new List<OrdenacaoProdutosRequest>
            {
                new OrdenacaoProdutosRequest { Referencia = "F1", IdMarca = 30 },
                new OrdenacaoProdutosRequest { Referencia = "F2", IdMarca = 31 },
                new OrdenacaoProdutosRequest { Referencia = "F3", IdMarca = 30 },
            }, ficheiro);
            // F3 is requested with brand 30, but its article belongs to brand 2 (inTecDoc 31), so
            // it is missing from the result.
            Assert.Equal(new[] { "F1", "F2" }, ordem.Select(x => x.Referencia).OrderBy(x => x));
            // F2's brand has inOrdem 1.
            Assert.Equal(1, ordem.Single(x => x.Referencia == "F2").Ordem);
            // An empty request list yields an empty result.
            Assert.Empty(dal.DevolveOrdenacao(new List<OrdenacaoProdutosRequest>(), ficheiro));
        }
    }
}
