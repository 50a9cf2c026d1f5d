/*
 * Holds a route's inCodigo, teDescricao and teFilial, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Rota_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teFilial { get; set; }
        #endregion

        #region Construtores
        public Rota_Model(DataRow linha)
        {
            // inCodigo is parsed from the column's text, so a DBNull, which gives "", throws
            // FormatException.
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            teFilial = linha["teFilial"].ToString();
        }
        #endregion
    }
}
