using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Relacionados_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArtigos_Relacionados_Model()
        {
        }

        public tbArtigos_Relacionados_Model(DataRow linha)
        {
        }
        #endregion
    }
}
