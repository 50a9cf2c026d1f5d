/*
 * Holds one row of incidence types, either empty from the parameterless constructor, with text
 * empty and both dates 1980-01-01, or copied column by column from a DataRow whose column names
 * match the properties.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DTiposIncidencia_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public string Descricao { get; set; }
        public int LimiteDias { get; set; }
        public bool Ativo { get; set; }
        public string TipoDocumentoGerar { get; set; }
        public int UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public int UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        #endregion

        #region Construtores
        public tbWeb_DTiposIncidencia_Model()
        {
            Descricao = "";
            TipoDocumentoGerar = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// DBNull maps to 0, false or DateTime.MinValue, text columns pass through ToString, and a
        /// missing column throws ArgumentException; an absent date read this way is therefore
        /// DateTime.MinValue, not the 1980-01-01 the parameterless constructor sets.
        /// </summary>
        public tbWeb_DTiposIncidencia_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            Descricao = linha["Descricao"].ToString();
            LimiteDias = linha["LimiteDias"] is DBNull ? 0 : Convert.ToInt32(linha["LimiteDias"]);
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
            TipoDocumentoGerar = linha["TipoDocumentoGerar"].ToString();
            UtilizadorCriacao = linha["UtilizadorCriacao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorCriacao"]);
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"] is DBNull ? 0 : Convert.ToInt32(linha["UtilizadorAlteracao"]);
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
        }
        #endregion
    }
}
