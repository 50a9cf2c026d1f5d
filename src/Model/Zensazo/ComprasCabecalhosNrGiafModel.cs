using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasCabecalhosNrGiafModel
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ComprasCabecalhosNrGiafModel()
        {
        }

        public ComprasCabecalhosNrGiafModel(DataRow linha)
        {
        }
        #endregion
    }
}
