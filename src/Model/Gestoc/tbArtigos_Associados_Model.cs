/*
 * Maps one row pairing an article with an associated article, a quantity, a reference and a
 * designation, turning each DBNull into 0 or an empty string.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Associados_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int inArtigo_Associado { get; set; }
        public double nuQuantidade { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Associados_Model(DataRow linha)
        {
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            inArtigo_Associado = linha["inArtigo_Associado"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Associado"]);
            // The quantity is a double, so a decimal cell is converted with possible rounding;
            // 0.1m becomes the nearest double to 0.1.
            nuQuantidade = linha["nuQuantidade"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuQuantidade"]);
            teReferencia = linha["teReferencia"] == DBNull.Value ? "" : linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"] == DBNull.Value ? "" : linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
