/*
 * Reads and writes booking rows in tbWebAgendamento as AgendamentosModel records through one
 * IConnection set in the constructor. The add, change and delete methods catch any exception,
 * return false and pass its message out through saiMensagem, while the read methods let exceptions
 * reach the caller. A new Id is computed inside the INSERT itself from the table's current
 * maximum. The list read runs a COUNT and a paged SELECT built from the same WHERE clause, so the
 * caller gets one page plus the total for paging.
 */
using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Model.PortalOficinasV2;


namespace Dal.PortalOficinasV2
{
    /// <summary>
    /// Gestão de Dados do Agendamento
    /// </summary>
    public class AgendamentoDal
    {       

        /// <summary>
        /// Set once by either constructor; every query in the class goes through it, so the
        /// connection string chosen at construction decides the database for each call.
        /// </summary>
        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public AgendamentoDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public AgendamentoDal( string connectionString )
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection( connectionString );
        }

        /// <summary>
        /// Cria um parâmetro de texto; valores nulos passam a texto vazio
        /// </summary>
        private static SqlParameter Parametro( string nome, object valor )
        {
            // Every value, numbers included, goes out as a string: for Kms 125000 the parameter
            // holds "125000", and SQL Server converts it to the column's type when the statement
            // runs.
            return new SqlParameter( nome, Convert.ToString( valor ) );
        }

        /// <summary>
        /// Adiciona um registo a tabela
        /// </summary>
        /// <returns></returns>
        public bool AdicionaRegisto( AgendamentosModel model, out string saiMensagem  )
        {
            var sql = "";

            // INSERT ... SELECT has no column list, so the values must follow the table's column
            // order, the same order DevolveRegistos reads. MAX is an aggregate and every other
            // item is a constant or parameter, so the SELECT yields exactly one row even on an
            // empty table. The new Id is MAX+1, e.g. 8 when the largest is 7, and 2 on an empty
            // table because ISNULL supplies 1. UPDLOCK, HOLDLOCK keep the read range locked until
            // the statement ends, so two such inserts run one after the other.
            sql = "INSERT INTO tbWebAgendamento SELECT "
                + "ISNULL(MAX(Id),1)+1,"
                + String.Format( "{0},", model.IdEstado )
                + String.Format( "{0},", model.IdCliente )
                + "@Matricula,"
                + "@Titulo,"
                + "@Descricao,"
                + "@Kms,"
                + "'" + model.Data.ToString( "yyyy-MM-dd'T'HH:mm:ss") + "',"
                + "'" + model.DataCriacao.ToString( "yyyy-MM-dd'T'HH:mm:ss") + "',"
                + "@UtilizadorCriacao FROM tbWebAgendamento WITH (UPDLOCK, HOLDLOCK)";
            // Only the text fields and Kms are bound here; IdEstado, IdCliente and both dates are
            // already in the SQL text, the dates as ISO 8601 'T' literals.
            var parameters = new List<SqlParameter>();
            parameters.Add( Parametro( "@Matricula", model.Matricula ) );
            parameters.Add( Parametro( "@Titulo", model.Titulo ) );
            parameters.Add( Parametro( "@Descricao", model.Descricao ) );
            parameters.Add( Parametro( "@Kms", model.Kms ) );
            parameters.Add( Parametro( "@UtilizadorCriacao", model.UtilizadorCriacao ) );
            saiMensagem = "";
            try
            {
                _con.SetExecute( sql, parameters );
                return true;
            }
            catch (Exception ex )
            {
                // The outer and inner exception messages are joined with no separator, and the
                // method then falls through to return false.
                saiMensagem = ex.Message;
                if ( ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// Altera um registo a tabela
        /// </summary>
        /// <returns></returns>
        public bool AlterarRegisto( AgendamentosModel model, out string saiMensagem  )
        {
            var sql = "";
            // Only Matricula, Titulo, Descricao, Kms and Data change; IdEstado, IdCliente,
            // DataCriacao and UtilizadorCriacao keep their stored values. The row is chosen by
            // model.Id, so the model must carry the Id of an existing row, for example one read
            // through DevolveRegistoId.
            sql = "UPDATE tbWebAgendamento SET "
                    + "  Matricula=@Matricula, "
                    + "  Titulo=@Titulo, "
                    + "  Descricao=@Descricao, "
                    + "  Kms=@Kms, "
                    + "  Data='" + model.Data.ToString( "yyyy-MM-dd'T'HH:mm:ss") + "' "
                    + "WHERE Id=" + model.Id.ToString();
            var parameters = new List<SqlParameter>();
            parameters.Add( Parametro( "@Matricula", model.Matricula ) );
            parameters.Add( Parametro( "@Titulo", model.Titulo ) );
            parameters.Add( Parametro( "@Descricao", model.Descricao ) );
            parameters.Add( Parametro( "@Kms", model.Kms ) );
            saiMensagem = "";
            try
            {
                _con.SetExecute( sql, parameters );
                return true;
            }
            catch (Exception ex )
            {
                saiMensagem = ex.Message;
                if ( ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// Apagar um registo
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ApagaRegisto( int id, out string saiMensagem  )
        {
            // saiMensagem is assigned in both the try and the catch, so the out parameter is
            // always set before the method returns.
            var sql = "DELETE FROM tbWebAgendamento WHERE Id=" + id.ToString();
            try
            {
                _con.SetExecute( sql );
                saiMensagem = "";
                return true;
            }
            catch (Exception ex )
            {
                saiMensagem = ex.Message;
                if ( ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }
            return false;
        }

        /// <summary>
        /// Devolve os registos
        /// </summary>
        /// <param name="pagina"></param>
        /// <param name="numeroRegistos"></param>
        /// <param name="idCliente"></param>
        /// <param name="totalRegistos"></param>
        /// <param name="matricula"></param>
        /// <returns></returns>
        public List<AgendamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos, int idCliente, out int totalRegistos )
        {
            var sqlQ = "";
            var sqlC = "";
            // Callers number pages from 1, and this makes the page 0-based. Page 3 with 10 per
            // page becomes OFFSET 20, FETCH NEXT 10 (rows 21-30), and page 1 starts at OFFSET 0.
            // pagina must be at least 1 and numeroRegistos above 0, because SQL Server rejects a
            // negative OFFSET and a zero FETCH.
            pagina--;
            // Id>0 is a base condition, so each optional filter can start with AND. A non-empty
            // matricula filters on UtilizadorCriacao, with single quotes doubled so the value
            // stays inside the literal. An idCliente of 0 or less drops the client filter.
            sqlC = sqlC + "SELECT COUNT(*) " +
                            " FROM tbWebAgendamento " +
                            " WHERE Id>0 " + ( (!String.IsNullOrEmpty( matricula )) ? "AND UtilizadorCriacao='" + matricula.Replace( "'", "''" ) + "' " : "" ) + ((idCliente > 0) ? String.Format( "AND IdCliente='{0}' ", idCliente ) : "");

            // Uses the same WHERE text as the count, so totalRegistos covers every matching row
            // while this query returns one page of them, newest Data first. OFFSET/FETCH requires
            // the ORDER BY.
            sqlQ = sqlQ +
                            "SELECT " +
                              " Id, " +
                              " IdEstado, " +
                              " IdCliente, " +
                              " Matricula, " +
                              " Titulo, " +
                              " Descricao, " +
                              " Kms, " +
                              " Data, " +
                              " DataCriacao, " +
                              " UtilizadorCriacao " +
                            " FROM tbWebAgendamento " +
                            " WHERE Id>0 " + ( (!String.IsNullOrEmpty( matricula )) ? "AND UtilizadorCriacao='" + matricula.Replace( "'", "''" ) + "' " : "" ) + ((idCliente > 0) ? String.Format( "AND IdCliente='{0}' ", idCliente ) : "") + 
                                                    " ORDER BY Data DESC" +
                                                    String.Format( " OFFSET({0}) ROWS FETCH NEXT({1}) ROWS ONLY", pagina * numeroRegistos, numeroRegistos );
            // The count runs first as its own statement, and its text result is parsed as an int.
            totalRegistos = int.Parse( _con.GetValue( sqlC ) );
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<AgendamentosModel>();
        }

        /// <summary>
        /// Dados do id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AgendamentosModel DevolveRegistoId( int id )
        {
            var sqlQ = "SELECT " +
                              "    Id, " +
                              "    IdEstado, " +
                              "    IdCliente, " +
                              "    Matricula, " +
                              "    Titulo, " +
                              "    Descricao, " +
                              "    Kms, " +
                              "    Data, " +
                              "    DataCriacao, " +
                              "    UtilizadorCriacao " +
                              "FROM tbWebAgendamento " +
                              String.Format( " WHERE Id = {0}", id );
            // Returns null when no row has this Id; SingleOrDefault throws if more than one row
            // does.
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<AgendamentosModel>().SingleOrDefault();
        }

        /// <summary>
        /// Devolve os top 5 da tabela
        /// </summary>
        /// <param name="data"></param>
        /// <param name="idCliente"></param>
        /// <returns></returns>
        public List<Top5VeiculosAgendados> DevolveTop5VeiculosAgendados( DateTime data, int idCliente )
        {
            // Only rows with IdEstado 1 whose Data is on or after the given day qualify. The
            // literal keeps only the date, so the time of data is ignored and that whole day is
            // included. An idCliente above 0 limits the rows to that client. DISTINCT applies to
            // the Matricula and Data pair, so a vehicle booked at two times can appear twice. TOP
            // (5) after ORDER BY Data ASC keeps the five earliest pairs.
            string sqlQ  = "" +
                        "    Select DISTINCT top (5) Matricula, " +
                        "       Data " +
                        "       FROM tbWebAgendamento " +
                        "      WHERE tbWebAgendamento.IdEstado = 1 AND tbWebAgendamento.Data >= '" + data.ToString( "yyyy-MM-dd" ) + "' " +
                        ((idCliente > 0) ? String.Format( " AND tbWebAgendamento.IdCliente='{0}' ", idCliente ) : "") +
                        "   ORDER BY tbWebAgendamento.Data ASC";
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<Top5VeiculosAgendados>();
        }
    }
}
