/*
 * Declares create, read, update and delete for tbTipoAnexo_Model records. Writes return a bool
 * with saiMensagem, and NovoRegisto also hands back the new record's id through saiId.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Dal.GestocOnline.Data.TipoAnexos.Interfaces
{
    public interface ItbTipoAnexos_Dal
    {
        #region Sql Querys

        bool AlteraRegisto(tbTipoAnexo_Model documentacao, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        List<tbTipoAnexo_Model> DevolveRegistos(int id, string nome);
        tbTipoAnexo_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbTipoAnexo_Model documentacao, out string saiMensagem, out int saiId);

        #endregion
    }
}
