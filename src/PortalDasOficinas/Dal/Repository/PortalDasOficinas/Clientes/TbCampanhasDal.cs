/*
 * Reads and writes tbCampanhas rows through a connection object created in the constructor. Each
 * read first calls Inicializar to rebuild the shared _baseQuery, copies it to a string, swaps the
 * ##WHERE## marker for a filter bound to a named parameter, runs it with GetRecordsDs and maps the
 * first result table to TbCampanhas objects. DtoToSql builds the insert and update from the model,
 * and the delete is a fixed parameterised statement. Write methods catch exceptions and report
 * them through a false return, saiId of -1 and saiMensagem.
 */
using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Clientes
{
    public class TbCampanhasDal : ITbCampanhasDal
    {
        #region "Privates"

        private readonly IConnection _con;
        /// <summary>
        /// Rebuilt by every Inicializar call and null before the first one, so any code that reads
        /// it must call Inicializar first.
        /// </summary>
        private StringBuilder _baseQuery;

        #endregion "Privates"



        #region "Ctor"
        public TbCampanhasDal()
        {
            _con = new AdoNet.Sql.Connection();
        }

        public TbCampanhasDal(string connectionString)
        {
            _con = new AdoNet.Sql.Connection(connectionString);
        }
        #endregion "Ctor"



        #region "Privates Methods"

        /// <summary>
        /// Readers find the filter slot by the exact text ##WHERE##. Renaming it here means
        /// changing every Replace call as well.
        /// </summary>
        private void Inicializar()
        {
            _baseQuery = new StringBuilder();
            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("       Id ");
            _baseQuery.Append("       ,Titulo ");
            _baseQuery.Append("       ,SubTitulo ");
            _baseQuery.Append("       ,Descricao ");
            _baseQuery.Append("       ,DataInicio ");
            _baseQuery.Append("       ,DataFim ");
            _baseQuery.Append("       ,Imagem ");
            _baseQuery.Append("       ,Ativo ");
            _baseQuery.Append("       ,UtilizadorCriacao ");
            _baseQuery.Append("       ,DataCriacao ");
            _baseQuery.Append("       ,UtilizadorAlteracao ");
            _baseQuery.Append("       ,DataAlteracao ");
            _baseQuery.Append("       ,IdMembro ");
            _baseQuery.Append(" FROM tbCampanhas (nolock) ");
            _baseQuery.Append(" ##WHERE## ");
        }
        #endregion "Privates Methods"



        #region "Methods" 

        public List<TbCampanhas> DevolveTodos(int idMembro)
        {
            Inicializar();
            var sql = _baseQuery.ToString();
            // Only campaigns whose IdMembro equals the argument are returned, and with no ORDER BY
            // their order is not fixed.
            sql = sql.Replace("##WHERE##", " WHERE IdMembro=@IdMembro");
            var parametros = new List<SqlParameter>
            {
                new SqlParameter{ParameterName="@IdMembro",Value=idMembro}
            };
            var res = _con.GetRecordsDs(sql, parametros);
            return res.Tables[0].DataTableToEntityList<TbCampanhas>();
        }
        public TbCampanhas DevolveRegistoPeloId(int id)
        {
            Inicializar();
            var sql = _baseQuery.ToString();
            sql = sql.Replace("##WHERE##", " WHERE tbCampanhas.Id = @Id");
            var parametros = new List<SqlParameter>
            {
                new SqlParameter{ParameterName="@Id",Value=id}
            };
            var res = _con.GetRecordsDs(sql, parametros);
            // FirstOrDefault gives null when no campaign has this Id, so callers must check for
            // null.
            return res.Tables[0].DataTableToEntityList<TbCampanhas>()
                .FirstOrDefault();
        }

        /// <summary>
        /// saiId takes the value returned by ExecInsertQuery. On any exception it is -1, and
        /// saiMensagem holds the exception message followed directly by the inner exception's
        /// message with no separator, e.g. "A" and "B" become "AB".
        /// </summary>
        public bool AdicionaRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                IDtoToSql<TbCampanhas> dtoToSql = new DtoToSql<TbCampanhas>();
                saiId = dtoToSql.ExecInsertQuery(modelo, _con.BaseDados());

                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;

                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// The update text comes from GetUpdateQuery and runs with no parameter list. saiId stays 0
        /// on success and becomes -1 only on failure.
        /// </summary>
        public bool AlteraRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                IDtoToSql<TbCampanhas> dtoToSql = new DtoToSql<TbCampanhas>();
                var cmdUpdate = dtoToSql.GetUpdateQuery(modelo, _con.BaseDados());
                _con.SetExecute(cmdUpdate);

                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;

                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                // Returns true whenever the statement runs, even if no row has this Id, because
                // the result of SetExecute is not inspected.
                var sqlDel = "DELETE FROM TbCampanhas WHERE TbCampanhas.Id=@Id";
                var parametros = new List<SqlParameter>
                {
                    new SqlParameter{ParameterName="@Id",Value=id}
                };
                _con.SetExecute(sqlDel, parametros);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;

                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }
        #endregion
    }
}
