/*
 * Links platform users to logins from outside providers in tbUtilizadoresLoginsExternos, where
 * each row holds a Utilizador, a FornecedorLogin and a ChaveLogin. Reads rebuild _baseQuery
 * through Inicializar, replace its ##WHERE## marker with an empty string or a column filter, and
 * map the first result table to TbUtilizadoresLoginsExternos. Lookups by provider plus key, or by
 * provider plus user, return one row or null, while the lookup by user returns a list. Delete and
 * the existence check use the Utilizador and FornecedorLogin pair. Inserts come from DtoToSql, and
 * failures are reported through false, saiId -1 and saiMensagem.
 */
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
    /// Classe de Acesso a Dados da tabela TbUtilizadoresLoginsExternos   
    /// </summary>   
    public class TbUtilizadoresLoginsExternosDal : ITbUtilizadoresLoginsExternosDal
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
        public TbUtilizadoresLoginsExternosDal()
        {
            // Uses the parameterless Connection constructor; the other overload passes a
            // connection string instead.
            _con = new Connection();
        }

        /// <summary>
        /// Construtor Parametrizado.
        /// </summary>
        /// <param name="connectionString"></param>
        public TbUtilizadoresLoginsExternosDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>   
        /// Método para Construir a Query de acordo com as Propriedades de TbUtilizadoresLoginsExternos   
        /// </summary>   
        private void Inicializar()
        {
            // Starts a new builder on each call, so the Replace in every read works on untouched
            // text that still holds the ##WHERE## marker.
            _baseQuery = new StringBuilder();

            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("       Utilizador ");
            _baseQuery.Append("       ,FornecedorLogin ");
            _baseQuery.Append("       ,ChaveLogin ");
            _baseQuery.Append("       ,UtilizadorCriacao ");
            _baseQuery.Append("       ,DataCriacao ");
            _baseQuery.Append("       ,UtilizadorAlteracao ");
            _baseQuery.Append("       ,DataAlteracao ");
            _baseQuery.Append(" FROM tbUtilizadoresLoginsExternos (nolock) ");
            // No ORDER BY follows the marker, so list results come back in no fixed order.
            _baseQuery.Append(" ##WHERE## ");
        }

        /// <summary>   
        /// Método que devolve todos os registos da tabela tbUtilizadoresLoginsExternos    
        /// </summary> 
        public List<TbUtilizadoresLoginsExternos> DevolveTodos()
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The empty replacement returns every link of every user.
            painelQuery = painelQuery.Replace("##WHERE##", "");

            return _con.GetRecordsDs(painelQuery).Tables[0].DataTableToEntityList<TbUtilizadoresLoginsExternos>();
        }

        /// <summary>   
        /// Método que devolve o registo pelo Utilizador   
        /// </summary> 
        public List<TbUtilizadoresLoginsExternos> DevolveRegistoPeloUtilizador(string utilizador)
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // A user can match more than one row, so the whole list is returned instead of the
            // first match.
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbUtilizadoresLoginsExternos.Utilizador = @Utilizador");
            var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Utilizador", Value = utilizador } };

            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbUtilizadoresLoginsExternos>();
        }

        /// <summary>   
        /// Método que devolve o registo pelo FornecedorLoginUtilizador   
        /// </summary> 
        public TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin, string utilizador)
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // Both conditions must hold: the same user name under a different provider does not
            // match.
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbUtilizadoresLoginsExternos.FornecedorLogin = @FornecedorLogin AND tbUtilizadoresLoginsExternos.Utilizador = @Utilizador");
            var parametros = new List<System.Data.SqlClient.SqlParameter>
            {
                new System.Data.SqlClient.SqlParameter { ParameterName = "@FornecedorLogin", Value = fornecedorLogin },
                new System.Data.SqlClient.SqlParameter { ParameterName = "@Utilizador", Value = utilizador }
            };

            // Returns null when the pair has no row, and one of the rows, in no fixed order, if
            // several match.
            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbUtilizadoresLoginsExternos>().FirstOrDefault();
        }

        /// <summary>   
        /// Método que devolve o registo pelo FornecedorLogin   
        /// </summary> 
        public TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin)
        {
            // Both the provider and ChaveLogin filter the rows, not the provider alone; the
            // Utilizador of the row found names the platform user.
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbUtilizadoresLoginsExternos.FornecedorLogin = @FornecedorLogin AND tbUtilizadoresLoginsExternos.ChaveLogin = @ChaveLogin");
            var parametros = new List<System.Data.SqlClient.SqlParameter>
            {
                new System.Data.SqlClient.SqlParameter { ParameterName = "@FornecedorLogin", Value = fornecedorLogin },
                new System.Data.SqlClient.SqlParameter { ParameterName = "@ChaveLogin", Value = chaveLogin }
            };

            // Null when no row has this provider and key pair.
            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbUtilizadoresLoginsExternos>().FirstOrDefault();
        }

        /// <summary>   
        /// Método que adicionar um novo registo a tabela tbUtilizadoresLoginsExternos   
        /// </summary> 
        public bool AdicionaRegisto(TbUtilizadoresLoginsExternos modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                IDtoToSql<TbUtilizadoresLoginsExternos> query = new DtoToSql<TbUtilizadoresLoginsExternos>();
                // saiId gets the int returned by ExecInsertQuery. This method does not first look
                // for an existing Utilizador and FornecedorLogin pair; VerificaSeExiste answers
                // that before inserting.
                saiId = query.ExecInsertQuery(modelo, _con.BaseDados());

                return true;
            }
            catch (Exception ex)
            {
                // On failure saiId is -1, and saiMensagem is the outer message with the inner one
                // appended directly after it.
                saiId = -1;
                saiMensagem = ex.Message;

                if (ex.InnerException != null)
                    saiMensagem += ex.InnerException.Message;
            }

            return false;
        }

        /// <summary>   
        /// Método que Apaga o registo pelo Utilizador e pelo FornecedorLogin   
        /// </summary> 
        public bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                // Removes the rows for this user and provider pair. True is returned even when
                // none existed, because the SetExecute result is not read.
                string query = "DELETE FROM tbUtilizadoresLoginsExternos WHERE tbUtilizadoresLoginsExternos.Utilizador = @Utilizador AND tbUtilizadoresLoginsExternos.FornecedorLogin = @FornecedorLogin";
                var parametros = new List<System.Data.SqlClient.SqlParameter>
                {
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@Utilizador", Value = utilizador },
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@FornecedorLogin", Value = fornecedorLogin }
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

        /// <summary>
        /// Uses the same Utilizador and FornecedorLogin pair as ApagaRegisto, so it tells whether a
        /// link for that pair is already stored.
        /// </summary>
        public bool VerificaSeExiste(string utilizador, string fornecedorLogin)
        {
            string query = "";
            query += " SELECT ";
            query += "       * ";
            query += " FROM tbUtilizadoresLoginsExternos (nolock) ";
            // Selects every column, though only whether a row is found matters here.
            query += " WHERE tbUtilizadoresLoginsExternos.Utilizador = @Utilizador AND tbUtilizadoresLoginsExternos.FornecedorLogin = @FornecedorLogin";
            var parametros = new List<System.Data.SqlClient.SqlParameter>
                {
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@Utilizador", Value = utilizador },
                    new System.Data.SqlClient.SqlParameter { ParameterName = "@FornecedorLogin", Value = fornecedorLogin }
                };

            // The bool from GetAsRecords for the query is returned unchanged.
            return _con.GetAsRecords(query, parametros);
        }
    }
}
