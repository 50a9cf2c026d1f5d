/*
 * Holds one document line, read from a DataRow: the line number, the document type and number, the
 * reference, the description, the quantity and the issue date.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DDocumentosLinhas_Model
    {
        #region Propriedades
        public int Linha { get; set; }
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public string Referencia { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime DataEmissao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// NULL numbers become 0 and a NULL DataEmissao becomes DateTime.MinValue; text columns
        /// become empty strings when NULL.
        /// </summary>
        public tbWeb_DDocumentosLinhas_Model(DataRow linha)
        {
            Linha = linha["Linha"] is DBNull ? 0 : Convert.ToInt32(linha["Linha"]);
            TipoDocumento = linha["TipoDocumento"].ToString();
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            Referencia = linha["Referencia"].ToString();
            Descricao = linha["Descricao"].ToString();
            // Quantidade is a decimal, so a fractional quantity such as 1.5 keeps its digits; NULL
            // reads as 0.
            Quantidade = linha["Quantidade"] is DBNull ? 0 : Convert.ToDecimal(linha["Quantidade"]);
            DataEmissao = linha["DataEmissao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataEmissao"]);
        }
        #endregion
    }
}
