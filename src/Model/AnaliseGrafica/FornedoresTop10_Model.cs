using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class FornedoresTop10_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public FornedoresTop10_Model()
        {
        }

        public FornedoresTop10_Model(DataRow linha)
        {
        }
        #endregion
    }
}
