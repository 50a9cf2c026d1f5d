/*
 * Reads one DataRow into a three-property object. It has no parameterless constructor, so
 * instances come only from a row.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliHistoricoAcumulados_Model
    {
        #region Propriedades
        public string teDocTipo { get; set; }
        public decimal Acumulado { get; set; }
        public DateTime UltimaData { get; set; }
        #endregion

        #region Construtores
        public tbCCCliHistoricoAcumulados_Model(DataRow linha)
        {
            teDocTipo = linha["teDocTipo"] == DBNull.Value ? "" : linha["teDocTipo"].ToString();
            Acumulado = linha["Acumulado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Acumulado"]);
            // A NULL UltimaData becomes 1980-01-01, so a stored date of that day reads the same as
            // NULL.
            UltimaData = linha["UltimaData"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["UltimaData"]);
        }
        #endregion
    }
}
