/*
 * Wraps one DataRow's two columns as an int and a string, with 0 and an empty string standing in
 * for database nulls.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCanal_Venda_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Both columns must be present in the row's table; a missing name throws
        /// ArgumentException.
        /// </summary>
        public tbCanal_Venda_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
        }
        #endregion
    }
}
