/*
 * Carries eight values copied from a DataRow, or empty defaults when built without one. The row
 * constructor reads each column under the same name as its property and applies no DBNull check.
 * As a result, strings turn a null into "" while a null number or date throws
 * InvalidCastException.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class VendasOrsFaturadasModel
    {
        #region Propriedades
        public string TipoDocFaturacao { get; set; }
        public int NrDocFaturacao { get; set; }
        public DateTime DataEmissao { get; set; }
        public string NomeCliente { get; set; }
        public string NifCliente { get; set; }
        public string FaturaGiaf { get; set; }
        public decimal Total { get; set; }
        public string UrlGiaf { get; set; }
        #endregion

        #region Construtores
        public VendasOrsFaturadasModel()
        {
            TipoDocFaturacao = "";
            NrDocFaturacao = 0;
            // Midnight 1980-01-01 with Kind Unspecified marks an empty date here;
            // DateTime.MinValue is not used.
            DataEmissao = DateTime.Parse("1980-01-01");
            NomeCliente = "";
            NifCliente = "";
            FaturaGiaf = "";
            Total = 0;
            UrlGiaf = "";
        }

        public VendasOrsFaturadasModel(DataRow linha)
        {
            TipoDocFaturacao = linha["TipoDocFaturacao"].ToString();
            NrDocFaturacao = Convert.ToInt32(linha["NrDocFaturacao"]);
            DataEmissao = Convert.ToDateTime(linha["DataEmissao"]);
            NomeCliente = linha["NomeCliente"].ToString();
            NifCliente = linha["NifCliente"].ToString();
            FaturaGiaf = linha["FaturaGiaf"].ToString();
            Total = Convert.ToDecimal(linha["Total"]);
            UrlGiaf = linha["UrlGiaf"].ToString();
        }
        #endregion
    }
}
