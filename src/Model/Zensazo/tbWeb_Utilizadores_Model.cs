/*
 * Holds one user record with login, contact, household, address, flag and audit fields, starting
 * empty or filled from a DataRow that must contain each of its 24 columns. Text columns are copied
 * through ToString, numbers and dates through int.Parse and DateTime.Parse, and the three flags
 * through Convert.ToBoolean. A missing column therefore throws ArgumentException from the row
 * indexer, and a DBNull breaks any field that is not text.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Utilizadores_Model
    {
        #region Propriedades
        public string Utilizador { get; set; }
        public string SenhaAcesso { get; set; }
        public string ChaveDesbloqueio { get; set; }
        public string Chave { get; set; }
        public DateTime UltimoAcesso { get; set; }
        public int IdCliente { get; set; }
        public string NifRegisto { get; set; }
        public string Email { get; set; }
        public string Nome { get; set; }
        public string Telemovel { get; set; }
        public string Genero { get; set; }
        public int AgregadoNumeroAdultos { get; set; }
        public int AgregadoNumeroCriancas { get; set; }
        public bool ContaConfirmada { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string Localidade { get; set; }
        public bool Validado { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every flag starts false and every date starts at 1 January 1980, so a new object is
        /// neither active, confirmed nor validated until those are set.
        /// </summary>
        public tbWeb_Utilizadores_Model()
        {
            Utilizador = "";
            SenhaAcesso = "";
            ChaveDesbloqueio = "";
            Chave = "";
            UltimoAcesso = DateTime.Parse("1980-01-01");
            IdCliente = 0;
            NifRegisto = "";
            Email = "";
            Nome = "";
            Telemovel = "";
            Genero = "";
            AgregadoNumeroAdultos = 0;
            AgregadoNumeroCriancas = 0;
            ContaConfirmada = false;
            Ativo = false;
            UtilizadorCriacao = "";
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
            Morada = "";
            CodigoPostal = "";
            Localidade = "";
            Validado = false;
            Total = 0;
        }

        public tbWeb_Utilizadores_Model(DataRow linha)
        {
            Utilizador = linha["Utilizador"].ToString();
            SenhaAcesso = linha["SenhaAcesso"].ToString();
            ChaveDesbloqueio = linha["ChaveDesbloqueio"].ToString();
            Chave = linha["Chave"].ToString();
            // UltimoAcesso is parsed, not optional: a row with a DBNull last access gives an empty
            // string, and DateTime.Parse throws FormatException.
            UltimoAcesso = DateTime.Parse(linha["UltimoAcesso"].ToString());
            IdCliente = int.Parse(linha["IdCliente"].ToString());
            NifRegisto = linha["NifRegisto"].ToString();
            Email = linha["Email"].ToString();
            Nome = linha["Nome"].ToString();
            Telemovel = linha["Telemovel"].ToString();
            Genero = linha["Genero"].ToString();
            AgregadoNumeroAdultos = int.Parse(linha["AgregadoNumeroAdultos"].ToString());
            AgregadoNumeroCriancas = int.Parse(linha["AgregadoNumeroCriancas"].ToString());
            // Convert.ToBoolean takes the column value itself, not its text. A bool from a bit
            // column passes through, a number is true when it is not zero, the strings "True" and
            // "False" parse, and DBNull throws InvalidCastException.
            ContaConfirmada = Convert.ToBoolean(linha["ContaConfirmada"]);
            Ativo = Convert.ToBoolean(linha["Ativo"]);
            UtilizadorCriacao = linha["UtilizadorCriacao"].ToString();
            DataCriacao = DateTime.Parse(linha["DataCriacao"].ToString());
            UtilizadorAlteracao = linha["UtilizadorAlteracao"].ToString();
            DataAlteracao = DateTime.Parse(linha["DataAlteracao"].ToString());
            Morada = linha["Morada"].ToString();
            CodigoPostal = linha["CodigoPostal"].ToString();
            Localidade = linha["Localidade"].ToString();
            Validado = Convert.ToBoolean(linha["Validado"]);
            // Total is read from every row as well, so the query behind this constructor must
            // return a Total column next to the user fields.
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
