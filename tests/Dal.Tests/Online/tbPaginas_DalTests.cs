/*
 * Checks that the page list for a group returns every page and marks the ones linked to that group
 * as selected. It seeds two pages with a raw INSERT and links one of them through the group-page
 * DAL.
 */
using System.Linq;
using Dal.GestocOnline.Data.Utilizadores.Classes;
using Dal.GestocOnline.Model.Utilizadores;
using Xunit;

namespace Dal.Tests.Online
{
    public class tbPaginas_DalTests
    {
        /// <summary>
        /// The connection string is shared by the raw INSERT, the group-page DAL and the page DAL,
        /// so all three work on the same data.
        /// </summary>
        private static readonly string cs = StandIn.ConnectionString(nameof(tbPaginas_DalTests));

        [Fact]
        public void Paginas_MarcaAsSeleccionadasDoGrupo()
        {
            // The pages are inserted in the reverse of the order the list is expected to return,
            // and the page with the lower OrdemMenu goes in second.
            new Connection(cs).SetExecuta("INSERT INTO tbPaginas (Controller, Pagina, DesignacaoPagina, Menu, TextoMenu, OrdemMenu) VALUES "
                + "('Clientes', 'Index', 'Lista de clientes', 'Clientes', 'Clientes', 2), ('Artigos', 'Index', 'Lista de artigos', 'Artigos', 'Artigos', 1)");
            // Only the controller and page of the link are set; the insert result is discarded.
            new tbGruposUtilizadoresPaginas_Dal(cs).NovoGrupoUtilizadorPagina(new tbGruposUtilizadoresPaginas_Model { IdGrupoUtilizador = 3, PaginaController = "Clientes", PaginaPagina = "Index" }, out _);
            var dal = new tbPaginas_Dal(cs);

            var paginas = dal.DevolveRegistos(3);
            Assert.Equal(new[] { "Artigos", "Clientes" }, paginas.Select(p => p.Controller));
            // Only the page linked to group 3 is flagged as selected; the other page is still
            // listed, but unflagged.
            Assert.Equal(new[] { false, true }, paginas.Select(p => p.Seleccionado));
            Assert.Equal("Lista de clientes", paginas[1].DesignacaoPagina);
            Assert.Equal(2, paginas[1].OrdemMenu);

            // No page is linked to group 9, so no page may come back flagged.
            Assert.All(dal.DevolveRegistos(9), p => Assert.False(p.Seleccionado));
        }
    }
}
