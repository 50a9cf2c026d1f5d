/*
 * Declares the user store, keyed by the utilizador string. It covers reads by group and user, a
 * single read, create, change, delete and an existence check, plus narrow updates of last access
 * date, warehouse and terms flag.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    public interface ItbUtilizadores_Dal
    {
        #region Sql Querys

        List<tbUtilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador);

        tbUtilizadores_Model DevolveRegistosPorId(string utilizador);

        bool NovoUtilizador(tbUtilizadores_Model utilizador, out string saiMensagem);

        bool AlteraUtilizador(tbUtilizadores_Model utilizador, out string saiMensagem);

        bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, out string saiMensagem);
        
        bool AlteraArmazem(string utilizador, int idArmazem, out string saiMensagem);

        bool AtualizaTermos(string utilizador, bool termos, out string saiMensagem);

        bool ApagaUtilizador(string utilizador, out string saiMensagem);

        bool ExisteUtilizador(string utilizador, out string saiMensagem);

        /// <summary>
        /// Checks a user name and password pair; any failure detail comes back in saiMensagem.
        /// </summary>
        bool ValidaLogin(string utilizador, string senhaAcesso, out string saiMensagem);

        #endregion
    }
}
