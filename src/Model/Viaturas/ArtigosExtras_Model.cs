/*
 * Maps an extra-article row with a number, reference, designation, sale price and a Total count;
 * the numeric columns must be non-null, since they are parsed without DBNull checks.
 */
using System;
using System.Data;

namespace Model.Viaturas
{
    public class ArtigosExtras_Model
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        public decimal moPreco_Venda { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public ArtigosExtras_Model(DataRow linha)
        {
            inNumero = int.Parse(linha["inNumero"].ToString());
            teReferencia = linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
            // Total is an int, so a fractional value or one beyond the int range throws instead of
            // being truncated.
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
