/*
 * Declares one query that lists guide headers for a set of document types and a byFilial value,
 * against ficheiro.
 */
using System.Collections.Generic;
using Dal.MonitorGS.Model;

namespace Dal.MonitorGS.Data.Interfaces
{
    internal interface ICabecalhosGuiasDal
    {
        #region Sql Querys

        List<CabecalhosGuiasModel> DevolveGuias(List<string> tiposDocumento, int byFilial, string ficheiro);

        #endregion
    }
}
