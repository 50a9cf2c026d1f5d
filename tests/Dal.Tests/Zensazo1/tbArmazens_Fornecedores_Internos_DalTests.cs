/*
 * Seeds two suppliers and three warehouse-supplier links. It checks that DevolveRegistos filters
 * by warehouse, by supplier or by both, with null meaning no filter on that side, and that it
 * joins in the supplier's name.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo1
{
    public class tbArmazens_Fornecedores_Internos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString("Zensazo1_" + nameof(tbArmazens_Fornecedores_Internos_DalTests));

        [Fact]
        public void DevolveRegistos_FiltraPorArmazemEFornecedor()
        {
            var bd = new Connection(cs);
            bd.SetExecuta("INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (7, 'Filial Porto'), (8, 'Filial Braga')");
            bd.SetExecuta("INSERT INTO tbArmazens_Fornecedores_Internos (byArmazem, inFornecedor) VALUES (1, 7), (1, 8), (2, 8)");
            var dal = new tbArmazens_Fornecedores_Internos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/tbArmazens_Fornecedores_Internos_DevolveRegistos.sql");

            // Warehouse 1 links to suppliers 7 and 8.
            Assert.Equal(new[] { 7, 8 }, dal.DevolveRegistos(1, null, ficheiro).Select(r => r.inFornecedor));
            // Supplier 8 is linked to warehouses 1 and 2.
            Assert.Equal(new[] { 1, 2 }, dal.DevolveRegistos(null, 8, ficheiro).Select(r => r.byArmazem));
            // Both filters together leave one link, whose teNome comes from tbFornecedores.
            var unico = Assert.Single(dal.DevolveRegistos(2, 8, ficheiro));
            Assert.Equal("Filial Braga", unico.teNome);
        }
    }
}
