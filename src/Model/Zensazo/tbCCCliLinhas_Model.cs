using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliLinhas_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCCCliLinhas_Model()
        {
        }

        public tbCCCliLinhas_Model(DataRow linha)
        {
        }
        #endregion
    }
}
