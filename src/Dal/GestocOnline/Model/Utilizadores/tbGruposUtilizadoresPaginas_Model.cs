/*
 * Holds one link between a user group and a page, identified by its controller and page names,
 * with audit fields recording who created and last changed it and when. An object is built either
 * empty, with placeholder audit values, or from a DataRow whose columns carry the same names as
 * the properties. The property setters normalise every assignment, so both constructors and any
 * later caller get the same defaults for missing strings and dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbGruposUtilizadoresPaginas_Model
    {
        private string _PaginaController;
        private string _PaginaPagina;
        private string _UtilizadorCriacao;
        private DateTime _DataCriacao;
        private string _UtilizadorAlteracao;
        private DateTime _DataAlteracao;

        [Required]
        [Display(Name = "Id Grupo Utilizador")]
        public int IdGrupoUtilizador { get; set; }
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Controller")]
        public string PaginaController
        {
            get { return _PaginaController; }
            // Null or empty becomes "", so a null column in the DataRow constructor never leaves a
            // null here; Required still treats that "" as missing during validation.
            set { _PaginaController = string.IsNullOrEmpty(value) ? "" : value; }
        }
        [Required]
        [StringLength(250, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Pagina")]
        public string PaginaPagina
        {
            get { return _PaginaPagina; }
            set { _PaginaPagina = string.IsNullOrEmpty(value) ? "" : value; }
        }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao
        {
            get { return _UtilizadorCriacao; }
            // Null or empty becomes "PRIRILIX"; the constructor's "ACTIVEX" is non-empty and is
            // kept as given.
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
            // DateTime.MinValue, which is also default(DateTime), is replaced by the current local
            // time, so an unset date reads as now rather than year 1.
            set { _DataCriacao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }
        public DateTime DataAlteracao
        {
            get { return _DataAlteracao; }
            set { _DataAlteracao = (value == DateTime.MinValue) ? DateTime.Now : value; }
        }

        public tbGruposUtilizadoresPaginas_Model()
        {
            IdGrupoUtilizador = 0;
            PaginaController = "";
            PaginaPagina = "";
            UtilizadorCriacao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            UtilizadorAlteracao = "ACTIVEX";
            DataAlteracao = DateTime.Now;
        }

        /// <summary>
        /// Ativo is not read here, so it keeps false; Field&lt;int&gt; and Field&lt;DateTime&gt;
        /// throw on a DBNull column, while null strings fall to the setters' defaults.
        /// </summary>
        public tbGruposUtilizadoresPaginas_Model(DataRow dataRow)
        {
            IdGrupoUtilizador = dataRow.Field<int>("IdGrupoUtilizador");
            PaginaController = dataRow.Field<string>("PaginaController");
            PaginaPagina = dataRow.Field<string>("PaginaPagina");
            UtilizadorCriacao = dataRow.Field<string>("UtilizadorCriacao");
            DataCriacao = dataRow.Field<DateTime>("DataCriacao");
            UtilizadorAlteracao = dataRow.Field<string>("UtilizadorAlteracao");
            DataAlteracao = dataRow.Field<DateTime>("DataAlteracao");
        }
    }
}
