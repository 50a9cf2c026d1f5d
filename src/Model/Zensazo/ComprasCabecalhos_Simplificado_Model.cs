using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasCabecalhos_Simplificado_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public ComprasCabecalhos_Simplificado_Model()
        {
        }

        public ComprasCabecalhos_Simplificado_Model(DataRow linha)
        {
        }
        #endregion
    }
}
