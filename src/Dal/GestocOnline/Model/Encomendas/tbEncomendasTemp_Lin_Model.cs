/*
 * Holds one line of a temporary order: product and warehouse ids, descriptive texts, quantity and
 * unit prices, a client discount plus five discount steps, totals before and after discounts and
 * VAT, and a few extra fields. The parameterless constructor zeroes or empties every member except
 * DescCompra, which stays at decimal's default of zero. The DataRow constructor fills each
 * property from the column of the same name. No amount is computed here; every total comes ready
 * from the row.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Encomendas
{
    public class tbEncomendasTemp_Lin_Model
    {
        /// <summary>
        /// Strings start empty and Diversos false, so a fresh line has no nulls.
        /// </summary>
        public tbEncomendasTemp_Lin_Model()
        {
            this.IdEncomendasTemp_Cab = 0;
            this.IdLinha = 0;
            this.IdProduto = 0;
            this.IdProdutoAssociado = 0;
            this.Designacao = "";
            this.IdArmazem = 0;
            this.Quantidade = 0.0M;
            this.PrecoUni = 0.0M;
            this.PrecoUniDescontado = 0.0M;
            this.PrecoUniComIva = 0.0M;
            this.DscCliente = 0.0M;
            this.TotalDscClienteUni = 0.0M;
            this.TotalDscCliente = 0.0M;
            this.DscPrimeiro = 0.0M;
            this.TotalPrimeiroDscUni = 0.0M;
            this.TotalPrimeiroDsc = 0.0M;
            this.DscSegundo = 0.0M;
            this.TotalDscSegundoUni = 0.0M;
            this.TotalDscSegundo = 0.0M;
            this.DscTerceiro = 0.0M;
            this.TotalDscTerceiroUni = 0.0M;
            this.TotalDscTerceiro = 0.0M;
            this.DscQuarto = 0.0M;
            this.TotalDscQuartoUni = 0.0M;
            this.TotalDscQuarto = 0.0M;
            this.DscQuinto = 0.0M;
            this.TotalDscQuintoUni = 0.0M;
            this.TotalDscQuinto = 0.0M;
            this.TotalIliquido = 0.0M;
            this.PercentagemDescontosLin = 0.0M;
            this.PercentagemDescontosTot = 0.0M;
            this.TotalDescontos = 0.0M;
            this.TotalLiquido = 0.0M;
            this.TaxaIva = 0.0M;
            this.TotalIvaUn = 0.0M;
            this.TotalIva = 0.0M;
            this.Total = 0.0M;
            this.Matricula = "";
            this.Referencia = "";
            this.Peso = 0.0M;
            this.Referencia2 = "";
            this.Diversos = false;
            this.PrecoCompra = 0.0M;
        }

        /// <summary>
        /// Two reading styles are mixed here. Field&lt;T&gt; is strict about type and null, while
        /// ToString plus Parse accepts any numeric column type but depends on the current culture.
        /// A missing column, DescCompra included, throws an ArgumentException.
        /// </summary>
        public tbEncomendasTemp_Lin_Model(DataRow dataRow)
        {
            // The ids use Field<int>, so each column must be a non-null int; a bigint or smallint
            // column, or a null, throws an InvalidCastException.
            this.IdEncomendasTemp_Cab = dataRow.Field<int>("IdEncomendasTemp_Cab");
            this.IdLinha = dataRow.Field<int>("IdLinha");
            this.IdProduto = dataRow.Field<int>("IdProduto");
            this.IdProdutoAssociado = dataRow.Field<int>("IdProdutoAssociado");
            // Text fields go through ToString, so a null becomes an empty string rather than
            // failing.
            this.Designacao = dataRow["Designacao"].ToString();
            this.Referencia = dataRow["Referencia"].ToString();
            this.Referencia2 = dataRow["Referencia2"].ToString();
            this.IdArmazem = dataRow.Field<int>("IdArmazem");
            // Quantidade must be a non-null decimal column for Field<decimal>. Unlike the prices,
            // it is not converted from other numeric types.
            this.Quantidade = dataRow.Field<decimal>("Quantidade");
            // From here on, amounts are parsed from text. A money or float column works because
            // the current culture writes and reads it the same way, for example 12,5 under a
            // comma-decimal culture. A null column gives an empty string and a FormatException.
            this.PrecoUni = decimal.Parse(dataRow["PrecoUni"].ToString());
            this.PrecoUniDescontado = decimal.Parse(dataRow["PrecoUniDescontado"].ToString());
            this.PrecoUniComIva = decimal.Parse(dataRow["PrecoUniComIva"].ToString());
            // The client discount and the five following steps are each read as three columns: the
            // Dsc rate, a Uni amount and a line amount.
            this.DscCliente = decimal.Parse(dataRow["DscCliente"].ToString());
            this.TotalDscClienteUni = decimal.Parse(dataRow["TotalDscClienteUni"].ToString());
            this.TotalDscCliente = decimal.Parse(dataRow["TotalDscCliente"].ToString());
            this.DscPrimeiro = decimal.Parse(dataRow["DscPrimeiro"].ToString());
            this.TotalPrimeiroDscUni = decimal.Parse(dataRow["TotalPrimeiroDscUni"].ToString());
            this.TotalPrimeiroDsc = decimal.Parse(dataRow["TotalPrimeiroDsc"].ToString());
            this.DscSegundo = decimal.Parse(dataRow["DscSegundo"].ToString());
            this.TotalDscSegundoUni = decimal.Parse(dataRow["TotalDscSegundoUni"].ToString());
            this.TotalDscSegundo = decimal.Parse(dataRow["TotalDscSegundo"].ToString());
            this.DscTerceiro = decimal.Parse(dataRow["DscTerceiro"].ToString());
            this.TotalDscTerceiroUni = decimal.Parse(dataRow["TotalDscTerceiroUni"].ToString());
            this.TotalDscTerceiro = decimal.Parse(dataRow["TotalDscTerceiro"].ToString());
            this.DscQuarto = decimal.Parse(dataRow["DscQuarto"].ToString());
            this.TotalDscQuartoUni = decimal.Parse(dataRow["TotalDscQuartoUni"].ToString());
            this.TotalDscQuarto = decimal.Parse(dataRow["TotalDscQuarto"].ToString());
            this.DscQuinto = decimal.Parse(dataRow["DscQuinto"].ToString());
            this.TotalDscQuintoUni = decimal.Parse(dataRow["TotalDscQuintoUni"].ToString());
            this.TotalDscQuinto = decimal.Parse(dataRow["TotalDscQuinto"].ToString());
            this.TotalIliquido = decimal.Parse(dataRow["TotalIliquido"].ToString());
            this.PercentagemDescontosLin = decimal.Parse(dataRow["PercentagemDescontosLin"].ToString());
            this.PercentagemDescontosTot = decimal.Parse(dataRow["PercentagemDescontosTot"].ToString());
            this.TotalDescontos = decimal.Parse(dataRow["TotalDescontos"].ToString());
            this.TotalLiquido = decimal.Parse(dataRow["TotalLiquido"].ToString());
            this.TaxaIva = decimal.Parse(dataRow["TaxaIva"].ToString());
            this.TotalIvaUn = decimal.Parse(dataRow["TotalIvaUn"].ToString());
            this.TotalIva = decimal.Parse(dataRow["TotalIva"].ToString());
            this.Total = decimal.Parse(dataRow["Total"].ToString());
            this.Matricula = dataRow["Matricula"].ToString();
            // Peso is parsed from text like the amounts, so it also needs a non-null value.
            this.Peso = decimal.Parse(dataRow["Peso"].ToString());
            // Diversos is true only when the text is True, which is how a bit column's true value
            // prints; a numeric 1 or a null reads as false.
            this.Diversos = dataRow["Diversos"].ToString() == "True";
            this.PrecoCompra = decimal.Parse(dataRow["PrecoCompra"].ToString());
            // DescCompra is parsed like PrecoCompra, so the query must return both columns.
            this.DescCompra = decimal.Parse(dataRow["DescCompra"].ToString());
        }

        public int IdEncomendasTemp_Cab { get; set; }

        public int IdLinha { get; set; }

        public int IdProduto { get; set; }

        public int IdProdutoAssociado { get; set; }

        public string Designacao { get; set; }

        public string Referencia { get; set; }

        public string Referencia2 { get; set; }

        public int IdArmazem { get; set; }

        public decimal Quantidade { get; set; }

        public decimal PrecoUni { get; set; }

        public decimal PrecoUniDescontado { get; set; }

        public decimal PrecoUniComIva { get; set; }

        public decimal DscCliente { get; set; }

        public decimal TotalDscClienteUni { get; set; }

        public decimal TotalDscCliente { get; set; }

        public decimal DscPrimeiro { get; set; }

        public decimal TotalPrimeiroDscUni { get; set; }

        public decimal TotalPrimeiroDsc { get; set; }

        public decimal DscSegundo { get; set; }

        public decimal TotalDscSegundoUni { get; set; }

        public decimal TotalDscSegundo { get; set; }

        public decimal DscTerceiro { get; set; }

        public decimal TotalDscTerceiroUni { get; set; }

        public decimal TotalDscTerceiro { get; set; }

        public decimal DscQuarto { get; set; }

        public decimal TotalDscQuartoUni { get; set; }

        public decimal TotalDscQuarto { get; set; }

        public decimal DscQuinto { get; set; }

        public decimal TotalDscQuintoUni { get; set; }

        public decimal TotalDscQuinto { get; set; }

        public decimal TotalIliquido { get; set; }

        public decimal PercentagemDescontosLin { get; set; }

        public decimal PercentagemDescontosTot { get; set; }

        public decimal TotalDescontos { get; set; }

        public decimal TotalLiquido { get; set; }

        public decimal TaxaIva { get; set; }

        public decimal TotalIvaUn { get; set; }

        public decimal TotalIva { get; set; }

        public decimal Total { get; set; }

        public string Matricula { get; set; }

        public decimal Peso { get; set; }

        public bool Diversos { get; set; }

        public decimal PrecoCompra { get; set; }

        public decimal DescCompra { get; set; }
    }
}
