using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class FornedoresTop10Comparativo_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public FornedoresTop10Comparativo_Model()
        {
        }

        public FornedoresTop10Comparativo_Model(DataRow linha)
        {
        }
        #endregion
    }
}
