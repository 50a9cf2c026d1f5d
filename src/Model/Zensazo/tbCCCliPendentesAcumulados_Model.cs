using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliPendentesAcumulados_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCCCliPendentesAcumulados_Model()
        {
        }

        public tbCCCliPendentesAcumulados_Model(DataRow linha)
        {
        }
        #endregion
    }
}
