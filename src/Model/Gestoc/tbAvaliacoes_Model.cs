using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbAvaliacoes_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbAvaliacoes_Model()
        {
        }

        public tbAvaliacoes_Model(DataRow linha)
        {
        }
        #endregion
    }
}
