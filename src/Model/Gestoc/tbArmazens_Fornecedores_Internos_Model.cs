using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArmazens_Fornecedores_Internos_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public tbArmazens_Fornecedores_Internos_Model()
        {
        }

        public tbArmazens_Fornecedores_Internos_Model(DataRow linha)
        {
        }
        #endregion
    }
}
