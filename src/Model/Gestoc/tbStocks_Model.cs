/*
 * Holds one set of stock figures identified by inArtigo and byArmazem: current, requested,
 * missing, ordered, in-transit, minimum and maximum quantities, a last exit date, a correction
 * quantity, a location, and the quantity, code, price and discount of pending supplier and
 * customer pre-orders. Quantities are decimals, so fractional units are kept exactly. The class
 * computes nothing from these figures, so any derived value, such as stock net of requisitions,
 * must be worked out by its callers.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbStocks_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int byArmazem { get; set; }
        public decimal nuStock { get; set; }
        public decimal nuRequisicoes { get; set; }
        public decimal nuFalta { get; set; }
        public decimal nuPedidos { get; set; }
        public decimal nuEncomendas { get; set; }
        public decimal nuStock_Transito { get; set; }
        public decimal nuStock_Minimo { get; set; }
        public DateTime dhData_Saida { get; set; }
        public decimal nuAcerto_Stock_Real { get; set; }
        public string teLocalizacao { get; set; }
        public decimal nuPreEncomendas_Fornecedor_Quantidade { get; set; }
        public int inPreEncomendas_Fornecedor_Codigo { get; set; }
        public decimal moPreEncomendas_Fornecedor_Preco { get; set; }
        public decimal nuPreEncomendas_Fornecedor_Desconto { get; set; }
        public string tePreEncomendas_Fornecedor_Referencia { get; set; }
        public decimal nuPreEncomendas_Cliente_Quantidade { get; set; }
        public int inPreEncomendas_Cliente_Codigo { get; set; }
        public decimal moPreEncomendas_Cliente_Preco { get; set; }
        public decimal nuPreEncomendas_Cliente_Desconto { get; set; }
        public decimal nuStock_Maximo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every figure starts at zero, the location and supplier reference start empty, and
        /// dhData_Saida starts at a fixed date parsed from an ISO-format literal.
        /// </summary>
        public tbStocks_Model()
        {
            inArtigo = 0;
            byArmazem = 0;
            nuStock = 0;
            nuRequisicoes = 0;
            nuFalta = 0;
            nuPedidos = 0;
            nuEncomendas = 0;
            nuStock_Transito = 0;
            nuStock_Minimo = 0;
            dhData_Saida = DateTime.Parse("1980-01-01");
            nuAcerto_Stock_Real = 0;
            teLocalizacao = "";
            nuPreEncomendas_Fornecedor_Quantidade = 0;
            inPreEncomendas_Fornecedor_Codigo = 0;
            moPreEncomendas_Fornecedor_Preco = 0;
            nuPreEncomendas_Fornecedor_Desconto = 0;
            tePreEncomendas_Fornecedor_Referencia = "";
            nuPreEncomendas_Cliente_Quantidade = 0;
            inPreEncomendas_Cliente_Codigo = 0;
            moPreEncomendas_Cliente_Preco = 0;
            nuPreEncomendas_Cliente_Desconto = 0;
            nuStock_Maximo = 0;
        }

        /// <summary>
        /// All twenty-two columns must be present. Apart from the two text columns, each must also
        /// be non-null, because Convert.ToDecimal, Convert.ToInt32 and Convert.ToDateTime throw
        /// InvalidCastException on DBNull. A row whose pre-order columns are null therefore fails
        /// here unless its source supplies zeros.
        /// </summary>
        public tbStocks_Model(DataRow linha)
        {
            inArtigo = Convert.ToInt32(linha["inArtigo"]);
            byArmazem = Convert.ToInt32(linha["byArmazem"]);
            nuStock = Convert.ToDecimal(linha["nuStock"]);
            nuRequisicoes = Convert.ToDecimal(linha["nuRequisicoes"]);
            nuFalta = Convert.ToDecimal(linha["nuFalta"]);
            nuPedidos = Convert.ToDecimal(linha["nuPedidos"]);
            nuEncomendas = Convert.ToDecimal(linha["nuEncomendas"]);
            nuStock_Transito = Convert.ToDecimal(linha["nuStock_Transito"]);
            nuStock_Minimo = Convert.ToDecimal(linha["nuStock_Minimo"]);
            // A DateTime column value passes through unchanged, while a string value would be
            // parsed with the current culture.
            dhData_Saida = Convert.ToDateTime(linha["dhData_Saida"]);
            nuAcerto_Stock_Real = Convert.ToDecimal(linha["nuAcerto_Stock_Real"]);
            teLocalizacao = linha["teLocalizacao"].ToString();
            nuPreEncomendas_Fornecedor_Quantidade = Convert.ToDecimal(linha["nuPreEncomendas_Fornecedor_Quantidade"]);
            // Convert.ToInt32 rounds a decimal value half to even rather than truncating it, so
            // 2.5 becomes 2 and 3.5 becomes 4.
            inPreEncomendas_Fornecedor_Codigo = Convert.ToInt32(linha["inPreEncomendas_Fornecedor_Codigo"]);
            moPreEncomendas_Fornecedor_Preco = Convert.ToDecimal(linha["moPreEncomendas_Fornecedor_Preco"]);
            nuPreEncomendas_Fornecedor_Desconto = Convert.ToDecimal(linha["nuPreEncomendas_Fornecedor_Desconto"]);
            tePreEncomendas_Fornecedor_Referencia = linha["tePreEncomendas_Fornecedor_Referencia"].ToString();
            nuPreEncomendas_Cliente_Quantidade = Convert.ToDecimal(linha["nuPreEncomendas_Cliente_Quantidade"]);
            inPreEncomendas_Cliente_Codigo = Convert.ToInt32(linha["inPreEncomendas_Cliente_Codigo"]);
            moPreEncomendas_Cliente_Preco = Convert.ToDecimal(linha["moPreEncomendas_Cliente_Preco"]);
            nuPreEncomendas_Cliente_Desconto = Convert.ToDecimal(linha["nuPreEncomendas_Cliente_Desconto"]);
            nuStock_Maximo = Convert.ToDecimal(linha["nuStock_Maximo"]);
        }
        #endregion
    }
}
