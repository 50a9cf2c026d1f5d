using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Classificacoes_ModelAutoComplete
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArtigos_Classificacoes_ModelAutoComplete()
        {
        }

        public tbArtigos_Classificacoes_ModelAutoComplete(DataRow linha)
        {
        }
        #endregion
    }
}
