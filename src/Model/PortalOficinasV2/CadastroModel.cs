/*
 * Plain holder for a document's type and number, its date, Kms text, Observacoes and five decimal
 * totals. The constructor gives every string an empty value and every total zero. Kms is kept as
 * text, so no numeric check applies to it.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class CadastroModel
    {
        #region Propriedades
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime Data { get; set; }
        public string Kms { get; set; }
        public string Observacoes { get; set; }
        public decimal TotalIliquido { get; set; }
        public decimal TotalDescontos { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal TotalTaxas { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public CadastroModel()
        {
            TipoDocumento = "";
            NumeroDocumento = 0;
            // An unset Data reads as 1 January 1980, not DateTime.MinValue. Tests for a missing
            // date must compare against that day.
            Data = DateTime.Parse("1980-01-01");
            Kms = "";
            Observacoes = "";
            TotalIliquido = 0;
            TotalDescontos = 0;
            TotalLiquido = 0;
            TotalTaxas = 0;
            Total = 0;
        }
        #endregion
    }
}
