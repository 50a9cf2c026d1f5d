/*
 * Holds one workshop message tied to a client and to a document number and type text, with
 * operator, subject, body, type code, read and accepted flags, and a Total. It is filled blank or
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Mensagens_Oficina_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inCliente { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public DateTime dhData { get; set; }
        public int byOperador { get; set; }
        public string teMensagem_Assunto { get; set; }
        public string teMensagem { get; set; }
        /// <summary>
        /// inTipo is a plain integer code, and its values are not checked here.
        /// </summary>
        public int inTipo { get; set; }
        /// <summary>
        /// loLida and loAceite are independent, so a message can be marked accepted while still
        /// unread.
        /// </summary>
        public bool loLida { get; set; }
        public bool loAceite { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Mensagens_Oficina_Model()
        {
            inCodigo = 0;
            inCliente = 0;
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            dhData = DateTime.Parse("1980-01-01");
            byOperador = 0;
            teMensagem_Assunto = "";
            teMensagem = "";
            inTipo = 0;
            loLida = false;
            loAceite = false;
            Total = 0;
        }

        public tbWeb_Mensagens_Oficina_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inCliente = int.Parse(linha["inCliente"].ToString());
            // The document is identified by two columns: an integer number and a type text. The
            // number must be a non-null whole value for int.Parse, while the type text may be
            // DBNull and then becomes empty.
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            dhData = DateTime.Parse(linha["dhData"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            teMensagem_Assunto = linha["teMensagem_Assunto"].ToString();
            teMensagem = linha["teMensagem"].ToString();
            inTipo = int.Parse(linha["inTipo"].ToString());
            loLida = Convert.ToBoolean(linha["loLida"]);
            loAceite = Convert.ToBoolean(linha["loAceite"]);
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
