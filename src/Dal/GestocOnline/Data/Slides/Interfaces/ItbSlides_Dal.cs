/*
 * Declares create, read, update and delete for tbSlides_Model records. Writes return a bool with
 * saiMensagem, and NovoRegisto also hands back the new record's id through saiId.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Slides;

namespace Dal.GestocOnline.Data.Slides.Interfaces
{
    public interface ItbSlides_Dal
    {
        #region Sql Querys

        bool AlteraRegisto(tbSlides_Model documentacao, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        List<tbSlides_Model> DevolveRegistos(int id, string nome);
        tbSlides_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbSlides_Model documentacao, out string saiMensagem, out int saiId);

        #endregion
    }
}
