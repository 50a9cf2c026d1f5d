using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCompras_Fornecedores
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbCompras_Fornecedores()
        {
        }

        public tbCompras_Fornecedores(DataRow linha)
        {
        }
        #endregion
    }
}
