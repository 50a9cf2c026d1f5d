using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbClientes_Contactos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbClientes_Contactos_Model()
        {
        }

        public tbClientes_Contactos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
