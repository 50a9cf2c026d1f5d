/*
 * Holds one access-log entry: group, user, external and internal IP, computer name, result and
 * access time, all kept as strings except the time. Null or empty strings become "", and times
 * before 1900-01-01 are lifted to that floor.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresHistoricoAcessos
    {
        private string _id;
        private string _grupoUtilizador;
        private string _utilizador;
        private string _ipExterno;
        private string _ipInterno;
        private DateTime _dataAcesso;
        private string _nomeComputador;
        private string _resultado;
        private readonly DateTime _dataMinima = DateTime.Parse("1900-01-01");

        /// <summary>
        /// Id is a string here, unlike the integer Id of the other models, and it defaults to "".
        /// </summary>
        public string Id { get => _id; set => _id = string.IsNullOrEmpty(value) ? "" : value; }
        public string GrupoUtilizador { get => _grupoUtilizador; set => _grupoUtilizador = string.IsNullOrEmpty(value) ? "" : value; }
        public string Utilizador { get => _utilizador; set => _utilizador = string.IsNullOrEmpty(value) ? "" : value; }
        public string IpExterno { get => _ipExterno; set => _ipExterno = string.IsNullOrEmpty(value) ? "" : value; }
        public string IpInterno { get => _ipInterno; set => _ipInterno = string.IsNullOrEmpty(value) ? "" : value; }
        public DateTime DataAcesso { get => _dataAcesso; set => _dataAcesso = value < _dataMinima ? _dataMinima : value; }
        public string NomeComputador { get => _nomeComputador; set => _nomeComputador = string.IsNullOrEmpty(value) ? "" : value; }
        public string Resultado { get => _resultado; set => _resultado = string.IsNullOrEmpty(value) ? "" : value; }

        public TbUtilizadoresHistoricoAcessos()
        {
            Id = "";
            GrupoUtilizador = "";
            Utilizador = "";
            IpExterno = "";
            IpInterno = "";
            // DataAcesso starts at the floor, not the current time. A caller that never sets it
            // leaves the entry dated at the 1900 floor.
            DataAcesso = _dataMinima;
            NomeComputador = "";
            Resultado = "";
        }
    }
}
