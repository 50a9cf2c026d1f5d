/*
 * Links a user group to a controller page name with its own defaulting rules. An empty user name
 * becomes "ACTIVEX" rather than "", and a date equal to DateTime.MinValue is replaced by the
 * current local time instead of being clamped.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores
{
    public class TbGruposUtilizadoresPaginas
    {
        private string _controllerPagina;
        private string _utilizadorCriacao;
        private DateTime _dataCriacao;
        private string _utilizadorAlteracao;
        private DateTime _dataAlteracao;

        public int IdGrupoUtilizador { get; set; }
        public string ControllerPagina { get => _controllerPagina; set => _controllerPagina = string.IsNullOrEmpty(value) ? "" : value; }
        /// <summary>
        /// Assigning null or "" here yields "ACTIVEX", so the audit user is never empty.
        /// </summary>
        public string UtilizadorCriacao { get => _utilizadorCriacao; set => _utilizadorCriacao = string.IsNullOrEmpty(value) ? "ACTIVEX" : value; }
        public string UtilizadorAlteracao { get => _utilizadorAlteracao; set => _utilizadorAlteracao = string.IsNullOrEmpty(value) ? "ACTIVEX" : value; }
        /// <summary>
        /// Only the exact MinValue is replaced; any other early date is stored as given. The
        /// substituted time is the moment the setter runs, not when the record is saved.
        /// </summary>
        public DateTime DataCriacao { get => _dataCriacao; set => _dataCriacao = value == DateTime.MinValue ? DateTime.Now : value; }
        public DateTime DataAlteracao { get => _dataAlteracao; set => _dataAlteracao = value == DateTime.MinValue ? DateTime.Now : value; }

        public TbGruposUtilizadoresPaginas()
        {
            IdGrupoUtilizador = 0;
            ControllerPagina = "";
            UtilizadorCriacao = "ACTIVEX";
            DataCriacao = DateTime.Now;
            UtilizadorAlteracao = "ACTIVEX";
            DataAlteracao = DateTime.Now;
        }
    }

}
