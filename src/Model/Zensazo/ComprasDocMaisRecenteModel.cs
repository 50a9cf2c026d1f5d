using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasDocMaisRecenteModel
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ComprasDocMaisRecenteModel()
        {
        }

        public ComprasDocMaisRecenteModel(DataRow linha)
        {
        }
        #endregion
    }
}
