/*
 * Holds a code, a description, a zone code and a Total count, either zeroed or read from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbSubZonas_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int byZona { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbSubZonas_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            byZona = 0;
            Total = 0;
        }

        public tbSubZonas_Model(DataRow linha)
        {
            byCodigo = Convert.ToInt32(linha["byCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            byZona = Convert.ToInt32(linha["byZona"]);
            // Unlike tbSubFamilias_Model, Total is read from the row itself, so the row must carry
            // a Total column.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
