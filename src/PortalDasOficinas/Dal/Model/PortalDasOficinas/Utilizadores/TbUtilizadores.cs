/*
 * Holds one user account: login name, credentials, contact and household fields, the group, client
 * and member ids, and audit data. String setters store null or empty input as "", and dates below
 * 1900-01-01 are lifted to that floor. Nome differs: an empty value falls back to whatever
 * Utilizador holds at the moment of assignment, so the order in which the two are set changes the
 * result.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadores
    {
        private string _utilizador;
        private string _senhaAcesso;
        private string _chaveDesbloqueio;
        private string _chave;
        private DateTime _ultimoAcesso;
        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;
        private string _nifRegisto;
        private string _email;
        private string _nome;
        private string _telemovel;
        private string _genero;
        /// <summary>
        /// This floor is shared by UltimoAcesso and the audit dates. Field initializers run before
        /// the constructor, so the floor is ready when UltimoAcesso is set to it.
        /// </summary>
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");

        public int IdGrupoUtilizador { get; set; }
        public string Utilizador { get => _utilizador; set => _utilizador = string.IsNullOrEmpty(value) ? "" : value; }
        public string SenhaAcesso { get => _senhaAcesso; set => _senhaAcesso = string.IsNullOrEmpty(value) ? "" : value; }
        public string ChaveDesbloqueio { get => _chaveDesbloqueio; set => _chaveDesbloqueio = string.IsNullOrEmpty(value) ? "" : value; }
        public string Chave { get => _chave; set => _chave = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime UltimoAcesso { get => _ultimoAcesso; set => _ultimoAcesso = value < _dataMinima ? _dataMinima : value; }
        public int IdCliente { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get => _utilizadorCriacao; set => _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataCriacao { get => _dataCriacao; set => _dataCriacao = value < _dataMinima ? _dataMinima : value; }
        public string UtilizadorAlteracao { get => _utilizadorAlteracao; set => _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataAlteracao { get => _dataAlteracao; set => _dataAlteracao = value < _dataMinima ? _dataMinima : value; }
        public string NifRegisto { get => _nifRegisto; set => _nifRegisto = string.IsNullOrEmpty(value) ? "" : value; }
        public string Email { get => _email; set => _email = string.IsNullOrEmpty(value) ? "" : value; }
        public string Telemovel { get => _telemovel; set => _telemovel = string.IsNullOrEmpty(value) ? "" : value; }
        /// <summary>
        /// Example: with Utilizador set to "abc", assigning null or "" to Nome stores "abc". If
        /// Nome is assigned first, it copies the earlier Utilizador value, and a later change to
        /// Utilizador does not update it.
        /// </summary>
        public string Nome { get => _nome; set => _nome = string.IsNullOrEmpty(value) ? _utilizador : value; }
        public string Genero { get => _genero; set => _genero = string.IsNullOrEmpty(value) ? "" : value; }
        public int AgregadoNumeroAdultos { get; set; }
        public int AgregadoNumeroCriancas { get; set; }
        public bool ContaConfirmada { get; set; }
        /// <summary>
        /// The constructor does not set IdMembro, so it starts at 0.
        /// </summary>
        public int IdMembro { get; set; }
        /// <summary>
        /// The backing field is declared below this property, which makes no difference in C#. The
        /// constructor sets it to "".
        /// </summary>
        public string NmGrupoUtilizadorDesignacao { get => _nmGrupoUtilizadorDesignacao; set => _nmGrupoUtilizadorDesignacao = string.IsNullOrEmpty(value) ? "" : value; }

        private string _nmGrupoUtilizadorDesignacao;
        public TbUtilizadores()
        {
            IdGrupoUtilizador = 0;
            // Utilizador is set before Nome, so Nome's fallback reads "" here rather than the
            // field's initial null.
            Utilizador = "";
            SenhaAcesso = "";
            ChaveDesbloqueio = "";
            Chave = "";
            // Unlike the audit dates, UltimoAcesso starts at the 1900 floor rather than the
            // current time.
            UltimoAcesso = _dataMinima;
            IdCliente = 0;
            Ativo = true;
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            DataAlteracao = DateTime.Now;
            NifRegisto = "";
            Email = "";
            // With Utilizador already "", this assignment stores "" through the fallback.
            Nome = "";
            Telemovel = "";
            Genero = "";
            AgregadoNumeroAdultos = 0;
            AgregadoNumeroCriancas = 0;
            ContaConfirmada = false;
            NmGrupoUtilizadorDesignacao = "";
        }
    }
}
