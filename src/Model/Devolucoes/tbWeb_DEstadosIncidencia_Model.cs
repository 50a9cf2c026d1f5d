/*
 * Holds the settings of one state within an incidence type: eight bool flags, five of which have a
 * paired document-type text, plus the state and type descriptions and the audit users and dates.
 * The object is built either empty or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DEstadosIncidencia_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int Estado { get; set; }
        public string DescricaoEstado { get; set; }
        public int TipoIncidencia { get; set; }
        public string DescricaoTipoIncidencia { get; set; }
        public bool GeraDocumentoIncidencia { get; set; }
        public string TipoDocumentoIncidencia { get; set; }
        public bool TransfereStockArmazem { get; set; }
        public string TipoDocumentoTransfereStockArmazem { get; set; }
        public bool PerguntaArmazem { get; set; }
        public bool GeraPreDevolucao { get; set; }
        public string TipoDocumentoPreDevolucao { get; set; }
        public bool GeraDevolucaoFornecedor { get; set; }
        public string TipoDocumentoDevolucaoFornecedor { get; set; }
        public bool GeraCreditoCliente { get; set; }
        public bool GeraCreditoFornecedor { get; set; }
        public bool TransfereStock { get; set; }
        public string TipoDocumentoTransfereStock { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every text field, including the five document types, starts as an empty string and both
        /// dates start at a fixed early date; the eight flags stay false and the numbers stay 0, so
        /// a new object has every flag off.
        /// </summary>
        public tbWeb_DEstadosIncidencia_Model()
        {
            DescricaoEstado = "";
            DescricaoTipoIncidencia = "";
            TipoDocumentoIncidencia = "";
            TipoDocumentoTransfereStockArmazem = "";
            TipoDocumentoPreDevolucao = "";
            TipoDocumentoDevolucaoFornecedor = "";
            TipoDocumentoTransfereStock = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// A NULL flag column reads as false and a NULL document type reads as an empty string, so
        /// a flag can be true while its paired type is empty; the constructor does not check the
        /// pairs.
        /// </summary>
        public tbWeb_DEstadosIncidencia_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            TipoIncidencia = linha["TipoIncidencia"] is DBNull ? 0 : Convert.ToInt32(linha["TipoIncidencia"]);
            DescricaoTipoIncidencia = linha["DescricaoTipoIncidencia"].ToString();
            // Convert.ToBoolean turns a non-zero number into true, so a stored bit of 1 reads as
            // true and 0 as false; text must be "True" or "False" in any case.
            GeraDocumentoIncidencia = linha["GeraDocumentoIncidencia"] is DBNull ? false : Convert.ToBoolean(linha["GeraDocumentoIncidencia"]);
            TipoDocumentoIncidencia = linha["TipoDocumentoIncidencia"].ToString();
            // Each column is taken by name, so a missing column such as TransfereStockArmazem
            // throws ArgumentException at once, before the later properties are set.
            TransfereStockArmazem = linha["TransfereStockArmazem"] is DBNull ? false : Convert.ToBoolean(linha["TransfereStockArmazem"]);
            TipoDocumentoTransfereStockArmazem = linha["TipoDocumentoTransfereStockArmazem"].ToString();
            // PerguntaArmazem has no paired document-type column, and neither do
            // GeraCreditoCliente and GeraCreditoFornecedor.
            PerguntaArmazem = linha["PerguntaArmazem"] is DBNull ? false : Convert.ToBoolean(linha["PerguntaArmazem"]);
            GeraPreDevolucao = linha["GeraPreDevolucao"] is DBNull ? false : Convert.ToBoolean(linha["GeraPreDevolucao"]);
            TipoDocumentoPreDevolucao = linha["TipoDocumentoPreDevolucao"].ToString();
            GeraDevolucaoFornecedor = linha["GeraDevolucaoFornecedor"] is DBNull ? false : Convert.ToBoolean(linha["GeraDevolucaoFornecedor"]);
            TipoDocumentoDevolucaoFornecedor = linha["TipoDocumentoDevolucaoFornecedor"].ToString();
            GeraCreditoCliente = linha["GeraCreditoCliente"] is DBNull ? false : Convert.ToBoolean(linha["GeraCreditoCliente"]);
            GeraCreditoFornecedor = linha["GeraCreditoFornecedor"] is DBNull ? false : Convert.ToBoolean(linha["GeraCreditoFornecedor"]);
            TransfereStock = linha["TransfereStock"] is DBNull ? false : Convert.ToBoolean(linha["TransfereStock"]);
            TipoDocumentoTransfereStock = linha["TipoDocumentoTransfereStock"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            // NULL dates become DateTime.MinValue here, while the parameterless constructor uses a
            // fixed early date, so both values mean an unset date.
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
