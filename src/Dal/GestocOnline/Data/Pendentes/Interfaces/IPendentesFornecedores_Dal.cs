/*
 * Declares one query that lists supplier pending items as PendentesFornecedores_Model for the
 * given ficheiro.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Interfaces
{
    internal interface IPendentesFornecedores_Dal
    {
        #region Sql Querys

        List<PendentesFornecedores_Model> DevolveRegistos(string ficheiro);

        #endregion
    }
}
