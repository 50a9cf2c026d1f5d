using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    /// <summary>   
    /// Classe de Acesso a Dados da tabela TbUtilizadoresHistoricoAcessos   
    /// </summary>   
    public class TbUtilizadoresHistoricoAcessosDal : ITbUtilizadoresHistoricoAcessosDal
    {
        /// <summary>
        /// Propriedade para realizar a ligação com o servidor.
        /// </summary>
        private readonly IConnection _con;

        /// <summary>
        /// SqlBuilder usado para construir a nossa query principal
        /// </summary>
        private StringBuilder _baseQuery;

        /// <summary>
        /// Construtor não Parametrizado
        /// </summary>
        public TbUtilizadoresHistoricoAcessosDal()
        {
            _con = new Connection();
        }

        /// <summary>
        /// Construtor Parametrizado.
        /// </summary>
        /// <param name="connectionString"></param>
        public TbUtilizadoresHistoricoAcessosDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>   
        /// Método para Construir a Query de acordo com as Propriedades de TbUtilizadoresHistoricoAcessos   
        /// </summary>   
        private void Inicializar()
        {
            _baseQuery = new StringBuilder();

            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("       Id ");
            _baseQuery.Append("       ,GrupoUtilizador ");
            _baseQuery.Append("       ,Utilizador ");
            _baseQuery.Append("       ,IpExterno ");
            _baseQuery.Append("       ,IpInterno ");
            _baseQuery.Append("       ,DataAcesso ");
            _baseQuery.Append("       ,NomeComputador ");
            _baseQuery.Append("       ,Resultado ");
            // (nolock) reads without shared locks, so uncommitted rows can be returned.
            _baseQuery.Append(" FROM tbUtilizadoresHistoricoAcessos (nolock) ");
            _baseQuery.Append(" ##WHERE## ");
            // ORDER BY comes after the token, so replacing it with a WHERE keeps the newest access
            // first. A replacement must not add its own ORDER BY.
            _baseQuery.Append(" ORDER BY tbUtilizadoresHistoricoAcessos.DataAcesso Desc ");
        }

        /// <summary>   
        /// Método que devolve todos os registos da tabela tbUtilizadoresHistoricoAcessos    
        /// </summary> 
        public List<TbUtilizadoresHistoricoAcessos> DevolveTodos()
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The empty replacement leaves only the ordering: every access, newest first.
            painelQuery = painelQuery.Replace("##WHERE##", "");

            return _con.GetRecordsDs(painelQuery).Tables[0].DataTableToEntityList<TbUtilizadoresHistoricoAcessos>();
        }

        /// <summary>   
        /// Método que devolve o registo pelo Utilizador   
        /// </summary> 
        public List<TbUtilizadoresHistoricoAcessos> DevolveRegistoPeloUtilizador(string utilizador)
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // Returns all accesses of one user, newest first, not a single row.
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbUtilizadoresHistoricoAcessos.Utilizador = @Utilizador");
            var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Utilizador", Value = utilizador } };

            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbUtilizadoresHistoricoAcessos>();
        }

        /// <summary>   
        /// Método que adicionar um novo registo a tabela tbUtilizadoresHistoricoAcessos   
        /// </summary> 
        public bool AdicionaRegisto(TbUtilizadoresHistoricoAcessos modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                IDtoToSql<TbUtilizadoresHistoricoAcessos> query = new DtoToSql<TbUtilizadoresHistoricoAcessos>();
                // saiId takes whatever ExecInsertQuery returns.
                saiId = query.ExecInsertQuery(modelo, _con.BaseDados());

                return true;
            }
            catch (Exception ex)
            {
                // On failure saiId is -1 and false is returned. The inner message is appended with
                // no separator.
                saiId = -1;
                saiMensagem = ex.Message;

                if (ex.InnerException != null)
                    saiMensagem += ex.InnerException.Message;
            }

            return false;
        }
    }
}
