using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliHistoricoAcumulados_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCCCliHistoricoAcumulados_Model()
        {
        }

        public tbCCCliHistoricoAcumulados_Model(DataRow linha)
        {
        }
        #endregion
    }
}
