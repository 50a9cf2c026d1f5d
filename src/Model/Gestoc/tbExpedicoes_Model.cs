/*
 * Holds a code, a description and a Total count, built either with defaults or from a DataRow
 * whose nulls map to those same defaults.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbExpedicoes_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbExpedicoes_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            Total = 0;
        }

        /// <summary>
        /// A null byCodigo or Total becomes 0. teDescricao uses ToString, so a null gives empty
        /// text and the property is never null.
        /// </summary>
        public tbExpedicoes_Model(DataRow linha)
        {
            byCodigo = linha["byCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
