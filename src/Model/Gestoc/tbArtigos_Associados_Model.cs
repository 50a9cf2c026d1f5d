using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Associados_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArtigos_Associados_Model()
        {
        }

        public tbArtigos_Associados_Model(DataRow linha)
        {
        }
        #endregion
    }
}
