/*
 * Holds one row with a code, teMatricula, a date, teDocumento_Tipo and a number, created blank or
 * from a DataRow with matching columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDossier_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        public DateTime dhData { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        #endregion

        #region Construtores
        public tbDossier_Model()
        {
            inCodigo = 0;
            teMatricula = "";
            dhData = new DateTime(1900, 1, 1);
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
        }

        public tbDossier_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teMatricula = linha["teMatricula"].ToString();
            // A DBNull date becomes 1 January 1900, the value the parameterless constructor sets.
            // Code that checks for an unset date has to compare against that value, not
            // DateTime.MinValue.
            dhData = linha["dhData"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
        }
        #endregion
    }
}
