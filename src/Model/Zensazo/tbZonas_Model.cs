/*
 * Holds one record of byCodigo, teDescricao and Total, starting empty or read from a DataRow in
 * which byCodigo and Total must parse as int.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbZonas_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbZonas_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            Total = 0;
        }

        public tbZonas_Model(DataRow linha)
        {
            byCodigo = int.Parse(linha["byCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
