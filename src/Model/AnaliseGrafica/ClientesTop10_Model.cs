using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class ClientesTop10_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ClientesTop10_Model()
        {
        }

        public ClientesTop10_Model(DataRow linha)
        {
        }
        #endregion
    }
}
