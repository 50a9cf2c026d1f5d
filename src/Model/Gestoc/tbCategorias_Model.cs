/*
 * Reads two text columns and one int column from a DataRow into properties, replacing nulls with
 * empty strings or 0.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCategorias_Model
    {
        #region Propriedades
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbCategorias_Model(DataRow linha)
        {
            teCodigo = linha["teCodigo"] == DBNull.Value ? "" : linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            // Total comes straight from the row; nothing here counts or derives it.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
