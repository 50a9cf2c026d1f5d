/*
 * Plain holder for a user account. It has the Utilizador name, SenhaAcesso, ChaveDesbloqueio and
 * Chave strings, a client id, contact and address text, household counts, three state flags, and
 * audit fields for creation, change and last access. The constructor fills every string with empty
 * text, every number with zero and every flag with false.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class UtilizadoresModel
    {
        #region Propriedades
        public string Utilizador { get; set; }
        public string SenhaAcesso { get; set; }
        public string ChaveDesbloqueio { get; set; }
        public string Chave { get; set; }
        public int IdCliente { get; set; }
        public string NifRegisto { get; set; }
        public string Email { get; set; }
        public string Nome { get; set; }
        public string Telemovel { get; set; }
        public string Genero { get; set; }
        /// <summary>
        /// The two Agregado counts are plain ints with no range check. A negative value is accepted
        /// as set.
        /// </summary>
        public int AgregadoNumeroAdultos { get; set; }
        public int AgregadoNumeroCriancas { get; set; }
        /// <summary>
        /// ContaConfirmada, Ativo and Validado are separate flags. A new instance starts with all
        /// three false, and setting one does not change the others.
        /// </summary>
        public bool ContaConfirmada { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public DateTime UltimoAcesso { get; set; }
        /// <summary>
        /// NomeCliente is stored apart from Nome. Nothing here keeps the two in step.
        /// </summary>
        public string NomeCliente { get; set; }
        public string Localidade { get; set; }
        public bool Validado { get; set; }
        #endregion

        #region Construtores
        public UtilizadoresModel()
        {
            Utilizador = "";
            SenhaAcesso = "";
            ChaveDesbloqueio = "";
            Chave = "";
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
            // DataCriacao, DataAlteracao and UltimoAcesso all start at 1 January 1980. A user who
            // never logged in shows that day as UltimoAcesso.
            DataCriacao = DateTime.Parse("1980-01-01");
            UtilizadorAlteracao = "";
            DataAlteracao = DateTime.Parse("1980-01-01");
            Morada = "";
            CodigoPostal = "";
            UltimoAcesso = DateTime.Parse("1980-01-01");
            NomeCliente = "";
            Localidade = "";
            Validado = false;
        }
        #endregion
    }
}
