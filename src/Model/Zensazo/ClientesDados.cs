using System;
using System.Data;

namespace Model.Zensazo
{
    public class ClientesDados
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ClientesDados()
        {
        }

        public ClientesDados(DataRow linha)
        {
        }
        #endregion
    }
}
