/*
 * Holds per-Filial figures: TotalMercadoria, TotalDescontos, TotalIva, TotalLiquido and a document
 * count, plus a Designacao. Neither constructor leaves a null. The parameterless one zeroes
 * everything, and the DataRow one turns each DBNull number into 0 and a DBNull Designacao into an
 * empty string.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseFinanceiraModel
    {
        #region Propriedades
        public int Filial { get; set; }
        public string Designacao { get; set; }
        public decimal TotalMercadoria { get; set; }
        public decimal TotalDescontos { get; set; }
        public decimal TotalIva { get; set; }
        public decimal TotalLiquido { get; set; }
        public int NumeroDocumentos { get; set; }
        #endregion

        #region Construtores
        public AnaliseFinanceiraModel()
        {
            Filial = 0;
            Designacao = "";
            TotalMercadoria = 0;
            TotalDescontos = 0;
            TotalIva = 0;
            TotalLiquido = 0;
            NumeroDocumentos = 0;
        }

        public AnaliseFinanceiraModel(DataRow linha)
        {
            Filial = linha["Filial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Filial"]);
            Designacao = linha["Designacao"].ToString();
            TotalMercadoria = linha["TotalMercadoria"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalMercadoria"]);
            TotalDescontos = linha["TotalDescontos"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalDescontos"]);
            TotalIva = linha["TotalIva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalIva"]);
            // TotalLiquido is read from the row, not computed from the other totals. For example,
            // 100, 10 and 23 in the first three columns do not force any particular TotalLiquido.
            TotalLiquido = linha["TotalLiquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalLiquido"]);
            NumeroDocumentos = linha["NumeroDocumentos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["NumeroDocumentos"]);
        }
        #endregion
    }
}
