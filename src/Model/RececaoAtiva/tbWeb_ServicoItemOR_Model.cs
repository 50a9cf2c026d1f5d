/*
 * Holds a service item tied to a document by DocTipo and DocNum. It carries reference and
 * designation, Estado, transaction code, ReferenciaGestoc, Ativo, a short Ordem, an observation,
 * audit fields and three nm text fields. Build it empty, where strings are blank and dates are 1
 * January 1980, or from a DataRow, where DBNull numbers become 0, Ativo false and dates
 * DateTime.MinValue.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_ServicoItemOR_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdServico { get; set; }
        public string DocTipo { get; set; }
        public int DocNum { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
        public string Estado { get; set; }
        public string CodigoTransacao { get; set; }
        public string ReferenciaGestoc { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// Ordem is a short, so it holds values from -32768 to 32767.
        /// </summary>
        public short Ordem { get; set; }
        public string Observacao { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string nmCodigoTransacao { get; set; }
        public string nmGrupo { get; set; }
        public string nmFicheiro { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Id, IdServico, DocNum and Ordem stay 0 and Ativo stays false because they are not
        /// assigned.
        /// </summary>
        public tbWeb_ServicoItemOR_Model()
        {
            DocTipo = "";
            Referencia = "";
            Designacao = "";
            Estado = "";
            CodigoTransacao = "";
            ReferenciaGestoc = "";
            Observacao = "";
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
            nmCodigoTransacao = "";
            nmGrupo = "";
            nmFicheiro = "";
        }

        public tbWeb_ServicoItemOR_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            IdServico = linha["IdServico"] is DBNull ? 0 : Convert.ToInt32(linha["IdServico"]);
            DocTipo = linha["DocTipo"].ToString();
            DocNum = linha["DocNum"] is DBNull ? 0 : Convert.ToInt32(linha["DocNum"]);
            Referencia = linha["Referencia"].ToString();
            Designacao = linha["Designacao"].ToString();
            Estado = linha["Estado"].ToString();
            CodigoTransacao = linha["CodigoTransacao"].ToString();
            ReferenciaGestoc = linha["ReferenciaGestoc"].ToString();
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
            // The (short) cast is needed because without it the conditional mixes int and short
            // and yields an int, which cannot be assigned to Ordem. Convert.ToInt16 throws
            // OverflowException for values outside the short range, such as 40000.
            Ordem = linha["Ordem"] is DBNull ? (short)0 : Convert.ToInt16(linha["Ordem"]);
            Observacao = linha["Observacao"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            // DBNull dates become DateTime.MinValue, unlike the 1 January 1980 of the empty
            // constructor.
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
            // nmGrupo and nmFicheiro read the columns named Grupo and Ficheiro, not columns
            // matching the property names. A query must return those column names or the indexer
            // throws ArgumentException.
            nmGrupo = linha["Grupo"].ToString();
            nmFicheiro = linha["Ficheiro"].ToString();
        }
        #endregion
    }
}
