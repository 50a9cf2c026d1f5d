/*
 * Links a local user name to a login from an external provider, holding the provider name and
 * login key as strings. Null or empty strings become "", and dates before 1900-01-01 are lifted to
 * that floor. The constructor fills the audit fields with "ACTIVEX" and the current local time.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresLoginsExternos
    {
        private string _utilizador;
        private string _fornecedorLogin;
        private string _chaveLogin;
        private string _utilizadorCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataCriacao;
        private DateTime _dataAlteracao;
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");

        public string Utilizador { get => _utilizador; set => _utilizador = string.IsNullOrEmpty(value) ? "" : value; }
        public string FornecedorLogin { get => _fornecedorLogin; set => _fornecedorLogin = string.IsNullOrEmpty(value) ? "" : value; }
        /// <summary>
        /// ChaveLogin is stored as given, except that null becomes "". It is not trimmed and its
        /// case is not changed.
        /// </summary>
        public string ChaveLogin { get => _chaveLogin; set => _chaveLogin = string.IsNullOrEmpty(value) ? "" : value; }
        public string UtilizadorCriacao { get => _utilizadorCriacao; set => _utilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataCriacao { get => _dataCriacao; set => _dataCriacao = value < _dataMinima ? _dataMinima : value; }
        public string UtilizadorAlteracao { get => _utilizadorAlteracao; set => _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataAlteracao { get => _dataAlteracao; set => _dataAlteracao = value < _dataMinima ? _dataMinima : value; }

        public TbUtilizadoresLoginsExternos()
        {
            Utilizador = "";
            FornecedorLogin = "";
            ChaveLogin = "";
            UtilizadorCriacao = "ACTIVEX";
            UtilizadorAlteracao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            // Each DateTime.Now read is separate, so the two audit dates may differ by a few
            // ticks.
            DataAlteracao = DateTime.Now;
        }
    }
}
