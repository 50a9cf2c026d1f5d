/*
 * Wraps the ReferenciaFornecedor column of a DataRow in an object with one string property.
 */
using System;
using System.Data;

namespace Model.MonitorGuias
{
    public class Fornecedor_Model
    {
        #region Propriedades
        public string ReferenciaFornecedor { get; set; }
        #endregion

        #region Construtores
        public Fornecedor_Model(DataRow linha)
        {
            // A DBNull value becomes an empty string through ToString.
            ReferenciaFornecedor = linha["ReferenciaFornecedor"].ToString();
        }
        #endregion
    }
}
