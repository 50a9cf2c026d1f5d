/*
 * Holds a Grupo with a Data, a Quantidade and a Total, built either zeroed or from a DataRow where
 * DBNull numbers become 0.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseVendasGrupoModel
    {
        #region Propriedades
        public string Grupo { get; set; }
        public DateTime Data { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public AnaliseVendasGrupoModel()
        {
            Grupo = "";
            Data = DateTime.Parse("1980-01-01");
            Quantidade = 0;
            Total = 0;
        }

        public AnaliseVendasGrupoModel(DataRow linha)
        {
            Grupo = linha["Grupo"].ToString();
            // A DBNull Data becomes midnight on 1980-01-01, the same value the parameterless
            // constructor sets. A null date and an unset object therefore share one value.
            Data = linha["Data"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["Data"]);
            Quantidade = linha["Quantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Quantidade"]);
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Total"]);
        }
        #endregion
    }
}
