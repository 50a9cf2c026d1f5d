/*
 * Holds one message between two operators, with subject, body, read flag, sent date and alarm
 * date, filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Mensagens_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        /// <summary>
        /// Sender and recipient are separate integer codes, and nothing stops them from being
        /// equal.
        /// </summary>
        public int byOperador_Envio { get; set; }
        public int byOperador_Destino { get; set; }
        public string teAssunto { get; set; }
        public string teMensagem { get; set; }
        public bool loLida { get; set; }
        public DateTime dhData { get; set; }
        public DateTime dhDataAlarme { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Mensagens_Model()
        {
            inCodigo = 0;
            byOperador_Envio = 0;
            byOperador_Destino = 0;
            teAssunto = "";
            teMensagem = "";
            loLida = false;
            dhData = DateTime.Parse("1980-01-01");
            // A blank message has both dates equal, so its alarm date is not after its sent date.
            dhDataAlarme = DateTime.Parse("1980-01-01");
        }

        public tbWeb_Mensagens_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            byOperador_Envio = int.Parse(linha["byOperador_Envio"].ToString());
            byOperador_Destino = int.Parse(linha["byOperador_Destino"].ToString());
            teAssunto = linha["teAssunto"].ToString();
            teMensagem = linha["teMensagem"].ToString();
            // loLida accepts a bool or a numeric column, where non-zero means read. DBNull throws
            // InvalidCastException.
            loLida = Convert.ToBoolean(linha["loLida"]);
            dhData = DateTime.Parse(linha["dhData"].ToString());
            dhDataAlarme = DateTime.Parse(linha["dhDataAlarme"].ToString());
        }
        #endregion
    }
}
