/*
 * Seeds three scopes and checks that tbAmbitos_Dal.DevolveRegistos filters by description text and
 * by code. It also checks paging, where every row carries the unpaged count in Total.
 */
using System.Linq;
using Dal.ZensazoSistema;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbAmbitos_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbAmbitos_DalTests));

        [Fact]
        public void DevolveRegistos_PesquisaEPaginacao()
        {
            new Connection(cs).SetExecuta("INSERT INTO tbAmbitos (inCodigo, teDescricao) VALUES (1, 'Vendas'), (2, 'Compras'), (3, 'Vendas online')");
            var dal = new tbAmbitos_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/ZensazoSistema/tbAmbitos_DevolveRegistos.sql");

            // The text search matches both descriptions that contain the word, in code order.
            Assert.Equal(new[] { 1, 3 }, dal.DevolveRegistos(0, "Vendas", null, null, ficheiro).Select(x => x.inCodigo));
            Assert.Equal("Compras", Assert.Single(dal.DevolveRegistos(2, "", null, null, ficheiro)).teDescricao);
            // Page 2 of size 2 over three rows leaves only code 3, and Total on that row is still
            // 3.
            var pagina = dal.DevolveRegistos(0, "", 2, 2, ficheiro);
            Assert.Equal(3, Assert.Single(pagina).inCodigo);
            Assert.Equal(3, pagina[0].Total);
        }
    }
}
