/*
 * Declares one query that returns a TotaisVendedores_Model summary for a date range and a list of
 * document codes, against ficheiro.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Interfaces
{
    internal interface ITotaisVendedores_Dal
    {
        #region Sql Querys

        TotaisVendedores_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, List<string> documentos, string ficheiro);

        #endregion
    }
}
