/*
 * Plain data holder for one line of figures: a reference, designation and unit, plus quantity,
 * unit price, discount, net price and five decimal totals. The constructor sets every string to
 * empty and every number to zero, so a new instance never holds null text.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class CadastroDetalheModel
    {
        #region Propriedades
        public int Id { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Desconto { get; set; }
        /// <summary>
        /// Nothing here works out PrecoLiquido or any Total from quantity, price and discount. They
        /// stay zero until a caller sets them.
        /// </summary>
        public decimal PrecoLiquido { get; set; }
        public decimal TotalIliquido { get; set; }
        public decimal TotalDescontos { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal TotalTaxas { get; set; }
        public decimal Total { get; set; }
        public string Unidade { get; set; }
        #endregion

        #region Construtores
        public CadastroDetalheModel()
        {
            Id = 0;
            Referencia = "";
            Designacao = "";
            Quantidade = 0;
            PrecoUnitario = 0;
            Desconto = 0;
            PrecoLiquido = 0;
            TotalIliquido = 0;
            TotalDescontos = 0;
            TotalLiquido = 0;
            TotalTaxas = 0;
            Total = 0;
            Unidade = "";
        }
        #endregion
    }
}
