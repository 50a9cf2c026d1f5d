using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCanal_Venda_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCanal_Venda_Model()
        {
        }

        public tbCanal_Venda_Model(DataRow linha)
        {
        }
        #endregion
    }
}
