using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Classificacoes_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArtigos_Classificacoes_Model()
        {
        }

        public tbArtigos_Classificacoes_Model(DataRow linha)
        {
        }
        #endregion
    }
}
