/*
 * Holds a Codigo and a Nome with four decimal totals, built either zeroed or from a DataRow.
 * There, DBNull numbers become 0 and a DBNull Nome becomes an empty string.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class VendedoresModel
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public decimal TotalVendas { get; set; }
        public decimal TotalCsu { get; set; }
        public decimal TotalNotasCredito { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public VendedoresModel()
        {
            Codigo = 0;
            Nome = "";
            TotalVendas = 0;
            TotalCsu = 0;
            TotalNotasCredito = 0;
            Total = 0;
        }

        public VendedoresModel(DataRow linha)
        {
            Codigo = linha["Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Codigo"]);
            Nome = linha["Nome"].ToString();
            TotalVendas = linha["TotalVendas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalVendas"]);
            TotalCsu = linha["TotalCsu"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalCsu"]);
            TotalNotasCredito = linha["TotalNotasCredito"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalNotasCredito"]);
            // Total is read from its own column and not derived from TotalVendas, TotalCsu and
            // TotalNotasCredito. For example, values of 500, 50 and 20 leave Total at whatever the
            // row holds.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Total"]);
        }
        #endregion
    }
}
