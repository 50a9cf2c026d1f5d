/*
 * Holds a code, a designation and a Total count, built either with defaults or from a DataRow
 * whose nulls map to those same defaults.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbEtiquetas_Tipo_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbEtiquetas_Tipo_Model()
        {
            inCodigo = 0;
            teDesignacao = "";
            Total = 0;
        }

        /// <summary>
        /// A null inCodigo or Total becomes 0. teDesignacao is read with ToString, so a null there
        /// gives empty text rather than null.
        /// </summary>
        public tbEtiquetas_Tipo_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDesignacao = linha["teDesignacao"].ToString();
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
