/*
 * Holds one row of text, integer, date and flag values as properties, built either with fixed
 * defaults or from a DataRow. The row constructor first applies those defaults and then overwrites
 * each property only when its column exists and is not DBNull, so partial queries work and NULL
 * never reaches the properties.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Alertas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        public DateTime dhData { get; set; }
        public string teResumo { get; set; }
        /// <summary>
        /// meConteudo is a separate text field from teResumo; both are copied verbatim and neither
        /// is derived from the other.
        /// </summary>
        public string meConteudo { get; set; }
        public int inCliente { get; set; }
        public bool loActivo { get; set; }
        public string teNatureza { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        /// <summary>
        /// dhData_Fim and dhAlarme are independent of dhData; no ordering between the three dates
        /// is enforced.
        /// </summary>
        public DateTime dhData_Fim { get; set; }
        /// <summary>
        /// teOperadores is a single string; if it holds several values, splitting them is left to
        /// the caller.
        /// </summary>
        public string teOperadores { get; set; }
        public DateTime dhAlarme { get; set; }
        public int byOrigem { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The three dates default to 1 January 1980 and loActivo to false, so an instance built
        /// without a row is inactive with fixed placeholder dates.
        /// </summary>
        public tbViaturas_Alertas_Model()
        {
            inCodigo = 0;
            teMatricula = "";
            dhData = DateTime.Parse("1980-01-01");
            teResumo = "";
            meConteudo = "";
            inCliente = 0;
            loActivo = false;
            teNatureza = "";
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            dhData_Fim = DateTime.Parse("1980-01-01");
            teOperadores = "";
            dhAlarme = DateTime.Parse("1980-01-01");
            byOrigem = 0;
        }

        /// <summary>
        /// Any column left out of the query or holding NULL keeps the value set by this().
        /// </summary>
        public tbViaturas_Alertas_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
            if (linha.Table.Columns.Contains("teMatricula") && linha["teMatricula"] != DBNull.Value) teMatricula = linha["teMatricula"].ToString();
            if (linha.Table.Columns.Contains("dhData") && linha["dhData"] != DBNull.Value) dhData = Convert.ToDateTime(linha["dhData"]);
            if (linha.Table.Columns.Contains("teResumo") && linha["teResumo"] != DBNull.Value) teResumo = linha["teResumo"].ToString();
            if (linha.Table.Columns.Contains("meConteudo") && linha["meConteudo"] != DBNull.Value) meConteudo = linha["meConteudo"].ToString();
            if (linha.Table.Columns.Contains("inCliente") && linha["inCliente"] != DBNull.Value) inCliente = Convert.ToInt32(linha["inCliente"]);
            // A bit column 1 becomes true via Convert.ToBoolean; a text value other than True or
            // False throws FormatException.
            if (linha.Table.Columns.Contains("loActivo") && linha["loActivo"] != DBNull.Value) loActivo = Convert.ToBoolean(linha["loActivo"]);
            if (linha.Table.Columns.Contains("teNatureza") && linha["teNatureza"] != DBNull.Value) teNatureza = linha["teNatureza"].ToString();
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inDocumento_Numero") && linha["inDocumento_Numero"] != DBNull.Value) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            if (linha.Table.Columns.Contains("dhData_Fim") && linha["dhData_Fim"] != DBNull.Value) dhData_Fim = Convert.ToDateTime(linha["dhData_Fim"]);
            if (linha.Table.Columns.Contains("teOperadores") && linha["teOperadores"] != DBNull.Value) teOperadores = linha["teOperadores"].ToString();
            if (linha.Table.Columns.Contains("dhAlarme") && linha["dhAlarme"] != DBNull.Value) dhAlarme = Convert.ToDateTime(linha["dhAlarme"]);
            // Convert.ToInt32 widens a tinyint column; a decimal value would be rounded to the
            // nearest even integer.
            if (linha.Table.Columns.Contains("byOrigem") && linha["byOrigem"] != DBNull.Value) byOrigem = Convert.ToInt32(linha["byOrigem"]);
        }
        #endregion
    }
}
