/*
 * Declares one query that returns a single Recebimentos_Model for a date range and seller id,
 * against ficheiro.
 */
using System;
using Dal.GestocOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Interfaces
{
    internal interface IRecebimentos_Dal
    {
        #region Sql Querys

        Recebimentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor, string ficheiro);

        #endregion
    }
}
