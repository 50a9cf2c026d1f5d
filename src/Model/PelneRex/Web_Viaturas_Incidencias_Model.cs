/*
 * Holds a record with inRegisto, teMatricula, an inMotivo and teMotivo pair, observation text,
 * byOperador and a dhData timestamp, created either empty or from a DataRow. inMotivo and teMotivo
 * are taken from the row as given, with no check that they agree.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Web_Viaturas_Incidencias_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public string teMatricula { get; set; }
        public int inMotivo { get; set; }
        public string teMotivo { get; set; }
        public string teObservacoes { get; set; }
        public int byOperador { get; set; }
        public DateTime dhData { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Incidencias_Model()
        {
            inRegisto = 0;
            teMatricula = "";
            inMotivo = 0;
            teMotivo = "";
            teObservacoes = "";
            byOperador = 0;
            // The empty object gets midnight on 1980-01-01 as its date, not DateTime.MinValue.
            dhData = DateTime.Parse("1980-01-01");
        }

        public Web_Viaturas_Incidencias_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            inMotivo = int.Parse(linha["inMotivo"].ToString());
            teMotivo = linha["teMotivo"].ToString();
            teObservacoes = linha["teObservacoes"].ToString();
            byOperador = int.Parse(linha["byOperador"].ToString());
            // A DBNull dhData throws FormatException here instead of taking the 1980-01-01 default
            // that the other constructor sets.
            dhData = DateTime.Parse(linha["dhData"].ToString());
        }
        #endregion
    }
}
