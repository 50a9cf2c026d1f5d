using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class ClientesTop10Comparativo_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ClientesTop10Comparativo_Model()
        {
        }

        public ClientesTop10Comparativo_Model(DataRow linha)
        {
        }
        #endregion
    }
}
