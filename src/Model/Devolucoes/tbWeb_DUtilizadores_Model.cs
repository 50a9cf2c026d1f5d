/*
 * Holds one user row, built either empty, with every string empty and all three dates 1980-01-01,
 * or from a DataRow whose column names match the properties. The DataRow path maps DBNull in
 * numeric, flag and date columns to 0, false or DateTime.MinValue and copies text columns through
 * ToString.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class tbWeb_DUtilizadores_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public string Cliente { get; set; }
        public int IdGrupoUtilizador { get; set; }
        public string GrupoUtilizador { get; set; }
        public string Utilizador { get; set; }
        public string SenhaAcesso { get; set; }
        public DateTime UltimoAcesso { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// UtilizadorCriacao and UtilizadorAlteracao are strings in this model, unlike the int
        /// properties of the same name in the incidence models, so a stored 12 is copied as the
        /// text 12.
        /// </summary>
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        /// <summary>
        /// Filial is not set by the parameterless constructor, so it stays at the int default 0,
        /// the same value the DataRow path gives a DBNull.
        /// </summary>
        public int Filial { get; set; }
        #endregion

        #region Construtores
        public tbWeb_DUtilizadores_Model()
        {
            Cliente = "";
            GrupoUtilizador = "";
            Utilizador = "";
            SenhaAcesso = "";
            UltimoAcesso = DateTime.Parse("1980-01-01");
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
        }

        public tbWeb_DUtilizadores_Model(DataRow linha)
        {
            Id = linha["Id"] is DBNull ? 0 : Convert.ToInt32(linha["Id"]);
            IdCliente = linha["IdCliente"] is DBNull ? 0 : Convert.ToInt32(linha["IdCliente"]);
            Cliente = linha["Cliente"].ToString();
            IdGrupoUtilizador = linha["IdGrupoUtilizador"] is DBNull ? 0 : Convert.ToInt32(linha["IdGrupoUtilizador"]);
            GrupoUtilizador = linha["GrupoUtilizador"].ToString();
            Utilizador = linha["Utilizador"].ToString();
            // SenhaAcesso is copied as whatever text the column holds; this class applies no
            // transformation to it.
            SenhaAcesso = linha["SenhaAcesso"].ToString();
            UltimoAcesso = linha["UltimoAcesso"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["UltimoAcesso"]);
            Ativo = linha["Ativo"] is DBNull ? false : Convert.ToBoolean(linha["Ativo"]);
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            DataCriacao = linha["DataCriacao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataCriacao"]);
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = linha["DataAlteracao"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataAlteracao"]);
            Filial = linha["Filial"] is DBNull ? 0 : Convert.ToInt32(linha["Filial"]);
        }
        #endregion
    }
}
