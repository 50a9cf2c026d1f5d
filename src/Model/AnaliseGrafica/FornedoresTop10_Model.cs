/*
 * Holds one supplier's number, name and total, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class FornedoresTop10_Model
    {
        #region Propriedades
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        public decimal moTotal { get; set; }
        #endregion

        #region Construtores
        public FornedoresTop10_Model(DataRow linha)
        {
            // A NULL number or total becomes 0 and a NULL name becomes an empty string; a text
            // total that is not numeric makes Convert.ToDecimal throw FormatException.
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            moTotal = linha["moTotal"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal"]);
        }
        #endregion
    }
}
