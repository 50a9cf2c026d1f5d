/*
 * Holds a message text with its code, an inMotivo code and a Total integer, parsed directly from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Propostas_SMS_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inMotivo { get; set; }
        public string teMensagem { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Propostas_SMS_Model()
        {
            inCodigo = 0;
            inMotivo = 0;
            teMensagem = "";
            Total = 0;
        }

        /// <summary>
        /// inCodigo, inMotivo and Total must all be present and non-null, or the indexer or
        /// int.Parse throws; a NULL teMensagem becomes empty.
        /// </summary>
        public tbViaturas_Propostas_SMS_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inMotivo = int.Parse(linha["inMotivo"].ToString());
            teMensagem = linha["teMensagem"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
