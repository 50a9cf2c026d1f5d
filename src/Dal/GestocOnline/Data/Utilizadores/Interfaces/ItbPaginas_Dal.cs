/*
 * Declares one query that lists the pages, as tbPaginas_Model, linked to a given user group id.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    internal interface ItbPaginas_Dal
    {
        #region Sql Querys

        List<tbPaginas_Model> DevolveRegistos(int idGrupoUtilizador);

        #endregion
    }
}
