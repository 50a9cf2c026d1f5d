/*
 * Checks the group-to-page permission DAL through one round trip: insert a row keyed by group id,
 * controller and page, look it up by that exact triple, insert it again, then delete it and look
 * it up once more.
 */
using System;
using Dal.GestocOnline.Data.Utilizadores.Classes;
using Dal.GestocOnline.Model.Utilizadores;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbGruposUtilizadoresPaginas_DalTests
    {
        /// <summary>
        /// Each test class builds its own connection string from its class name.
        /// </summary>
        private readonly tbGruposUtilizadoresPaginas_Dal dal = new tbGruposUtilizadoresPaginas_Dal(StandIn.ConnectionString(nameof(tbGruposUtilizadoresPaginas_DalTests)));

        [Fact]
        public void GruposPaginas_NovoExisteApaga()
        {
            var pagina = new tbGruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 4, PaginaController = "Artigos", PaginaPagina = "Index", DataCriacao = new DateTime(2024, 1, 1) };
            Assert.True(dal.NovoGrupoUtilizadorPagina(pagina, out var mensagem), mensagem);

            // Existence needs all three parts to match: changing only the page or only the group
            // id gives false.
            Assert.True(dal.ExisteGrupoUtilizadorPagina(4, "Artigos", "Index", out mensagem));
            Assert.False(dal.ExisteGrupoUtilizadorPagina(4, "Artigos", "Editar", out mensagem));
            Assert.False(dal.ExisteGrupoUtilizadorPagina(5, "Artigos", "Index", out mensagem));

            // A second insert of the same triple is refused, and the message carries the "Erro - "
            // prefix instead of throwing.
            Assert.False(dal.NovoGrupoUtilizadorPagina(pagina, out mensagem));
            Assert.StartsWith("Erro - ", mensagem);

            Assert.True(dal.ApagaGrupoUtilizadorPagina(4, "Artigos", "Index", out mensagem), mensagem);
            // After the delete the lookup returns false but the message is still "OK", so false
            // here means "not found" and not a failure.
            Assert.False(dal.ExisteGrupoUtilizadorPagina(4, "Artigos", "Index", out mensagem));
            Assert.Equal("OK", mensagem);
        }
    }
}
