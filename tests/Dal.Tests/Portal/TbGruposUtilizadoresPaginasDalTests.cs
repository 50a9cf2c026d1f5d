/*
 * Tests TbGruposUtilizadoresPaginasDal, where a page grant is keyed by group id plus controller
 * name. It runs on the portal database from BaseDadosPortal. Its static string is shared by both
 * tests, which use distinct group ids.
 */
using System.Linq;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores;
using Xunit;

namespace Dal.Tests.Portal
{
    public class TbGruposUtilizadoresPaginasDalTests
    {
        private static readonly string cs = BaseDadosPortal.ConnectionString(nameof(TbGruposUtilizadoresPaginasDalTests));
        private readonly TbGruposUtilizadoresPaginasDal dal = new TbGruposUtilizadoresPaginasDal(cs);

        [Fact]
        public void Paginas_AdicionaListaApagaPelaChaveComposta()
        {
            // The three grants share a group or a controller in pairs, so the delete can show that
            // it matches both parts of the key.
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadoresPaginas { IdGrupoUtilizador = 3, ControllerPagina = "Viaturas", UtilizadorCriacao = "ana" }, out var mensagem, out _), mensagem);
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadoresPaginas { IdGrupoUtilizador = 3, ControllerPagina = "Mensagens" }, out mensagem, out _), mensagem);
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadoresPaginas { IdGrupoUtilizador = 4, ControllerPagina = "Viaturas" }, out mensagem, out _), mensagem);

            // DevolveTodos can also hold the other test's rows, so a predicate picks the one
            // wanted.
            var pagina = Assert.Single(dal.DevolveTodos(), p => p.IdGrupoUtilizador == 3 && p.ControllerPagina == "Viaturas");
            Assert.Equal("ana", pagina.UtilizadorCriacao);

            // Deleting by the composite key removes only group 3's Viaturas grant. Group 4's
            // Viaturas grant and group 3's Mensagens grant remain.
            Assert.True(dal.ApagaRegisto(3, "Viaturas", out mensagem, out _), mensagem);
            var restantes = dal.DevolveTodos();
            Assert.DoesNotContain(restantes, p => p.IdGrupoUtilizador == 3 && p.ControllerPagina == "Viaturas");
            Assert.Contains(restantes, p => p.IdGrupoUtilizador == 4 && p.ControllerPagina == "Viaturas");
            Assert.Contains(restantes, p => p.IdGrupoUtilizador == 3 && p.ControllerPagina == "Mensagens");
        }

        [Fact]
        public void Paginas_ChaveRepetida_DevolveMensagem()
        {
            Assert.True(dal.AdicionaRegisto(new TbGruposUtilizadoresPaginas { IdGrupoUtilizador = 9, ControllerPagina = "Agenda" }, out var mensagem, out _), mensagem);
            // Adding the same key again fails, with false, a message and an id of -1.
            Assert.False(dal.AdicionaRegisto(new TbGruposUtilizadoresPaginas { IdGrupoUtilizador = 9, ControllerPagina = "Agenda" }, out mensagem, out var id));
            Assert.NotEmpty(mensagem);
            Assert.Equal(-1, id);
        }
    }
}
