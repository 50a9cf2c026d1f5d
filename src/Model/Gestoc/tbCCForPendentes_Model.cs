/*
 * Holds one record's values as 24 typed, settable properties. The parameterless constructor fills
 * them with fixed defaults, and the DataRow constructor copies them from a row by column name.
 * Both constructors use the same fallbacks: 0 for numbers, false for flags, an empty string for
 * text and 1 January 1980 for dates. As a result, a database null and an object that was never
 * loaded look alike. Each column is converted with the Convert class, so the row must carry every
 * one of the 24 named columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCCForPendentes_Model
    {
        #region Propriedades
        public int byFilial { get; set; }
        public int bySeccao { get; set; }
        public int byTipo { get; set; }
        /// <summary>
        /// The three dates fall back to 1 January 1980 rather than DateTime.MinValue, so a missing
        /// date shows up as that value and any test for "no date" has to compare with it.
        /// </summary>
        public DateTime dhDatEmissao { get; set; }
        public DateTime dhDatVencimento { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public int inDocNumero { get; set; }
        public int inFornecedor { get; set; }
        public int inMoeda { get; set; }
        public int inOrdem { get; set; }
        public bool loLetras { get; set; }
        public bool loPredatados { get; set; }
        public bool loSeleccionado { get; set; }
        public decimal moLiquido { get; set; }
        public decimal moPago { get; set; }
        public decimal moPendente { get; set; }
        public decimal moValor { get; set; }
        public double nuCambio { get; set; }
        public string teConta { get; set; }
        public string teDescricao { get; set; }
        public string teDocNumExterno { get; set; }
        public string teDocTipo { get; set; }
        public string teDocumentos_Liquidacao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Assigns each property the same value the DataRow constructor uses for a database null,
        /// so a fresh object matches a row in which every column is null.
        /// </summary>
        public tbCCForPendentes_Model()
        {
            byFilial = 0;
            bySeccao = 0;
            byTipo = 0;
            // DateTime.Parse runs on every construction and yields midnight with Kind Unspecified.
            dhDatEmissao = DateTime.Parse("1980-01-01");
            dhDatVencimento = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            inDocNumero = 0;
            inFornecedor = 0;
            inMoeda = 0;
            inOrdem = 0;
            loLetras = false;
            loPredatados = false;
            loSeleccionado = false;
            moLiquido = 0;
            moPago = 0;
            moPendente = 0;
            moValor = 0;
            nuCambio = 0;
            teConta = "";
            teDescricao = "";
            teDocNumExterno = "";
            teDocTipo = "";
            teDocumentos_Liquidacao = "";
            Total = 0;
        }

        /// <summary>
        /// Each column is compared with DBNull.Value before conversion, because Convert.ToInt32 and
        /// its siblings throw InvalidCastException on DBNull. Indexing a column name the row's
        /// table lacks throws ArgumentException, and a value Convert cannot handle also throws, so
        /// either failure leaves the constructor and no object is returned.
        /// </summary>
        public tbCCForPendentes_Model(DataRow linha)
        {
            // Convert.ToInt32 rounds a fractional value half to even, so 2.5 becomes 2 and 3.5
            // becomes 4, and it throws OverflowException outside the int range.
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            bySeccao = linha["bySeccao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["bySeccao"]);
            byTipo = linha["byTipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byTipo"]);
            dhDatEmissao = linha["dhDatEmissao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhDatEmissao"]);
            dhDatVencimento = linha["dhDatVencimento"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhDatVencimento"]);
            dhData_Execucao = linha["dhData_Execucao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Execucao"]);
            inDocNumero = linha["inDocNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocNumero"]);
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            inMoeda = linha["inMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMoeda"]);
            inOrdem = linha["inOrdem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inOrdem"]);
            // Convert.ToBoolean maps any nonzero number to true and zero to false. Text must read
            // True or False, in any case, or it throws FormatException.
            loLetras = linha["loLetras"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLetras"]);
            loPredatados = linha["loPredatados"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPredatados"]);
            loSeleccionado = linha["loSeleccionado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loSeleccionado"]);
            moLiquido = linha["moLiquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moLiquido"]);
            moPago = linha["moPago"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPago"]);
            moPendente = linha["moPendente"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPendente"]);
            moValor = linha["moValor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor"]);
            nuCambio = linha["nuCambio"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuCambio"]);
            // Text columns go through ToString, so a non-string value is kept in its default text
            // form; for example, the number 42 becomes "42".
            teConta = linha["teConta"] == DBNull.Value ? "" : linha["teConta"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            teDocNumExterno = linha["teDocNumExterno"] == DBNull.Value ? "" : linha["teDocNumExterno"].ToString();
            teDocTipo = linha["teDocTipo"] == DBNull.Value ? "" : linha["teDocTipo"].ToString();
            teDocumentos_Liquidacao = linha["teDocumentos_Liquidacao"] == DBNull.Value ? "" : linha["teDocumentos_Liquidacao"].ToString();
            // Total is read from the row like any other column; nothing here computes it from the
            // other values.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
