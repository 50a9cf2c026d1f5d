/*
 * Tests TbUtilizadoresLoginsExternosDal, which links a portal user to keys from external login
 * providers. The test adds two links for one user, finds them by provider and key or by provider
 * and user, then checks and deletes one.
 */
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbUtilizadoresLoginsExternosDalTests
    {
        private readonly TbUtilizadoresLoginsExternosDal dal = new TbUtilizadoresLoginsExternosDal(StandIn.ConnectionString(nameof(TbUtilizadoresLoginsExternosDalTests)));

        [Fact]
        public void LoginsExternos_AdicionaProcuraApaga()
        {
            Assert.True(dal.AdicionaRegisto(new TbUtilizadoresLoginsExternos { Utilizador = "ana", FornecedorLogin = "Google", ChaveLogin = "g-123" }, out var mensagem, out _), mensagem);
            Assert.True(dal.AdicionaRegisto(new TbUtilizadoresLoginsExternos { Utilizador = "ana", FornecedorLogin = "Facebook", ChaveLogin = "f-9" }, out mensagem, out _), mensagem);

            // Both links belong to the same user, so the lookup by user returns two.
            Assert.Equal(2, dal.DevolveRegistoPeloUtilizador("ana").Count);
            Assert.Equal("ana", dal.DevolveRegistoPeloFornecedorLogin("Google", "g-123").Utilizador);
            // The key must match under the same provider: another provider's key gives null.
            Assert.Null(dal.DevolveRegistoPeloFornecedorLogin("Google", "f-9"));
            Assert.Equal("f-9", dal.DevolveRegistoPeloFornecedorLoginUtilizador("Facebook", "ana").ChaveLogin);
            Assert.True(dal.VerificaSeExiste("ana", "Google"));

            // Deleting by user and provider removes one link and leaves the other.
            Assert.True(dal.ApagaRegisto("ana", "Google", out mensagem, out _), mensagem);
            Assert.False(dal.VerificaSeExiste("ana", "Google"));
            Assert.Single(dal.DevolveTodos());
        }
    }
}
