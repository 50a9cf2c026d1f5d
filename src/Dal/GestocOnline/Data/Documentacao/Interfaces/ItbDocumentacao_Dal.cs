/*
 * Declares create, read, update and delete for tbDocumentacao_Model records. Writes return a bool
 * with saiMensagem, and NovoRegisto also hands back the new record's id through saiId.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Documentacao;

namespace Dal.GestocOnline.Data.Documentacao.Interfaces
{
    public interface ItbDocumentacao_Dal
    {
        #region Sql Querys

        bool AlteraRegisto(tbDocumentacao_Model documentacao, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        List<tbDocumentacao_Model> DevolveRegistos(int id, string nome);
        tbDocumentacao_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbDocumentacao_Model documentacao, out string saiMensagem, out int saiId);

        #endregion
    }
}
