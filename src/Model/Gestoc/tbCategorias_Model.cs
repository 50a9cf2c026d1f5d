using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCategorias_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCategorias_Model()
        {
        }

        public tbCategorias_Model(DataRow linha)
        {
        }
        #endregion
    }
}
