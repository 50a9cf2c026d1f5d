/*
 * Describes a user group: its numeric Id, a software code, a required designation, an active flag,
 * an entity type and the same creation and change audit fields. It can be created blank, active by
 * default, or filled from a DataRow with matching column names. Setters turn missing strings into
 * "" or, for the audit users, "PRIRILIX", and turn DateTime.MinValue into the current time, so
 * both constructors share those rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbGruposUtilizadores_Model
    {
        private string _CodigoSoftware;
        private string _Designacao;
        private string _UtilizadorCriacao;
        private DateTime _DataCriacao;
        private string _UtilizadorAlteracao;
        private DateTime _DataAlteracao;

        public int Id { get; set; }
        /// <summary>
        /// MinimumLength 0 with no Required lets an empty code pass validation, unlike Designacao.
        /// </summary>
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Codigo Software")]
        public string CodigoSoftware
        {
            get { return _CodigoSoftware; }
            set { _CodigoSoftware = string.IsNullOrEmpty(value) ? "" : value; }
        }
        [Required]
        [StringLength(250, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Designacao")]
        public string Designacao
        {
            get { return _Designacao; }
            set { _Designacao = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public bool Ativo { get; set; }
        public int TipoEntidade { get; set; }
        public string UtilizadorCriacao
        {
            get { return _UtilizadorCriacao; }
            set { _UtilizadorCriacao = string.IsNullOrEmpty(value) ? "PRIRILIX" : value; }
        }
        public string UtilizadorAlteracao
        {
            get { return _UtilizadorAlteracao; }
            set { _UtilizadorAlteracao = string.IsNullOrEmpty(value) ? "PRIRILIX" : value; }
        }
        public DateTime DataCriacao
        {
            get { return _DataCriacao; }
            set { _DataCriacao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }
        public DateTime DataAlteracao
        {
            get { return _DataAlteracao; }
            set { _DataAlteracao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }

        public tbGruposUtilizadores_Model()
        {
            Id = 0;
            CodigoSoftware = "";
            Designacao = "";
            TipoEntidade = 0;
            // New groups start active, whereas a group built from a row takes Ativo from its
            // column.
            Ativo = true;
            UtilizadorCriacao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            UtilizadorAlteracao = "ACTIVEX";
            DataAlteracao = DateTime.Now;
        }

        /// <summary>
        /// Field&lt;int&gt; for Id and TipoEntidade, Field&lt;bool&gt; for Ativo and
        /// Field&lt;DateTime&gt; throw on DBNull; null string columns become "" or "PRIRILIX"
        /// through the setters.
        /// </summary>
        public tbGruposUtilizadores_Model(DataRow dataRow)
        {
            Id = dataRow.Field<int>("Id");
            CodigoSoftware = dataRow.Field<string>("CodigoSoftware");
            Designacao = dataRow.Field<string>("Designacao");
            TipoEntidade = dataRow.Field<int>("TipoEntidade");
            Ativo = dataRow.Field<bool>("Ativo");
            UtilizadorCriacao = dataRow.Field<string>("UtilizadorCriacao");
            DataCriacao = dataRow.Field<DateTime>("DataCriacao");
            UtilizadorAlteracao = dataRow.Field<string>("UtilizadorAlteracao");
            DataAlteracao = dataRow.Field<DateTime>("DataAlteracao");
        }
    }
}
