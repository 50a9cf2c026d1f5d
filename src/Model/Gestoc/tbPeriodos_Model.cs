/*
 * Holds a code, an integer inValor and a designation, built either with defaults or from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbPeriodos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inValor { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public tbPeriodos_Model()
        {
            inCodigo = 0;
            inValor = 0;
            teDesignacao = "";
        }

        /// <summary>
        /// There is no DBNull test here. A null inCodigo or inValor makes Convert throw
        /// InvalidCastException, while a null teDesignacao becomes empty text.
        /// </summary>
        public tbPeriodos_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inValor = Convert.ToInt32(linha["inValor"]);
            teDesignacao = linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
