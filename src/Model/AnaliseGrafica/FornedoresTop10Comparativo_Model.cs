/*
 * Holds a supplier's number and name with two totals, moTotal_Atual and moTotal_Anterior, read
 * side by side from one DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class FornedoresTop10Comparativo_Model
    {
        #region Propriedades
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        public decimal moTotal_Atual { get; set; }
        public decimal moTotal_Anterior { get; set; }
        #endregion

        #region Construtores
        public FornedoresTop10Comparativo_Model(DataRow linha)
        {
            // Every NULL column is replaced, the number and both totals by 0 and the name by an
            // empty string; no difference between the two totals is computed here.
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            moTotal_Atual = linha["moTotal_Atual"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Atual"]);
            moTotal_Anterior = linha["moTotal_Anterior"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Anterior"]);
        }
        #endregion
    }
}
