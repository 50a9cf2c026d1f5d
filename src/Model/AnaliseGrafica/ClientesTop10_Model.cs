/*
 * Holds one client's number, name and total, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class ClientesTop10_Model
    {
        #region Propriedades
        public int inCliente { get; set; }
        public string teNome { get; set; }
        public decimal moTotal { get; set; }
        #endregion

        #region Construtores
        public ClientesTop10_Model(DataRow linha)
        {
            // Each column is compared with DBNull.Value and replaced by 0 or an empty string when
            // NULL, so a NULL client number or total reads as 0.
            inCliente = linha["inCliente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCliente"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            moTotal = linha["moTotal"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal"]);
        }
        #endregion
    }
}
