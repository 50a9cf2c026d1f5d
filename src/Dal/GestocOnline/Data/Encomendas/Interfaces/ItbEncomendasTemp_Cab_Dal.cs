/*
 * Declares the header side of temporary orders: filtered header reads, creation that returns the
 * new id through saiId, and deletion by header id, with errors in saiMensagem.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Encomendas;

namespace Dal.GestocOnline.Data.Encomendas.Interfaces
{
    internal interface ItbEncomendasTemp_Cab_Dal
    {
        #region Sql Querys

        List<tbEncomendasTemp_Cab_Model> DevolveRegistos(int idCabecalho, int idCliente, int idArmazem, string utilizador, string tipoDocumento, string ficheiro);

        bool NovoCabecalho(tbEncomendasTemp_Cab_Model cabecalhoModel, out int saiId, out string saiMensagem);

        bool ApagaRegisto(int idCabecalho, out string saiMensagem);

        #endregion
    }
}
