/*
 * Holds an article row tied to a displacement text: article id, displacement, reference,
 * designation and sale price. The article id and price are parsed directly, so a DBNull in either
 * throws FormatException. teCilindrada stays text and is not compared or converted here.
 */
using System;
using System.Data;

namespace Model.Viaturas
{
    public class ArtigosISV_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public string teCilindrada { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        public decimal moPreco_Venda { get; set; }
        #endregion

        #region Construtores
        public ArtigosISV_Model(DataRow linha)
        {
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teCilindrada = linha["teCilindrada"].ToString();
            teReferencia = linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
        }
        #endregion
    }
}
