using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Grupos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArtigos_Grupos_Model()
        {
        }

        public tbArtigos_Grupos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
