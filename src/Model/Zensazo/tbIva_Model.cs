using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbIva_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public decimal nuTaxa { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbIva_Model()
        {
            byCodigo = 0;
            nuTaxa = 0;
            teDescricao = "";
            Total = 0;
        }

        public tbIva_Model(DataRow linha)
        {
            byCodigo = Convert.ToInt32(linha["byCodigo"]);
            nuTaxa = Convert.ToDecimal(linha["nuTaxa"]);
            teDescricao = linha["teDescricao"].ToString();
            // Total is read like a table column, so the source row must contain a column named
            // Total. Otherwise the indexer throws ArgumentException, and DBNull throws
            // InvalidCastException.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
