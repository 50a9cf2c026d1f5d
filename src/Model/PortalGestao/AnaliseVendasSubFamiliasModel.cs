/*
 * Holds Vendas, Custo and Margem for a Familia and SubFamilia pair, built either zeroed or from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseVendasSubFamiliasModel
    {
        #region Propriedades
        public string Familia { get; set; }
        public string SubFamilia { get; set; }
        public decimal Vendas { get; set; }
        public decimal Custo { get; set; }
        public decimal Margem { get; set; }
        #endregion

        #region Construtores
        public AnaliseVendasSubFamiliasModel()
        {
            Familia = "";
            SubFamilia = "";
            Vendas = 0;
            Custo = 0;
            Margem = 0;
        }

        public AnaliseVendasSubFamiliasModel(DataRow linha)
        {
            Familia = linha["Familia"].ToString();
            // Familia and SubFamilia are copied with ToString, so a DBNull in either becomes an
            // empty string instead of an error.
            SubFamilia = linha["SubFamilia"].ToString();
            Vendas = linha["Vendas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Vendas"]);
            Custo = linha["Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Custo"]);
            // A DBNull Margem becomes 0, as do Vendas and Custo, so a row of nulls reads as all
            // zeros.
            Margem = linha["Margem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Margem"]);
        }
        #endregion
    }
}
