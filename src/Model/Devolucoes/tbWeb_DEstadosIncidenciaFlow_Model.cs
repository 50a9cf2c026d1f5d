/*
 * Pairs an incidence type and a state with an EstadoFlow state, each carrying its description,
 * plus the creation and change users and dates; the object is built either empty or from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int TipoIncidencia { get; set; }
        public string DescricaoTipoIncidencia { get; set; }
        public int Estado { get; set; }
        public string DescricaoEstado { get; set; }
        public int EstadoFlow { get; set; }
        public string DescricaoEstadoFlow { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The descriptions start as empty strings and the dates at a fixed early date, while the
        /// type, state, flow state and user numbers stay 0.
        /// </summary>
        public tbWeb_DEstadosIncidenciaFlow_Model()
        {
            DescricaoTipoIncidencia = "";
            DescricaoEstado = "";
            DescricaoEstadoFlow = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// Every column must be present; NULL numbers become 0, NULL dates become DateTime.MinValue
        /// and NULL descriptions become empty strings, so a row with a NULL EstadoFlow looks the
        /// same as one that points to state 0.
        /// </summary>
        public tbWeb_DEstadosIncidenciaFlow_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            TipoIncidencia = linha["TipoIncidencia"] is DBNull ? 0 : Convert.ToInt32(linha["TipoIncidencia"]);
            DescricaoTipoIncidencia = linha["DescricaoTipoIncidencia"].ToString();
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            // Convert.ToInt32 also accepts numeric text, so a value stored as the text "3" still
            // reads as 3.
            EstadoFlow = linha["EstadoFlow"] is DBNull ? 0 : Convert.ToInt32(linha["EstadoFlow"]);
            DescricaoEstadoFlow = linha["DescricaoEstadoFlow"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
