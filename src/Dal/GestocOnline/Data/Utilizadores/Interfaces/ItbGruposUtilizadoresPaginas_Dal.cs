using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    /// <summary>
    /// A page permission is keyed by group id, controller and pagina. Add, delete and the existence
    /// check all use that same key.
    /// </summary>
    internal interface ItbGruposUtilizadoresPaginas_Dal
    {
        #region Sql Querys

        /// <summary>
        /// Função para criar novo registo para um novo grupo de utilizadores
        /// </summary>
        /// <param name="grupoUtilizadorPagina"></param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        bool NovoGrupoUtilizadorPagina(tbGruposUtilizadoresPaginas_Model grupoUtilizadorPagina, out string saiMensagem);

        /// <summary>
        /// Needs the full key. No member here removes all pages of a group at once.
        /// </summary>
        bool ApagaGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem);

        /// <summary>
        /// Função que verifica se o utilizador tem acesso a pagina pedida
        /// devolve
        /// true = Pode Editar
        /// false = Não pode Editar/Existe
        /// </summary>
        /// <param name="idGrupoUtilizador"></param>
        /// <param name="controller"></param>
        /// <param name="pagina"></param>
        /// <returns></returns>
        bool ExisteGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem);

        #endregion
    }
}
