/*
 * Holds a check-up item row with an Ordem, description, Ativo flag, group id and creation and
 * change audit fields. It can be built empty, or from a DataRow where each DBNull becomes a zero,
 * false, empty or minimum value.
 */
using System;
using System.Data;

namespace Model.RececaoAtiva
{
    public class tbWeb_CheckUpItem_Model
    {
        #region Propriedades
        public int Id { get; set; }
        /// <summary>
        /// Ordem is a string here, unlike the int Ordem of tbWeb_CheckUpGrupos_Model. Sorting on it
        /// is by text, so "10" comes before "2".
        /// </summary>
        public string Ordem { get; set; }
        public string Descricao { get; set; }
        public bool Ativo { get; set; }
        public int IdGrupo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Id and IdGrupo stay 0 and Ativo stays false because they are not assigned.
        /// </summary>
        public tbWeb_CheckUpItem_Model()
        {
            Ordem = "";
            Descricao = "";
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        public tbWeb_CheckUpItem_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Ordem = linha["Ordem"].ToString();
            Descricao = linha["Descricao"].ToString();
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
            IdGrupo = linha["IdGrupo"] is DBNull ? 0 : Convert.ToInt32(linha["IdGrupo"]);
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            // A DBNull date becomes DateTime.MinValue. An empty instance from the other
            // constructor carries 1 January 1980 instead, so "no date" has two values.
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
