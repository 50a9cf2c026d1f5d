/*
 * Reads one DataRow into a contact object holding inCodigo, inCliente and three text fields. NULL
 * integers become 0 and NULL text becomes an empty string.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbClientes_Contactos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inCliente { get; set; }
        public string teNome { get; set; }
        public string teTelefone { get; set; }
        public string teEmail { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The DataRow indexer throws ArgumentException when the row's table lacks a column, so the
        /// row must supply all five names exactly.
        /// </summary>
        public tbClientes_Contactos_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inCliente = linha["inCliente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCliente"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teTelefone = linha["teTelefone"] == DBNull.Value ? "" : linha["teTelefone"].ToString();
            teEmail = linha["teEmail"] == DBNull.Value ? "" : linha["teEmail"].ToString();
        }
        #endregion
    }
}
