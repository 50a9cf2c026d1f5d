using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCentros_Custo_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCentros_Custo_Model()
        {
        }

        public tbCentros_Custo_Model(DataRow linha)
        {
        }
        #endregion
    }
}
