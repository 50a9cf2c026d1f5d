/*
 * Runs the supplier data-access class against a database named after this test class. The test
 * inserts two suppliers and then reads them back through the list query file, using the name, tax
 * number, contact and inactive filters. It checks paging and sort handling, then updates one
 * supplier and reads it again by code. The later calls depend on the codes and field values stored
 * by the first two inserts.
 */
using System.Linq;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo2
{
    public class tbFornecedores_DalTests
    {
        private readonly tbFornecedores_Dal dal = new tbFornecedores_Dal(StandIn.ConnectionString(nameof(tbFornecedores_DalTests)));
        private static readonly string lista = StandIn.Ficheiro("Querys/tbFornecedores_DevolveRegistos.sql");

        [Fact]
        public void Fornecedores_NovoPesquisaPaginaAtualiza()
        {
            // A successful insert returns the new code, which is greater than zero, and `mensagem`
            // carries the reason when the insert fails.
            var krautli = dal.NovoFornecedor(new tbFornecedores_Model { teNome = "Krautli Portugal", teContribuinte = "500123456", teTelefone = "219000000", loFim_Mes = true, nuDesconto = 5 }, out var mensagem);
            Assert.True(krautli > 0, mensagem);
            var auto = dal.NovoFornecedor(new tbFornecedores_Model { teNome = "Auto Delta", teContribuinte = "500999888", teContacto = "Sr. Rui", loInactivo = true }, out mensagem);
            // The second insert is expected to get the next code, so the asserts below can name
            // each supplier by its code.
            Assert.Equal(krautli + 1, auto);

            // The lowercase fragment "kraut" must match only the first supplier's name, so the
            // name filter matches part of the name and ignores case.
            var fornecedor = Assert.Single(dal.DevolveRegistos("kraut", 0, "", null, null, null, "", "", lista));
            Assert.Equal("500123456", fornecedor.teContribuinte);
            Assert.True(fornecedor.loFim_Mes);
            Assert.Equal(5m, fornecedor.nuDesconto);
            Assert.Equal(auto, Assert.Single(dal.DevolveRegistos("", 0, "500999888", null, null, null, "", "", lista)).inCodigo);
            Assert.Equal(auto, Assert.Single(dal.DevolveRegistos("", 0, "", null, null, null, "rui", "", lista)).inCodigo);
            // Passing false for the inactive filter drops `auto`, which was created with
            // `loInactivo = true`.
            Assert.Equal(krautli, Assert.Single(dal.DevolveRegistos("", 0, "", null, null, false, "", "", lista)).inCodigo);

            // Page 1 with a page size of 1, sorted by name descending, holds the "K" name before
            // the "A" name, while `Total` still counts both matching rows.
            var pagina = dal.DevolveRegistos("", 0, "", 1, 1, null, "", "teNome DESC", lista);
            Assert.Equal("Krautli Portugal", Assert.Single(pagina).teNome);
            Assert.Equal(2, pagina[0].Total);
            // Order text that is more than a column name is not applied as given, so the rows come
            // back in code order (`krautli`, `auto`) and not in name order.
            Assert.Equal(new[] { krautli, auto }, dal.DevolveRegistos("", 0, "", null, null, null, "", "teNome; DROP TABLE x", lista).Select(f => f.inCodigo));

            fornecedor.teTelefone = "219111111";
            Assert.True(dal.AtualizaFornecedor(fornecedor, out mensagem), mensagem);
            // The second argument selects a single supplier by code, which confirms that the
            // changed phone number was stored.
            Assert.Equal("219111111", dal.DevolveRegistos("", krautli, "", null, null, null, "", "", lista)[0].teTelefone);
        }
    }
}
