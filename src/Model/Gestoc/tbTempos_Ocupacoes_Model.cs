/*
 * Holds one record of text, flag and integer values, including a colour string, a web-active flag
 * and a web ordering number. It is built either with empty defaults or from a DataRow whose column
 * names equal the property names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTempos_Ocupacoes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        public string teDescricao { get; set; }
        public bool loInterna { get; set; }
        public string teCor { get; set; }
        public int byProdutividade { get; set; }
        public int byPresente { get; set; }
        public bool webAtivo { get; set; }
        public int webOrdem { get; set; }
        public bool loAlterado { get; set; }
        public bool loMotivo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// All four flags start false, all four integers at zero, and the three strings empty.
        /// </summary>
        public tbTempos_Ocupacoes_Model()
        {
            inCodigo = 0;
            teDesignacao = "";
            teDescricao = "";
            loInterna = false;
            teCor = "";
            byProdutividade = 0;
            byPresente = 0;
            webAtivo = false;
            webOrdem = 0;
            loAlterado = false;
            loMotivo = false;
        }

        /// <summary>
        /// A DBNull in any of the four boolean or four integer columns throws from Convert, while
        /// the three text columns accept nulls as empty strings.
        /// </summary>
        public tbTempos_Ocupacoes_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDesignacao = linha["teDesignacao"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            loInterna = Convert.ToBoolean(linha["loInterna"]);
            // teCor is copied as text without any check, so the column's format reaches callers
            // unchanged.
            teCor = linha["teCor"].ToString();
            byProdutividade = Convert.ToInt32(linha["byProdutividade"]);
            byPresente = Convert.ToInt32(linha["byPresente"]);
            webAtivo = Convert.ToBoolean(linha["webAtivo"]);
            webOrdem = Convert.ToInt32(linha["webOrdem"]);
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
            loMotivo = Convert.ToBoolean(linha["loMotivo"]);
        }
        #endregion
    }
}
