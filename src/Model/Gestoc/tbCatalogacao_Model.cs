using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCatalogacao_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCatalogacao_Model()
        {
        }

        public tbCatalogacao_Model(DataRow linha)
        {
        }
        #endregion
    }
}
