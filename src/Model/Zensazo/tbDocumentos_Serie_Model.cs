/*
 * Holds one series row with inNumerador, byFilial and four text values, either blank or copied
 * from a DataRow with identically named columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDocumentos_Serie_Model
    {
        #region Propriedades
        public int inNumerador { get; set; }
        public string teDocumento { get; set; }
        public string teEntidade_Tipo { get; set; }
        public int byFilial { get; set; }
        public string teSerie { get; set; }
        public string teSerie_Estado { get; set; }
        #endregion

        #region Construtores
        public tbDocumentos_Serie_Model()
        {
            inNumerador = 0;
            teDocumento = "";
            teEntidade_Tipo = "";
            byFilial = 0;
            teSerie = "";
            teSerie_Estado = "";
        }

        public tbDocumentos_Serie_Model(DataRow linha)
        {
            // Only the two integer columns are checked for DBNull, since Convert.ToInt32 throws
            // InvalidCastException on it. The text columns rely on DBNull.ToString returning an
            // empty string, so every property ends up non-null.
            inNumerador = linha["inNumerador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumerador"]);
            teDocumento = linha["teDocumento"].ToString();
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            teSerie = linha["teSerie"].ToString();
            teSerie_Estado = linha["teSerie_Estado"].ToString();
        }
        #endregion
    }
}
