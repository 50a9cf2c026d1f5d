using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    /// <summary>   
    /// Classe de Acesso a Dados da tabela TbGruposUtilizadoresPaginas   
    /// </summary>   
    public class TbGruposUtilizadoresPaginasDal : ITbGruposUtilizadoresPaginasDal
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
        public TbGruposUtilizadoresPaginasDal()
        {
            _con = new Connection();
        }

        /// <summary>
        /// Construtor Parametrizado.
        /// </summary>
        /// <param name="connectionString"></param>
        public TbGruposUtilizadoresPaginasDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>   
        /// Método para Construir a Query de acordo com as Propriedades de TbGruposUtilizadoresPaginas   
        /// </summary>   
        private void Inicializar()
        {
            _baseQuery = new StringBuilder();

            _baseQuery.Append(" SELECT ");
            // Rows carry no Id column. A row is identified by IdGrupoUtilizador together with
            // ControllerPagina.
            _baseQuery.Append("       IdGrupoUtilizador ");
            _baseQuery.Append("       ,ControllerPagina ");
            _baseQuery.Append("       ,UtilizadorCriacao ");
            _baseQuery.Append("       ,DataCriacao ");
            _baseQuery.Append("       ,UtilizadorAlteracao ");
            _baseQuery.Append("       ,DataAlteracao ");
            // (nolock) reads without shared locks, so uncommitted rows can be returned.
            _baseQuery.Append(" FROM tbGruposUtilizadoresPaginas (nolock) ");
            _baseQuery.Append(" ##WHERE## ");
        }

        /// <summary>   
        /// Método que devolve todos os registos da tabela tbGruposUtilizadoresPaginas    
        /// </summary> 
        public List<TbGruposUtilizadoresPaginas> DevolveTodos()
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The empty replacement returns every group and page pair.
            painelQuery = painelQuery.Replace("##WHERE##", "");

            return _con.GetRecordsDs(painelQuery).Tables[0].DataTableToEntityList<TbGruposUtilizadoresPaginas>();
        }

        /// <summary>   
        /// Método que adicionar um novo registo a tabela tbGruposUtilizadoresPaginas   
        /// </summary> 
        public bool AdicionaRegisto(TbGruposUtilizadoresPaginas modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                IDtoToSql<TbGruposUtilizadoresPaginas> query = new DtoToSql<TbGruposUtilizadoresPaginas>();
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

        /// <summary>   
        /// Método que Apaga o registo pelo IdGrupoUtilizador e pelo ControllerPagina   
        /// </summary> 
        public bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                // Both keys must match, so this removes one group's access to one controller page.
                // No match still returns true.
                string query = "DELETE FROM tbGruposUtilizadoresPaginas WHERE tbGruposUtilizadoresPaginas.IdGrupoUtilizador=@IdGrupoUtilizador AND tbGruposUtilizadoresPaginas.ControllerPagina=@ControllerPagina";
                var parametros = new List<System.Data.SqlClient.SqlParameter> 
                {
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@IdGrupoUtilizador", Value = idGrupoUtilizador },
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@ControllerPagina", Value = controllerPagina }
                };
                
                _con.SetExecute(query, parametros);

                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;

                if (ex.InnerException != null)
                    saiMensagem += ex.InnerException.Message;
            }

            return false;
        }
    }
}
