/*
 * Represents one stock movement row: document type and number, requisition text, a summary sign,
 * real stock, article id, reference, description, quantity and two flags. Numbers are parsed from
 * text without DBNull checks. The two flags are derived by comparing the column text to "1".
 */
using System;
using System.Data;

namespace Model.WsStocks
{
    public class StocksModel
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teRequisicao { get; set; }
        /// <summary>
        /// inResumo_Sinal is an integer parsed as is; this class does not apply it to nuQuantidade
        /// or nuStock_Real.
        /// </summary>
        public int inResumo_Sinal { get; set; }
        public decimal nuStock_Real { get; set; }
        public int inArtigo { get; set; }
        public string teReferencia { get; set; }
        public string teDescricao { get; set; }
        public decimal nuQuantidade { get; set; }
        public bool DocVenda { get; set; }
        public bool Apgado { get; set; }
        #endregion

        #region Construtores
        public StocksModel(DataRow linha)
        {
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teRequisicao = linha["teRequisicao"].ToString();
            inResumo_Sinal = int.Parse(linha["inResumo_Sinal"].ToString());
            nuStock_Real = decimal.Parse(linha["nuStock_Real"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teReferencia = linha["teReferencia"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            nuQuantidade = decimal.Parse(linha["nuQuantidade"].ToString());
            // DocVenda and Apgado are true only when the column text is exactly "1"; 0, DBNull or
            // any other text gives false.
            DocVenda = linha["DocVenda"].ToString() == "1";
            Apgado = linha["Apgado"].ToString() == "1";
        }
        #endregion
    }
}
