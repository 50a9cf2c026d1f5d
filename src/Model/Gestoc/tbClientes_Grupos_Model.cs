using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbClientes_Grupos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbClientes_Grupos_Model()
        {
        }

        public tbClientes_Grupos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
