using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbActividades_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbActividades_Model()
        {
        }

        public tbActividades_Model(DataRow linha)
        {
        }
        #endregion
    }
}
