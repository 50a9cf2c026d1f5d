/*
 * Represents one entry in a proposal state history: a code, document number and type, a state
 * number, a date, an operator id and observation text. The DataRow constructor chains to the
 * parameterless one so every field starts at 0, an empty string or midnight of 1980-01-01. It then
 * copies each column only when the table has it and the value is not DBNull.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViatura_Propostas_Estados_Historico_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        /// <summary>
        /// Held as a plain int filled from its column; the class attaches no meaning to particular
        /// values and checks no range.
        /// </summary>
        public int inEstado { get; set; }
        public DateTime dhData { get; set; }
        public int byOperador { get; set; }
        public string teObservacoes { get; set; }
        #endregion

        #region Construtores
        public tbViatura_Propostas_Estados_Historico_Model()
        {
            inCodigo = 0;
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            inEstado = 0;
            // DateTime.Parse turns this year-month-day text into midnight with Kind Unspecified;
            // it remains the value whenever the row has no usable dhData.
            dhData = DateTime.Parse("1980-01-01");
            byOperador = 0;
            teObservacoes = "";
        }

        /// <summary>
        /// If any conversion throws, for example a text "abc" in inEstado causing FormatException,
        /// the constructor throws and no history object is returned.
        /// </summary>
        public tbViatura_Propostas_Estados_Historico_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
            if (linha.Table.Columns.Contains("inDocumento_Numero") && linha["inDocumento_Numero"] != DBNull.Value) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inEstado") && linha["inEstado"] != DBNull.Value) inEstado = Convert.ToInt32(linha["inEstado"]);
            if (linha.Table.Columns.Contains("dhData") && linha["dhData"] != DBNull.Value) dhData = Convert.ToDateTime(linha["dhData"]);
            if (linha.Table.Columns.Contains("byOperador") && linha["byOperador"] != DBNull.Value) byOperador = Convert.ToInt32(linha["byOperador"]);
            // A null observation stays as the empty string from the default constructor, so the
            // field is never null after construction.
            if (linha.Table.Columns.Contains("teObservacoes") && linha["teObservacoes"] != DBNull.Value) teObservacoes = linha["teObservacoes"].ToString();
        }
        #endregion
    }
}
