using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCatalogos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCatalogos_Model()
        {
        }

        public tbCatalogos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
