/*
 * Declares the line side of temporary orders, keyed by header id. Reads take an array of nullable
 * line ids, and the add, change and remove operations report through saiMensagem.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Encomendas;

namespace Dal.GestocOnline.Data.Encomendas.Interfaces
{
    internal interface ItbEncomendasTemp_Lin_Dal
    {
        #region Sql Querys

        List<tbEncomendasTemp_Lin_Model> DevolveRegistos(int idCabecalho, int?[] idLinha, string ficheiro);

        bool NovaLinha(tbEncomendasTemp_Lin_Model linhaModel, out string saiMensagem);

        bool RemoveLinha(int idCabecalho, int idLinha, out string saiMensagem);

        bool AlteraLinha(tbEncomendasTemp_Lin_Model linhaModel, out string saiMensagem);

        #endregion
    }
}
