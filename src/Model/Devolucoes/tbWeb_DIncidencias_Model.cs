/*
 * Holds one incidence line in plain properties, built either empty by the parameterless
 * constructor or from a DataRow whose column names match the properties. The DataRow path tests
 * each numeric, flag and date column for DBNull and otherwise converts it with Convert, while text
 * columns are copied through ToString. Indexing a row by a name its table lacks throws
 * ArgumentException, so the row must carry every column listed.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DIncidencias_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int NumeroDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public int Linha { get; set; }
        public string Referencia { get; set; }
        public string DescricaoReferencia { get; set; }
        public int TipoIncidencia { get; set; }
        public string DescricaoMotivoIncidencia { get; set; }
        public int MotivoIncidencia { get; set; }
        public string DescricaoCliente { get; set; }
        public int Cliente { get; set; }
        public string DescricaoEstado { get; set; }
        public int Estado { get; set; }
        public decimal Quantidade { get; set; }
        public bool Ativo { get; set; }
        public string Observacoes { get; set; }
        public string TipoDocumentoGerado { get; set; }
        public int NumeroDocumentoGerado { get; set; }
        public string Loja { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        /// <summary>
        /// Four pairs of a text type and an int number follow, one per generated document; an
        /// absent pair reads as an empty string and 0 on both construction paths.
        /// </summary>
        public string TipoDocumentoPreDevolucaoGerado { get; set; }
        public int NumeroDocumentoPreDevolucaoGerado { get; set; }
        public string TipoDocumentoDevolucaoGerado { get; set; }
        public int NumeroDocumentoDevolucaoGerado { get; set; }
        public string TipoDocumentoCreditoClienteGerado { get; set; }
        public int NumeroDocumentoCreditoClienteGerado { get; set; }
        public string TipoDocumentoCreditoFornecedorGerado { get; set; }
        public int NumeroDocumentoCreditoFornecedorGerado { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Strings start as empty text rather than null and the two dates as 1980-01-01; the ints,
        /// Quantidade and Ativo keep the type defaults 0 and false.
        /// </summary>
        public tbWeb_DIncidencias_Model()
        {
            TipoDocumento = "";
            Referencia = "";
            DescricaoReferencia = "";
            DescricaoMotivoIncidencia = "";
            DescricaoCliente = "";
            DescricaoEstado = "";
            Observacoes = "";
            TipoDocumentoGerado = "";
            Loja = "";
            // An absent date is 1980-01-01 here but DateTime.MinValue when the DataRow constructor
            // meets DBNull, so a test for a missing date must allow for both values.
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
            TipoDocumentoPreDevolucaoGerado = "";
            TipoDocumentoDevolucaoGerado = "";
            TipoDocumentoCreditoClienteGerado = "";
            TipoDocumentoCreditoFornecedorGerado = "";
        }

        public tbWeb_DIncidencias_Model(DataRow linha)
        {
            // Convert.ToInt32 also accepts fractional and text values: a stored 7.5 gives 8 and
            // 6.5 gives 6 (half to even), the text abc throws FormatException, and anything beyond
            // the int range throws OverflowException.
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            // Text columns need no DBNull test because DBNull.ToString() returns an empty string,
            // the same value the parameterless constructor uses.
            TipoDocumento = linha["TipoDocumento"].ToString();
            Linha = linha["Linha"] is DBNull ? 0 : Convert.ToInt32(linha["Linha"]);
            Referencia = linha["Referencia"].ToString();
            DescricaoReferencia = linha["DescricaoReferencia"].ToString();
            TipoIncidencia = linha["TipoIncidencia"] is DBNull ? 0 : Convert.ToInt32(linha["TipoIncidencia"]);
            DescricaoMotivoIncidencia = linha["DescricaoMotivoIncidencia"].ToString();
            MotivoIncidencia = linha["MotivoIncidencia"] is DBNull ? 0 : Convert.ToInt32(linha["MotivoIncidencia"]);
            DescricaoCliente = linha["DescricaoCliente"].ToString();
            Cliente = linha["Cliente"] is DBNull ? 0 : Convert.ToInt32(linha["Cliente"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            // Quantidade goes through Convert.ToDecimal, so a fractional quantity such as 2.5
            // stays 2.5 instead of being rounded as the int columns are.
            Quantidade = linha["Quantidade"] is DBNull ? 0 : Convert.ToDecimal(linha["Quantidade"]);
            // Convert.ToBoolean yields true for a bit or any nonzero number and false for 0; text
            // must read True or False, case ignored.
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
            Observacoes = linha["Observacoes"].ToString();
            TipoDocumentoGerado = linha["TipoDocumentoGerado"].ToString();
            NumeroDocumentoGerado = linha["NumeroDocumentoGerado"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumentoGerado"]);
            Loja = linha["Loja"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
            TipoDocumentoPreDevolucaoGerado = linha["TipoDocumentoPreDevolucaoGerado"].ToString();
            NumeroDocumentoPreDevolucaoGerado = linha["NumeroDocumentoPreDevolucaoGerado"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumentoPreDevolucaoGerado"]);
            TipoDocumentoDevolucaoGerado = linha["TipoDocumentoDevolucaoGerado"].ToString();
            NumeroDocumentoDevolucaoGerado = linha["NumeroDocumentoDevolucaoGerado"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumentoDevolucaoGerado"]);
            TipoDocumentoCreditoClienteGerado = linha["TipoDocumentoCreditoClienteGerado"].ToString();
            NumeroDocumentoCreditoClienteGerado = linha["NumeroDocumentoCreditoClienteGerado"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumentoCreditoClienteGerado"]);
            TipoDocumentoCreditoFornecedorGerado = linha["TipoDocumentoCreditoFornecedorGerado"].ToString();
            NumeroDocumentoCreditoFornecedorGerado = linha["NumeroDocumentoCreditoFornecedorGerado"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumentoCreditoFornecedorGerado"]);
        }
        #endregion
    }
}
