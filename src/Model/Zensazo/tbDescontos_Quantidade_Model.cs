/*
 * Holds one row of two integer keys and two decimals, built as all zeros or from a DataRow in
 * which DBNull cells also become zero.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDescontos_Quantidade_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inDesconto { get; set; }
        public decimal nuQuantidade { get; set; }
        public decimal nuDesconto { get; set; }
        #endregion

        #region Construtores
        public tbDescontos_Quantidade_Model()
        {
            inCodigo = 0;
            inDesconto = 0;
            nuQuantidade = 0;
            nuDesconto = 0;
        }

        public tbDescontos_Quantidade_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inDesconto = linha["inDesconto"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDesconto"]);
            // Convert.ToDecimal keeps a decimal cell exact, while a double cell is rounded to at
            // most 15 significant digits; the literal 0 in the DBNull branch is widened to
            // decimal.
            nuQuantidade = linha["nuQuantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuQuantidade"]);
            nuDesconto = linha["nuDesconto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto"]);
        }
        #endregion
    }
}
