/*
 * Holds one history entry for an incidence: the state number and description, plus the creation
 * and change users and dates; the object is built either empty or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdIncidencia { get; set; }
        public string DescricaoEstado { get; set; }
        public int Estado { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Starts DescricaoEstado empty and both dates at a fixed early date, leaving Id,
        /// IdIncidencia, Estado and the user numbers at 0.
        /// </summary>
        public tbWeb_DHistoricoIncidencias_Model()
        {
            DescricaoEstado = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// NULL numbers become 0 and NULL dates become DateTime.MinValue; DescricaoEstado is read
        /// from the row rather than looked up from Estado, so both are taken as stored.
        /// </summary>
        public tbWeb_DHistoricoIncidencias_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            IdIncidencia = linha["IdIncidencia"] is DBNull ? 0 : Convert.ToInt32(linha["IdIncidencia"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
