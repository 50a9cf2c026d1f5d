/*
 * Holds a document header read from a DataRow: the type and number, ByTipo, the client, the issue
 * date and Requisicao.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DDocumentos_Model
    {
        #region Propriedades
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public int ByTipo { get; set; }
        public int Cliente { get; set; }
        public DateTime DataEmissao { get; set; }
        public string Requisicao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Numeric columns become 0 when NULL, DataEmissao becomes DateTime.MinValue, and
        /// TipoDocumento and Requisicao become empty strings; a column absent from the row throws
        /// ArgumentException.
        /// </summary>
        public tbWeb_DDocumentos_Model(DataRow linha)
        {
            TipoDocumento = linha["TipoDocumento"].ToString();
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            ByTipo = linha["ByTipo"] is DBNull ? 0 : Convert.ToInt32(linha["ByTipo"]);
            Cliente = linha["Cliente"] is DBNull ? 0 : Convert.ToInt32(linha["Cliente"]);
            DataEmissao = linha["DataEmissao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataEmissao"]);
            Requisicao = linha["Requisicao"].ToString();
        }
        #endregion
    }
}
