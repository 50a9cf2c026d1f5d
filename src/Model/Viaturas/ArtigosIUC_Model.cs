/*
 * Holds an article row keyed by inArtigo_IUC, with a displacement text, reference, designation and
 * sale price. The id and price are parsed from text without DBNull guards, so a null in either
 * throws FormatException, while text columns turn null into an empty string.
 */
using System;
using System.Data;

namespace Model.Viaturas
{
    public class ArtigosIUC_Model
    {
        #region Propriedades
        public int inArtigo_IUC { get; set; }
        public string teCilindrada { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        public decimal moPreco_Venda { get; set; }
        #endregion

        #region Construtores
        public ArtigosIUC_Model(DataRow linha)
        {
            inArtigo_IUC = int.Parse(linha["inArtigo_IUC"].ToString());
            teCilindrada = linha["teCilindrada"].ToString();
            teReferencia = linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
        }
        #endregion
    }
}
