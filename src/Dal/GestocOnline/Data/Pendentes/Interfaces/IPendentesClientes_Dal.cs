/*
 * Declares one query that lists client pending items, taking ficheiro and a list of document
 * codes.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Interfaces
{
    internal interface IPendentesClientes_Dal
    {
        #region Sql Querys

        List<PendentesClientes_Model> DevolveRegistos(string ficheiro, List<string> documentosGlboais);

        #endregion
    }
}
