/*
 * Holds one row of integer codes, text teMatricula and teQuilometros, a decimal stock and twenty
 * generic text fields teCampo1 to teCampo20, plus a user and a date. The parameterless constructor
 * fills every string with an empty string and the date with 1 January 1980. The DataRow
 * constructor instead reads each column directly, so it requires all of them to exist in the
 * table.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_CatalogosArtigos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inArtigo { get; set; }
        public string teMatricula { get; set; }
        /// <summary>
        /// Kilometres are text, so a value is not parsed or range-checked here.
        /// </summary>
        public string teQuilometros { get; set; }
        /// <summary>
        /// Decimal, so a fractional stock such as 0.5 is kept exactly.
        /// </summary>
        public decimal nuStock { get; set; }
        /// <summary>
        /// teCampo1 to teCampo20 carry no type or meaning in this class; each is copied as text,
        /// and what each holds is decided by the code that writes and reads them.
        /// </summary>
        public string teCampo1 { get; set; }
        public string teCampo2 { get; set; }
        public string teCampo3 { get; set; }
        public string teCampo4 { get; set; }
        public string teCampo5 { get; set; }
        public string teCampo6 { get; set; }
        public string teCampo7 { get; set; }
        public string teCampo8 { get; set; }
        public string teCampo9 { get; set; }
        public string teCampo10 { get; set; }
        public string teCampo11 { get; set; }
        public string teCampo12 { get; set; }
        public string teCampo13 { get; set; }
        public string teCampo14 { get; set; }
        public string teCampo15 { get; set; }
        public string teCampo16 { get; set; }
        public string teCampo17 { get; set; }
        public string teCampo18 { get; set; }
        public string teCampo19 { get; set; }
        public string teCampo20 { get; set; }
        public string teUtilizador { get; set; }
        public DateTime dhData { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every generic field starts as an empty string, so callers can concatenate or compare
        /// them without null checks.
        /// </summary>
        public tbWebS_CatalogosArtigos_Model()
        {
            inCodigo = 0;
            inArtigo = 0;
            teMatricula = "";
            teQuilometros = "";
            nuStock = 0;
            teCampo1 = "";
            teCampo2 = "";
            teCampo3 = "";
            teCampo4 = "";
            teCampo5 = "";
            teCampo6 = "";
            teCampo7 = "";
            teCampo8 = "";
            teCampo9 = "";
            teCampo10 = "";
            teCampo11 = "";
            teCampo12 = "";
            teCampo13 = "";
            teCampo14 = "";
            teCampo15 = "";
            teCampo16 = "";
            teCampo17 = "";
            teCampo18 = "";
            teCampo19 = "";
            teCampo20 = "";
            teUtilizador = "";
            dhData = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// Not chained to this(): every property is assigned from the row, and any absent column
        /// throws ArgumentException before the object is complete.
        /// </summary>
        public tbWebS_CatalogosArtigos_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            teQuilometros = linha["teQuilometros"].ToString();
            // A NULL stock becomes an empty string via DBNull.ToString and decimal.Parse throws
            // FormatException; the text fields below just become empty.
            nuStock = decimal.Parse(linha["nuStock"].ToString());
            teCampo1 = linha["teCampo1"].ToString();
            teCampo2 = linha["teCampo2"].ToString();
            teCampo3 = linha["teCampo3"].ToString();
            teCampo4 = linha["teCampo4"].ToString();
            teCampo5 = linha["teCampo5"].ToString();
            teCampo6 = linha["teCampo6"].ToString();
            teCampo7 = linha["teCampo7"].ToString();
            teCampo8 = linha["teCampo8"].ToString();
            teCampo9 = linha["teCampo9"].ToString();
            teCampo10 = linha["teCampo10"].ToString();
            teCampo11 = linha["teCampo11"].ToString();
            teCampo12 = linha["teCampo12"].ToString();
            teCampo13 = linha["teCampo13"].ToString();
            teCampo14 = linha["teCampo14"].ToString();
            teCampo15 = linha["teCampo15"].ToString();
            teCampo16 = linha["teCampo16"].ToString();
            teCampo17 = linha["teCampo17"].ToString();
            teCampo18 = linha["teCampo18"].ToString();
            teCampo19 = linha["teCampo19"].ToString();
            teCampo20 = linha["teCampo20"].ToString();
            teUtilizador = linha["teUtilizador"].ToString();
            // dhData goes through current-culture text and back, keeping the value to the second
            // but not its fraction.
            dhData = DateTime.Parse(linha["dhData"].ToString());
        }
        #endregion
    }
}
