/*
 * Seeds two routes and expects tbRotas_Dal.DevolveRegistos, which takes no filter, to return them
 * ordered by description: Centro (code 2) before Norte (code 1).
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbRotas_DalTests
    {
        [Fact]
        public void Rotas_DevolveTodasPorDescricao()
        {
            var cs = Bd.Cs(nameof(tbRotas_DalTests));
            Bd.Sql(cs, "INSERT INTO tbRotas (inCodigo, teDescricao) VALUES (1, 'Norte'), (2, 'Centro')");
            var rotas = new tbRotas_Dal(cs).DevolveRegistos(Bd.Q("tbRotas_DevolveRegistos"));
            Assert.Equal(new[] { "Centro", "Norte" }, rotas.Select(x => x.teDescricao));
            Assert.Equal(new[] { 2, 1 }, rotas.Select(x => x.inCodigo));
        }
    }
}
