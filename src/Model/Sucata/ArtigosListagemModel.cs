/*
 * Represents one article row for a listing with references, sale price, tax, location text and id,
 * real stock, family codes, an inactive flag, notes, a vehicle count and an image value. Nullable
 * numeric columns default to 0 and the flag to false. Text columns take ToString directly.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ArtigosListagemModel
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teDesignacao { get; set; }
        public string teReferencia { get; set; }
        public string teReferencia_Segunda { get; set; }
        public decimal moPreco_Venda { get; set; }
        public decimal nuTaxa { get; set; }
        public string teLocalizacao { get; set; }
        public int inLocalizacao { get; set; }
        public decimal nuStock_Real { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public bool loInactivo { get; set; }
        public string meObservacoes { get; set; }
        public int NrViaturas { get; set; }
        public string Imagem { get; set; }
        #endregion

        #region Construtores
        public ArtigosListagemModel(DataRow linha)
        {
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : int.Parse(linha["inNumero"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
            teReferencia = linha["teReferencia"].ToString();
            teReferencia_Segunda = linha["teReferencia_Segunda"].ToString();
            moPreco_Venda = linha["moPreco_Venda"] == DBNull.Value ? 0 : decimal.Parse(linha["moPreco_Venda"].ToString());
            nuTaxa = linha["nuTaxa"] == DBNull.Value ? 0 : decimal.Parse(linha["nuTaxa"].ToString());
            teLocalizacao = linha["teLocalizacao"].ToString();
            inLocalizacao = linha["inLocalizacao"] == DBNull.Value ? 0 : int.Parse(linha["inLocalizacao"].ToString());
            nuStock_Real = linha["nuStock_Real"] == DBNull.Value ? 0 : decimal.Parse(linha["nuStock_Real"].ToString());
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inFamilia"].ToString());
            inSubFamilia = linha["inSubFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inSubFamilia"].ToString());
            // Convert.ToBoolean returns a boolean value as is and treats a nonzero number as true,
            // so 1 gives true and 0 false; DBNull is caught first because converting it throws
            // InvalidCastException.
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            meObservacoes = linha["meObservacoes"].ToString();
            // NrViaturas must be present in the row like every other column; a null value becomes
            // 0.
            NrViaturas = linha["NrViaturas"] == DBNull.Value ? 0 : int.Parse(linha["NrViaturas"].ToString());
            // Imagem is copied as whatever text the row's value renders through ToString.
            Imagem = linha["Imagem"].ToString();
        }
        #endregion
    }
}
