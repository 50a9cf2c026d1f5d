/*
 * Plain holder with the same shape as CadastroModel minus Observacoes: document type and number,
 * date, Kms as text, and five decimal totals. All of them start at empty or zero.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class OrcamentoModel
    {
        #region Propriedades
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime Data { get; set; }
        public string Kms { get; set; }
        public decimal TotalIliquido { get; set; }
        public decimal TotalDescontos { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal TotalTaxas { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public OrcamentoModel()
        {
            TipoDocumento = "";
            NumeroDocumento = 0;
            // An unset Data is 1 January 1980, so a missing-date check must look for that day.
            Data = DateTime.Parse("1980-01-01");
            Kms = "";
            TotalIliquido = 0;
            TotalDescontos = 0;
            TotalLiquido = 0;
            TotalTaxas = 0;
            Total = 0;
        }
        #endregion
    }
}
