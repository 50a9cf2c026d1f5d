/*
 * Models one application user with validation rules for data binding, plus a small seller record.
 * Several setters normalise their input: null or empty strings become "", and DateTime.MinValue
 * becomes the current time. As a result, values read from a row or bound from a form never keep
 * those defaults. The parameterless constructor prepares a new active user with a fresh unlock
 * key. The DataRow constructor fills the same properties from columns of the same names, except
 * the group description, which comes from GrupoUtilizadorDesignacao.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbUtilizadores_Model
    {
        #region campos

        /// <summary>
        /// Backing fields for the properties whose setters normalise their input.
        /// </summary>
        private String _UtilizadorCriacao;
        private DateTime _DataCriacao;
        private String _UtilizadorAlteracao;
        private DateTime _DataAlteracao;
        private DateTime _UltimoAcesso;
        private string _Email;

        #endregion campos

        #region Propriedades

        /// <summary>
        /// Range starts at 1, so the default 0 fails validation until a group is assigned.
        /// </summary>
        [Required]
        [Range(1, int.MaxValue, ErrorMessage = "Id Grupo Utilizador com valor inválido")]
        [Display(Name = "Id Grupo Utilizador")]
        public int IdGrupoUtilizador { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings by default. The empty-string
        /// defaults of Utilizador, SenhaAcesso and ChaveAplicacao therefore fail validation until
        /// they are set. MinimumLength 0 adds no further limit.
        /// </summary>
        [Required]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Utilizador")]
        public String Utilizador { get; set; }

        [Required]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Senha Acesso")]
        public String SenhaAcesso { get; set; }

        /// <summary>
        /// The parameterless constructor sets a new GUID string of 36 characters, inside the
        /// 50-character limit.
        /// </summary>
        [Required]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Chave Desbloqueio")]
        public String ChaveDesbloqueio { get; set; }

        [Required]
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Chave Aplicação")]
        public String ChaveAplicacao { get; set; }

        /// <summary>
        /// These ids allow 0, so their zero defaults pass validation.
        /// </summary>
        [Range(0, int.MaxValue, ErrorMessage = "Tipo entidade com valor inválido")]
        [Display(Name = "Tipo Entidade")]
        public int TipoEntidade { get; set; }

        [Range(0, int.MaxValue, ErrorMessage = "Id operador com valor inválido")]
        [Display(Name = "Id Operador")]
        public int IdOperador { get; set; }

        [Range(0, int.MaxValue, ErrorMessage = "Id vendedor com valor inválido")]
        [Display(Name = "Id Vendedor")]
        public int IdVendedor { get; set; }

        [Range(0, int.MaxValue, ErrorMessage = "Id cliente com valor inválido")]
        [Display(Name = "Id cliente")]
        public int IdCliente { get; set; }

        [Range(0, int.MaxValue, ErrorMessage = "Id ultimo armazem com valor inválido")]
        [Display(Name = "Id ultimo armazem")]
        public int IdUltimoArmazem { get; set; }

        [Range(0, int.MaxValue, ErrorMessage = "Id ultimo armazem com valor inválido")]
        [Display(Name = "Id ultimo armazem")]
        public int IdArmazem { get; set; }

        public Boolean Termos { get; set; }

       

        /// <summary>
        /// Any MinValue assignment, such as an unset DateTime bound from a form, is stored as the
        /// current local time instead.
        /// </summary>
        public DateTime UltimoAcesso
        {
            get => _UltimoAcesso;
            set => _UltimoAcesso = value == DateTime.MinValue ? DateTime.Now : value;
        }

        public bool Ativo { get; set; }
        public Boolean MostraPendentes { get; set; } //indica se  o cliente quer ou não ver os pendentes

        /// <summary>
        /// Null and empty both store "", so after any assignment the getter does not return null.
        /// </summary>
        public string UtilizadorCriacao
        {
            get => _UtilizadorCriacao;
            set => _UtilizadorCriacao = string.IsNullOrEmpty(value) ? "" : value;
        }

        public string UtilizadorAlteracao
        {
            get => _UtilizadorAlteracao;
            set => _UtilizadorAlteracao = string.IsNullOrEmpty(value) ? "" : value;
        }

        public DateTime DataCriacao
        {
            get => _DataCriacao;
            set => _DataCriacao = value == DateTime.MinValue ? DateTime.Now : value;
        }

        public DateTime DataAlteracao
        {
            get => _DataAlteracao;
            set => _DataAlteracao = value == DateTime.MinValue ? DateTime.Now : value;
        }

        public string Email
        {
            get => _Email;
            set => _Email = string.IsNullOrEmpty(value) ? "" : value;
        }

        /// <summary>
        /// Filled by the row constructor from the GrupoUtilizadorDesignacao column, not from a
        /// column of its own name.
        /// </summary>
        public String nmGrupoUtilizadorDesignacao { get; set; }

        /// <summary>
        /// Set to "" by the parameterless constructor only; the row constructor leaves it null.
        /// </summary>
        public String nmSenhaDesencriptada { get; set; }

        #endregion Propriedades

            #region Construtores

        /// <summary>
        /// A new user starts active, with creating and changing user set to ACTIVEX and all three
        /// dates at the current time.
        /// </summary>
        public tbUtilizadores_Model()
        {
            IdGrupoUtilizador = 0;
            Utilizador = "";
            SenhaAcesso = "";
            ChaveDesbloqueio = System.Guid.NewGuid().ToString();
            ChaveAplicacao = "";
            TipoEntidade = 0;
            IdOperador = 0;
            IdVendedor = 0;
            IdCliente = 0;
            IdUltimoArmazem = 0;
            UltimoAcesso = DateTime.Now;
            Ativo = true;
            UtilizadorCriacao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            UtilizadorAlteracao = "ACTIVEX";
            DataAlteracao = DateTime.Now;
            nmGrupoUtilizadorDesignacao = "";
            nmSenhaDesencriptada = "";
            nmSenhaDesencriptada = "";
            Email = "";
            MostraPendentes = false;
            IdArmazem = 0;
            Termos = false;
}

        /// <summary>
        /// Field&lt;int&gt;, Field&lt;bool&gt; and Field&lt;DateTime&gt; throw on DBNull, so every
        /// such column must hold a value. Field&lt;String&gt; returns null for DBNull. Email and
        /// the two audit users turn that null into "" through their setters. Utilizador,
        /// SenhaAcesso, the two keys and the group description stay null.
        /// </summary>
        public tbUtilizadores_Model(DataRow dataRow)
        {
            IdGrupoUtilizador = dataRow.Field<int>("IdGrupoUtilizador");
            Utilizador = dataRow.Field<String>("Utilizador");
            SenhaAcesso = dataRow.Field<String>("SenhaAcesso");
            ChaveDesbloqueio = dataRow.Field<String>("ChaveDesbloqueio");
            ChaveAplicacao = dataRow.Field<String>("ChaveAplicacao");
            TipoEntidade = dataRow.Field<int>("TipoEntidade");
            IdOperador = dataRow.Field<int>("IdOperador");
            IdVendedor = dataRow.Field<int>("IdVendedor");
            IdCliente = dataRow.Field<int>("IdCliente");
            IdUltimoArmazem = dataRow.Field<int>("IdUltimoArmazem");
            UltimoAcesso = dataRow.Field<DateTime>("UltimoAcesso");
            Ativo = dataRow.Field<bool>("Ativo");
            MostraPendentes = dataRow.Field<bool>("MostraPendentes");
            UtilizadorCriacao = dataRow.Field<string>("UtilizadorCriacao");
            DataCriacao = dataRow.Field<DateTime>("DataCriacao");
            UtilizadorAlteracao = dataRow.Field<string>("UtilizadorAlteracao");
            DataAlteracao = dataRow.Field<DateTime>("DataAlteracao");
            nmGrupoUtilizadorDesignacao = dataRow.Field<String>("GrupoUtilizadorDesignacao");
            Email = dataRow.Field<String>("Email");
            IdArmazem = dataRow.Field<int>("IdArmazem");
            Termos = dataRow.Field<bool>("Termos");
        }
            #endregion Construtores
        }

        /// <summary>
        /// Holds a seller number and name, both read from row text. int.Parse throws if byNumero is
        /// DBNull.
        /// </summary>
        public class Vendedores_Model
        {
            public Vendedores_Model()
            {
                byNumero = 0;
                teNome = "";
            }

            public Vendedores_Model(DataRow row)
            {
                byNumero = int.Parse(row["byNumero"].ToString());
                teNome = row["teNome"].ToString();
            }

            public int byNumero { get; set; }
            public string teNome { get; set; }
        }
}
