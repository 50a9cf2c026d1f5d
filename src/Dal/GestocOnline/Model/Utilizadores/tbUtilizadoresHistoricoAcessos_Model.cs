/*
 * Records one access attempt by a user: a string Id, the user's group and name, external and
 * internal IP, computer name, result text and access time, plus a total line count read with each
 * row. A new instance gets a fresh GUID as Id and the current time; the DataRow constructor copies
 * the columns in. String setters replace null or empty with "", and the Id setter replaces them
 * with a new GUID, so every constructed instance holds a non-null Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbUtilizadoresHistoricoAcessos_Model
    {
        private string _Id;
        private string _GrupoUtilizador;
        private string _Utilizador;
        private string _IpExterno;
        private string _IpInterno;
        
        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Id")]
        public string Id
        {
            get { return _Id; }
            // A null or empty Id, such as a DBNull column read by the DataRow constructor, gets a
            // newly generated GUID string instead.
            set { _Id = string.IsNullOrEmpty(value) ? Guid.NewGuid().ToString() : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Grupo Utilizador")]
        public string GrupoUtilizador
        {
            get { return _GrupoUtilizador; }
            set { _GrupoUtilizador = String.IsNullOrEmpty(value) ? "" : value; }
        }

        /// <summary>
        /// Required rejects the "" the setter stores for a missing value, so a missing user fails
        /// validation rather than being null.
        /// </summary>
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "Utilizador")]
        public string Utilizador
        {
            get { return _Utilizador; }
            set { _Utilizador = String.IsNullOrEmpty(value) ? "" : value; }
        }

        [Required]
        [StringLength(50, MinimumLength = 1)]
        [DataType(DataType.Text)]
        [Display(Name = "IpExterno")]
        public string IpExterno
        {
            get { return _IpExterno; }
            set { _IpExterno = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "IpInterno")]
        public string IpInterno
        {
            get { return _IpInterno; }
            set { _IpInterno = string.IsNullOrEmpty(value) ? "" : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "IpInterno")]
        public string NomeComputador
        {
            get { return _NomeComputador; }
            set { _NomeComputador = String.IsNullOrEmpty(value) ? "" : value; }
        }

        [StringLength(50, MinimumLength = 0)]
        [DataType(DataType.Text)]
        [Display(Name = "Resultado")]
        public string Resultado
        {
            get { return _Resultado; }
            set { _Resultado = String.IsNullOrEmpty(value) ? "" : value; }
        }
        
        public DateTime DataAcesso { get; set; }

        public int TotalLinhas { get; set; }

        /// <summary>
        /// These two backing fields are initialised here, before either constructor body runs,
        /// unlike the ones declared above.
        /// </summary>
        private string _NomeComputador = "";
        private string _Resultado = "";

        public tbUtilizadoresHistoricoAcessos_Model()
        {
            Id = Guid.NewGuid().ToString();
            GrupoUtilizador = "";
            Utilizador = "";
            IpExterno = "";
            IpInterno = "";
            DataAcesso = DateTime.Now;
            NomeComputador = "";
            Resultado = "";
            TotalLinhas = 0;
        }

        public tbUtilizadoresHistoricoAcessos_Model(DataRow dataRow)
        {
            Id = dataRow.Field<string>("Id");
            GrupoUtilizador = dataRow.Field<string>("GrupoUtilizador");
            Utilizador = dataRow.Field<string>("Utilizador");
            IpExterno = dataRow.Field<string>("IpExterno");
            IpInterno = dataRow.Field<string>("IpInterno");
            DataAcesso = dataRow.Field<DateTime>("DataAcesso");
            NomeComputador = dataRow.Field<string>("NomeComputador");
            Resultado = dataRow.Field<string>("Resultado");
            // The count comes from a column named Total; Field<int> throws if that column is
            // DBNull, as Field<DateTime> does for DataAcesso.
            TotalLinhas = dataRow.Field<int>("Total");
        }
    }
}
