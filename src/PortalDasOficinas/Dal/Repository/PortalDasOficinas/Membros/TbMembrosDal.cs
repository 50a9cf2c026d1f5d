using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros
{
    /// <summary>   
    /// Classe de Acesso a Dados da tabela TbMembros   
    /// </summary>   
    public class TbMembrosDal : ITbMembrosDal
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
        public TbMembrosDal()
        {
            _con = new Connection();
        }

        /// <summary>
        /// Construtor Parametrizado.
        /// </summary>
        /// <param name="connectionString"></param>
        public TbMembrosDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>   
        /// Método para Construir a Query de acordo com as Propriedades de TbMembros   
        /// </summary>   
        private void Inicializar()
        {
            _baseQuery = new StringBuilder();

            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("       Id ");
            _baseQuery.Append("       ,CodigoSoftware ");
            _baseQuery.Append("       ,Nome ");
            _baseQuery.Append("       ,BackgroundColor ");
            _baseQuery.Append("       ,BackgroundColorSelected ");
            _baseQuery.Append("       ,ForegoundColor ");
            _baseQuery.Append("       ,ForegoundColorSelected ");
            _baseQuery.Append("       ,Logotipo ");
            // ConnectionString is read with every member row, DevolveTodos included.
            _baseQuery.Append("       ,ConnectionString ");
            // (nolock) reads without shared locks, so uncommitted rows can be returned.
            _baseQuery.Append(" FROM tbMembros (nolock) ");
            _baseQuery.Append(" ##WHERE## ");
        }

        /// <summary>   
        /// Método que devolve todos os registos da tabela tbMembros    
        /// </summary> 
        public List<TbMembros> DevolveTodos()
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The empty replacement drops the filter, so every member is returned.
            painelQuery = painelQuery.Replace("##WHERE##", "");

            return _con.GetRecordsDs(painelQuery).Tables[0].DataTableToEntityList<TbMembros>();
        }

        /// <summary>   
        /// Método que devolve o registo pelo Id   
        /// </summary> 
        public TbMembros DevolveRegistoPeloId(int id)
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbMembros.Id = @Id");
            var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Id", Value = id } };

            // Yields null when no member has this Id.
            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbMembros>().FirstOrDefault();
        }

        /// <summary>   
        /// Método que adicionar um novo registo a tabela tbMembros   
        /// </summary> 
        public bool AdicionaRegisto(TbMembros modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                IDtoToSql<TbMembros> query = new DtoToSql<TbMembros>();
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
        /// Método que altera o registo na tabela tbMembros   
        /// </summary>  
        public bool AlteraRegisto(TbMembros modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            // saiId stays 0 on success and becomes -1 only on failure.
            saiId = 0;

            try
            {
                var query = ((IDtoToSql<TbMembros>)new DtoToSql<TbMembros>()).GetUpdateQuery(modelo, _con.BaseDados());
                // The update text runs without a parameter list.
                _con.SetExecute(query);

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

        /// <summary>   
        /// Método que Apaga o registo na tabela tbMembros   
        /// </summary> 
        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                string query = "DELETE FROM TbMembros WHERE TbMembros.Id=@Id";
                var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Id", Value = id } };
                // A missing Id still returns true. Only an exception gives false.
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
