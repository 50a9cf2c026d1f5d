/*
 * Reads and writes tbGruposUtilizadores rows through a connection made in the constructor,
 * optionally from a given connection string. Reads call Inicializar to rebuild _baseQuery, replace
 * its ##WHERE## marker with an empty string or an Id filter, run it through GetRecordsDs and map
 * the first result table to TbGruposUtilizadores objects. Insert and update text come from
 * DtoToSql, built from the model, while the delete and the designation check use fixed
 * parameterised SQL. Write methods catch exceptions and instead return false, set saiId to -1 and
 * put the exception text in saiMensagem.
 */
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
    /// Classe de Acesso a Dados da tabela TbGruposUtilizadores   
    /// </summary>   
    public class TbGruposUtilizadoresDal : ITbGruposUtilizadoresDal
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
        public TbGruposUtilizadoresDal()
        {
            _con = new Connection();
        }

        /// <summary>
        /// Construtor Parametrizado.
        /// </summary>
        /// <param name="connectionString"></param>
        public TbGruposUtilizadoresDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>   
        /// Método para Construir a Query de acordo com as Propriedades de TbGruposUtilizadores   
        /// </summary>   
        private void Inicializar()
        {
            // Builds a fresh builder on every call so each read starts from the same SELECT. A
            // read that skipped this call would find _baseQuery null on first use, or reuse the
            // previous text.
            _baseQuery = new StringBuilder();

            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("       Id ");
            _baseQuery.Append("       ,CodigoSoftware ");
            _baseQuery.Append("       ,Designacao ");
            _baseQuery.Append("       ,EntidadeCliente ");
            _baseQuery.Append("       ,Ativo ");
            _baseQuery.Append("       ,UtilizadorCriacao ");
            _baseQuery.Append("       ,DataCriacao ");
            _baseQuery.Append("       ,UtilizadorAlteracao ");
            _baseQuery.Append("       ,DataAlteracao ");
            _baseQuery.Append("       ,Defeito ");
            _baseQuery.Append(" FROM tbGruposUtilizadores (nolock) ");
            _baseQuery.Append(" ##WHERE## ");
        }

        /// <summary>   
        /// Método que devolve todos os registos da tabela tbGruposUtilizadores    
        /// </summary> 
        public List<TbGruposUtilizadores> DevolveTodos()
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The empty replacement drops the filter and returns every group. With no ORDER BY,
            // the row order is whatever the server returns.
            painelQuery = painelQuery.Replace("##WHERE##", "");

            return _con.GetRecordsDs(painelQuery).Tables[0].DataTableToEntityList<TbGruposUtilizadores>();
        }

        /// <summary>   
        /// Método que devolve o registo pelo Id   
        /// </summary> 
        public TbGruposUtilizadores DevolveRegistoPeloId(int id)
        {
            Inicializar();

            string painelQuery = _baseQuery.ToString();
            // The Id is bound as the @Id parameter rather than joined into the query text.
            painelQuery = painelQuery.Replace("##WHERE##", " WHERE tbGruposUtilizadores.Id = @Id");
            var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Id", Value = id } };

            // FirstOrDefault yields null when no group has this Id.
            return _con.GetRecordsDs(painelQuery, parametros).Tables[0].DataTableToEntityList<TbGruposUtilizadores>().FirstOrDefault();
        }

        /// <summary>   
        /// Método que adicionar um novo registo a tabela tbGruposUtilizadores   
        /// </summary> 
        public bool AdicionaRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                IDtoToSql<TbGruposUtilizadores> query = new DtoToSql<TbGruposUtilizadores>();
                // On success saiId is the int from ExecInsertQuery and saiMensagem stays empty.
                saiId = query.ExecInsertQuery(modelo, _con.BaseDados());

                return true;
            }
            catch (Exception ex)
            {
                // Failure sets saiId to -1 and joins the outer and inner exception messages with
                // no separator, e.g. "Erro." and "Timeout" give "Erro.Timeout".
                saiId = -1;
                saiMensagem = ex.Message;

                if (ex.InnerException != null)
                    saiMensagem += ex.InnerException.Message;
            }

            return false;
        }

        /// <summary>   
        /// Método que altera o registo na tabela tbGruposUtilizadores   
        /// </summary>  
        public bool AlteraRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                // The generated update runs as plain text with no parameter list. On success saiId
                // keeps 0, since only failure changes it.
                var query = ((IDtoToSql<TbGruposUtilizadores>)new DtoToSql<TbGruposUtilizadores>()).GetUpdateQuery(modelo, _con.BaseDados());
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
        /// Método que Apaga o registo na tabela tbGruposUtilizadores   
        /// </summary> 
        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            try
            {
                // True means the DELETE ran. It is returned even when no row had this Id, because
                // the SetExecute result is ignored.
                string query = "DELETE FROM TbGruposUtilizadores WHERE TbGruposUtilizadores.Id=@Id";
                var parametros = new List<System.Data.SqlClient.SqlParameter> { new System.Data.SqlClient.SqlParameter { ParameterName = "@Id", Value = id } };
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
        /// Looks for a different group that already uses this designation, skipping the row with
        /// the given id. Example: editing group 4 named "Oficina" gives false if only group 4 has
        /// that name, and true if group 7 also has it. For a new group, pass an id that no row has,
        /// so every row is compared.
        /// </summary>
        public bool VerificaSeExiste(int id, string designacao)
        {
            string query = "";
            query += " SELECT ";
            query += "       * ";
            query += " FROM tbGruposUtilizadores (nolock) ";
            query += " WHERE tbGruposUtilizadores.Id != @Id ";
            query += " AND tbGruposUtilizadores.Designacao = @Designacao ";
            var parametros = new List<System.Data.SqlClient.SqlParameter> 
            {
                new System.Data.SqlClient.SqlParameter { ParameterName = "@Id", Value = id },
                new System.Data.SqlClient.SqlParameter { ParameterName = "@Designacao", Value = designacao }
            };


            // The bool from GetAsRecords for this query is returned unchanged.
            return _con.GetAsRecords(query, parametros);
        }
    }
}
