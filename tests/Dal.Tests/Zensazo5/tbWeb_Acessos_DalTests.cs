/*
 * Checks the DAL that links an application to an operator: inserts, rejection of a repeated pair,
 * reads by either key and a delete. DevolveRegistos takes the operator first and the application
 * second, while InsereRegisto and ApagaRegisto take the application first.
 */
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo5
{
    public class tbWeb_Acessos_DalTests
    {
        [Fact]
        public void Acessos_InsereFiltraApaga()
        {
            var dal = new tbWeb_Acessos_Dal(StandIn.ConnectionString("Z5_Web_Acessos"));
            Assert.True(dal.InsereRegisto(5, 1, out var mensagem), mensagem);
            Assert.True(dal.InsereRegisto(6, 1, out mensagem), mensagem);
            Assert.True(dal.InsereRegisto(5, 2, out mensagem), mensagem);
            // Repeating application 5 with operator 2 fails, returning false and an error text
            // starting with Erro - instead of throwing.
            Assert.False(dal.InsereRegisto(5, 2, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);

            Assert.Equal(2, dal.DevolveRegistos(1, 0).Count);
            Assert.Equal(2, dal.DevolveRegistos(0, 5).Count);
            var acesso = Assert.Single(dal.DevolveRegistos(2, 5));
            Assert.Equal(5, acesso.inAplicacao);
            Assert.Equal(2, acesso.byOperador);

            // Removes application 5 for operator 1, leaving application 6 as that operator's only
            // access.
            Assert.True(dal.ApagaRegisto(5, 1, out mensagem), mensagem);
            Assert.Equal(6, Assert.Single(dal.DevolveRegistos(1, 0)).inAplicacao);
        }
    }
}
