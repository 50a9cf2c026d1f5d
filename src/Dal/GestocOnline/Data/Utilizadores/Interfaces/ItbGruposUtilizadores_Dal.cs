/*
 * Declares the user group store: reads filtered by group id and entity type id, create, change and
 * delete of a group, and an existence check by id. Each write reports through saiMensagem.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    internal interface ItbGruposUtilizadores_Dal
    {
        #region Sql Querys

        List<tbGruposUtilizadores_Model> DevolveRegistos(int id, int idTipoEntidade);
        
        bool NovoGrupoUtilizador(tbGruposUtilizadores_Model grupoUtilizador, out string saiMensagem);

        bool AlteraGrupoUtilizador(tbGruposUtilizadores_Model grupoUtilizador, out string saiMensagem);

        bool ApagaGrupoUtilizador(int id, out string saiMensagem);

        bool ExisteGrupoUtilizador(int id, out string saiMensagem);


        #endregion
    }
}
