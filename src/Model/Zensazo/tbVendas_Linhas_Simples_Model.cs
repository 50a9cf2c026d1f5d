/*
 * Represents one simple sales line (line number, item id, reference, description, quantity) taken
 * from a DataRow. Defaults are set first through the chained parameterless constructor, and each
 * column is then copied only when it exists in the row's table and is not DBNull.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVendas_Linhas_Simples_Model
    {
        #region Propriedades
        public int inNumero_Linha { get; set; }
        public int inArtigo { get; set; }
        public string teReferencia { get; set; }
        public string teDescricao { get; set; }
        /// <summary>
        /// Stored as decimal, so fractional quantities such as 2.5 survive unchanged from a decimal
        /// column.
        /// </summary>
        public decimal nuQuantidade { get; set; }
        #endregion

        #region Construtores
        public tbVendas_Linhas_Simples_Model()
        {
            inNumero_Linha = 0;
            inArtigo = 0;
            teReferencia = "";
            teDescricao = "";
            nuQuantidade = 0;
        }

        public tbVendas_Linhas_Simples_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inNumero_Linha") && linha["inNumero_Linha"] != DBNull.Value) inNumero_Linha = Convert.ToInt32(linha["inNumero_Linha"]);
            if (linha.Table.Columns.Contains("inArtigo") && linha["inArtigo"] != DBNull.Value) inArtigo = Convert.ToInt32(linha["inArtigo"]);
            // ToString keeps text columns as they are and turns other types into text, so an int
            // 42 in this column becomes "42".
            if (linha.Table.Columns.Contains("teReferencia") && linha["teReferencia"] != DBNull.Value) teReferencia = linha["teReferencia"].ToString();
            if (linha.Table.Columns.Contains("teDescricao") && linha["teDescricao"] != DBNull.Value) teDescricao = linha["teDescricao"].ToString();
            // A double source is converted with at most 15 significant digits, while decimal and
            // integer sources keep their exact value.
            if (linha.Table.Columns.Contains("nuQuantidade") && linha["nuQuantidade"] != DBNull.Value) nuQuantidade = Convert.ToDecimal(linha["nuQuantidade"]);
        }
        #endregion
    }
}
