/*
 * Carries an article row linked to a vehicle by registration and by make and model ids, with
 * price, real stock and a Total count. Every numeric column is parsed from text without a DBNull
 * guard, so one null value throws FormatException and no instance is built.
 */
using System;
using System.Data;

namespace Model.Viaturas
{
    public class ViaturasArtigos_Model
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        public decimal moPreco_Venda { get; set; }
        public decimal nuStock_Real { get; set; }
        public string teMatricula { get; set; }
        public int inMarca { get; set; }
        public int inModelo { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public ViaturasArtigos_Model(DataRow linha)
        {
            inNumero = int.Parse(linha["inNumero"].ToString());
            teReferencia = linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            moPreco_Venda = decimal.Parse(linha["moPreco_Venda"].ToString());
            // nuStock_Real is a decimal, so a stock such as 2.5 parses exactly in the current
            // culture.
            nuStock_Real = decimal.Parse(linha["nuStock_Real"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            inMarca = int.Parse(linha["inMarca"].ToString());
            inModelo = int.Parse(linha["inModelo"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
