/*
 * Seeds one plate across three kinds of lines: sales lines, delivery-note lines and order lines.
 * It checks that VendasDal.DevolveRegistosMatricula finds the header of each, reports the full
 * match count through total, and pages the result.
 */
using System.Linq;
using Dal.Vendas;
using Xunit;

namespace Dal.Tests.Varios
{
    public class VendasDalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(VendasDalTests));

        [Fact]
        public void DevolveRegistosMatricula_DosTresNiveis_ComPaginacao()
        {
            new Connection(cs).SetExecuta(
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, byTipo, teNome) VALUES ('FT', 1, '2024-01-01', 0, 'Ana'), ('GT', 2, '2024-02-01', 1, 'Ana'), ('EC', 3, '2024-03-01', 2, 'Ana'), ('FT', 4, '2024-04-01', 0, 'Rui'); " +
                "INSERT INTO tbVendas_Linhas (inNumero_Linha, teDocumento_Tipo, inDocumento_Numero, teProcesso) VALUES (1, 'FT', 1, '11-AA-11'), (2, 'FT', 1, '11AA11'), (3, 'FT', 4, '22-BB-22'); " +
                "INSERT INTO tbVendas_Guias_Linhas (inCodigo, teGuia_Tipo, inGuia_Numero, teProcesso) VALUES (4, 'GT', 2, '11-AA-11'); " +
                "INSERT INTO tbVendas_Encomendas_Linhas (inCodigo, teEncomenda_Tipo, inEncomenda_Numero, teProcesso) VALUES (5, 'EC', 3, '11-AA-11')");
            var dal = new VendasDal(cs);

            // FT 1 has two lines for the plate, one with dashes and one without, but it is counted
            // once. That gives 3 documents (FT 1, GT 2, EC 3), and FT 4 belongs to another plate.
            var todos = dal.DevolveRegistosMatricula("11-AA-11", 0, 0, out var total);
            Assert.Equal(3, total);
            // The order follows the emission dates, newest first: EC on 1 March, GT on 1 February,
            // FT on 1 January.
            Assert.Equal(new[] { "EC", "GT", "FT" }, todos.Select(x => x.teDocumento_Tipo));
            Assert.Equal(1, todos[1].byTipo);

            // Searching without dashes still finds all 3. With both paging values at 2, only the
            // third row in date order, FT 1, comes back, while total still counts all three.
            var pagina = dal.DevolveRegistosMatricula("11AA11", 2, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(1, Assert.Single(pagina).inDocumento_Numero);
        }
    }
}
