using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCabecalhos_Servicos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCabecalhos_Servicos_Model()
        {
        }

        public tbCabecalhos_Servicos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
