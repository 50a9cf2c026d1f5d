/*
 * Copies one row of seven columns, one int and six strings, into properties, turning each null
 * into 0 or an empty string. There is no parameterless constructor, so an instance always comes
 * from a row.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCatalogos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teReferencia1 { get; set; }
        public string teReferencia2 { get; set; }
        public string teReferencia3 { get; set; }
        public string teReferencia4 { get; set; }
        public string teReferencia5 { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbCatalogos_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            // The five numbered text columns are read one by one in the same way. Adding another
            // means a new property and a new line here, and the row must then carry that column
            // too.
            teReferencia1 = linha["teReferencia1"] == DBNull.Value ? "" : linha["teReferencia1"].ToString();
            teReferencia2 = linha["teReferencia2"] == DBNull.Value ? "" : linha["teReferencia2"].ToString();
            teReferencia3 = linha["teReferencia3"] == DBNull.Value ? "" : linha["teReferencia3"].ToString();
            teReferencia4 = linha["teReferencia4"] == DBNull.Value ? "" : linha["teReferencia4"].ToString();
            teReferencia5 = linha["teReferencia5"] == DBNull.Value ? "" : linha["teReferencia5"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
        }
        #endregion
    }
}
