/*
 * Holds one standard sub-family with its parent standard family code, a text code, a description
 * and a Total count, filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_SubFamiliasStd_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inFamiliaStd { get; set; }
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teUtilizador { get; set; }
        public DateTime dhData { get; set; }
        /// <summary>
        /// Total is read from the row like any other column, so the row must provide it. The class
        /// keeps no link between Total and the other fields.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbWebS_SubFamiliasStd_Model()
        {
            inCodigo = 0;
            inFamiliaStd = 0;
            teCodigo = "";
            teDescricao = "";
            teUtilizador = "";
            dhData = DateTime.Parse("1980-01-01");
            Total = 0;
        }

        public tbWebS_SubFamiliasStd_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inFamiliaStd = int.Parse(linha["inFamiliaStd"].ToString());
            teCodigo = linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            teUtilizador = linha["teUtilizador"].ToString();
            dhData = DateTime.Parse(linha["dhData"].ToString());
            // A DBNull or fractional Total makes int.Parse throw FormatException.
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
