/*
 * Links a state to a user group, each with its description, plus the creation and change audit
 * fields; the object is built either empty for a new record or filled from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DEstadosGruposUtilizadores_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int Estado { get; set; }
        public string DescricaoEstado { get; set; }
        public int GruposUtilizador { get; set; }
        public string DescricaoGruposUtilizador { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The descriptions start empty and both dates start at a fixed early date parsed from
        /// text, while Id, Estado, GruposUtilizador and the user fields stay 0.
        /// </summary>
        public tbWeb_DEstadosGruposUtilizadores_Model()
        {
            DescricaoEstado = "";
            DescricaoGruposUtilizador = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// NULL numbers become 0 and NULL dates become DateTime.MinValue, not the early date of the
        /// parameterless constructor, so code that tests for an unset date must accept both values.
        /// </summary>
        public tbWeb_DEstadosGruposUtilizadores_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            GruposUtilizador = linha["GruposUtilizador"] is DBNull ? 0 : Convert.ToInt32(linha["GruposUtilizador"]);
            DescricaoGruposUtilizador = linha["DescricaoGruposUtilizador"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
