/*
 * Holds one day with its document count and total, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class DocumentosClientesUltimos15Dias_Model
    {
        #region Propriedades
        public DateTime dhData { get; set; }
        public int inDocumentos { get; set; }
        public decimal moTotal { get; set; }
        #endregion

        #region Construtores
        public DocumentosClientesUltimos15Dias_Model(DataRow linha)
        {
            // A NULL date becomes a fixed early date parsed from text, not DateTime.MinValue as in
            // the agenda models, and a NULL count or total becomes 0.
            dhData = linha["dhData"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData"]);
            inDocumentos = linha["inDocumentos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumentos"]);
            moTotal = linha["moTotal"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal"]);
        }
        #endregion
    }
}
