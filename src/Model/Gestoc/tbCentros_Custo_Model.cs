/*
 * Holds one DataRow's int column and text column as properties, with database nulls read as 0 and
 * an empty string.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCentros_Custo_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// A column missing from the row's table throws ArgumentException, and no object is
        /// returned.
        /// </summary>
        public tbCentros_Custo_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
        }
        #endregion
    }
}
