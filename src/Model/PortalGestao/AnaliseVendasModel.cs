/*
 * Holds a Familia name with a decimal Quantidade and Total, built either zeroed or from a DataRow.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseVendasModel
    {
        #region Propriedades
        public string Familia { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public AnaliseVendasModel()
        {
            Familia = "";
            Quantidade = 0;
            Total = 0;
        }

        public AnaliseVendasModel(DataRow linha)
        {
            Familia = linha["Familia"].ToString();
            // Quantidade is a decimal, so fractional amounts such as 2.5 are kept. DBNull becomes
            // 0.
            Quantidade = linha["Quantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Quantidade"]);
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Total"]);
        }
        #endregion
    }
}
