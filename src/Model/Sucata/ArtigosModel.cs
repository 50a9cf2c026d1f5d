/*
 * Maps a compact article row into typed properties: number, two references, designation, stock,
 * sale price, family and subfamily codes, and a tax value. Every numeric column reads 0 when
 * DBNull; otherwise it is parsed from the column's current-culture text.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ArtigosModel
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teReferencia { get; set; }
        public string teReferencia_Segunda { get; set; }
        public string teDesignacao { get; set; }
        public decimal nuStock_Real { get; set; }
        public decimal moPreco_Venda { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public decimal nuTaxa { get; set; }
        #endregion

        #region Construtores
        public ArtigosModel(DataRow linha)
        {
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : int.Parse(linha["inNumero"].ToString());
            teReferencia = linha["teReferencia"].ToString();
            teReferencia_Segunda = linha["teReferencia_Segunda"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            nuStock_Real = linha["nuStock_Real"] == DBNull.Value ? 0 : decimal.Parse(linha["nuStock_Real"].ToString());
            moPreco_Venda = linha["moPreco_Venda"] == DBNull.Value ? 0 : decimal.Parse(linha["moPreco_Venda"].ToString());
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inFamilia"].ToString());
            inSubFamilia = linha["inSubFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inSubFamilia"].ToString());
            // nuTaxa is kept as a decimal, so a rate such as 23 or 6.5 stays exact; nothing here
            // applies it to the price.
            nuTaxa = linha["nuTaxa"] == DBNull.Value ? 0 : decimal.Parse(linha["nuTaxa"].ToString());
        }
        #endregion
    }
}
