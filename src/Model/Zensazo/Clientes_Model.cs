using System;
using System.Data;

namespace Model.Zensazo
{
    public class Clientes_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public Clientes_Model()
        {
        }

        public Clientes_Model(DataRow linha)
        {
        }
        #endregion
    }
}
