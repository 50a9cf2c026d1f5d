/*
 * Holds inCodigo, teDescricao and Total from one DataRow, with DBNull mapped to 0 or an empty
 * string; Total must fit in an int or Convert.ToInt32 throws OverflowException.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbAvaliacoes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbAvaliacoes_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
