/*
 * Declares the user access log: a paged read for one user, taking page number and page size, and
 * an insert of one login entry that reports failure through saiMensagem.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    internal interface ItbUtilizadoresHistoricoAcessos_Dal
    {
        #region Sql Querys

        List<tbUtilizadoresHistoricoAcessos_Model> DevolveRegistos(int numeroPagina, int numeroRegistos, string utilizador);

        #endregion
        
        #region Ações

        bool NovoLogLogin(tbUtilizadoresHistoricoAcessos_Model logLogin, out string saiMensagem);

        #endregion
    }
}
