/*
 * Declares a paged read of pending guides for one client and date range, filtered by document
 * types, an overdue flag and a list of states to skip.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Interfaces
{
    internal interface IGuiasPendentes_Dal
    {
        #region Sql Querys

        List<GuiasPendentes_Model> DevolveRegistos(int pagina, int numeroRegistos, int idCliente, DateTime dataInicio, DateTime dataFim, List<string> documentos, bool vencido, List<int> listaEstadosIgnorar, string ficheiro);

        #endregion
    }
}
