/*
 * Holds an integer code and a designation, read straight from two DataRow columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Estados_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Estados_Model()
        {
            inCodigo = 0;
            teDesignacao = "";
        }

        /// <summary>
        /// Both columns must exist and inCodigo must be non-null, since DBNull becomes an empty
        /// string and int.Parse then throws FormatException.
        /// </summary>
        public tbViaturas_Estados_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
