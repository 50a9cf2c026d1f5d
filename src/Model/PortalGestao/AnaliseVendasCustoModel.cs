/*
 * Holds Vendas, Custo and Margem decimals for one Familia, built either zeroed or from a DataRow
 * where DBNull numbers become 0.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseVendasCustoModel
    {
        #region Propriedades
        public string Familia { get; set; }
        public decimal Vendas { get; set; }
        public decimal Custo { get; set; }
        public decimal Margem { get; set; }
        #endregion

        #region Construtores
        public AnaliseVendasCustoModel()
        {
            Familia = "";
            Vendas = 0;
            Custo = 0;
            Margem = 0;
        }

        public AnaliseVendasCustoModel(DataRow linha)
        {
            Familia = linha["Familia"].ToString();
            Vendas = linha["Vendas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Vendas"]);
            Custo = linha["Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Custo"]);
            // Margem comes from the row as it is. With Vendas 100 and Custo 60 it keeps whatever
            // the column holds instead of 40.
            Margem = linha["Margem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Margem"]);
        }
        #endregion
    }
}
