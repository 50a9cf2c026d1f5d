/*
 * Holds a content record for an incidence: a path, a state, notes, the creation and change users
 * and dates, and GuidUnico as text; it is built either empty or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DConteudoIncidencias_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int Incidencia { get; set; }
        public string Caminho { get; set; }
        public int Estado { get; set; }
        public string Observacoes { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string GuidUnico { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Sets the text fields to empty strings and both dates to a fixed early date, leaving the
        /// numbers at 0; the DataRow constructor uses DateTime.MinValue for NULL dates instead, so
        /// an unset date does not have one single value.
        /// </summary>
        public tbWeb_DConteudoIncidencias_Model()
        {
            Caminho = "";
            Observacoes = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
            GuidUnico = "";
        }

        public tbWeb_DConteudoIncidencias_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Incidencia = linha["Incidencia"] is DBNull ? 0 : Convert.ToInt32(linha["Incidencia"]);
            Caminho = linha["Caminho"].ToString();
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            Observacoes = linha["Observacoes"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
            // GuidUnico stays text and is not parsed, so any stored string, including an empty
            // one, is accepted.
            GuidUnico = linha["GuidUnico"].ToString();
        }
        #endregion
    }
}
