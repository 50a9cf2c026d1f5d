/*
 * Checks that tbTipo_Servico_Dal returns all inserted service types in code order when given null
 * and 0, and that it narrows by a description fragment or by code.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTipo_Servico_DalTests
    {
        [Fact]
        public void TipoServico_FiltraPorDescricaoECodigo()
        {
            var cs = Bd.Cs(nameof(tbTipo_Servico_DalTests));
            Bd.Sql(cs, "INSERT INTO tbTipo_Servico (inCodigo, teDescricao) VALUES (1, 'Manutenção'), (2, 'Colisão'), (3, 'Garantia')");
            var dal = new tbTipo_Servico_Dal(cs);
            var f = Bd.Q("tbTipo_Servico_DevolveRegistos");

            Assert.Equal(new[] { 1, 2, 3 }, dal.DevolveRegistos(null, 0, f).Select(x => x.inCodigo));
            Assert.Equal(2, Assert.Single(dal.DevolveRegistos("Colis", 0, f)).inCodigo);
            // An empty description does not filter, so code 3 alone decides the result.
            Assert.Equal("Garantia", Assert.Single(dal.DevolveRegistos("", 3, f)).teDescricao);
        }
    }
}
