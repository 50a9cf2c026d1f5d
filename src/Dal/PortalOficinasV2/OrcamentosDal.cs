/*
 * Reads and writes budget rows in tbWeb_Orcamentos as OrcamentosModel records through one
 * IConnection set in the constructor. Adding a row first reads the table's maximum Id in its own
 * statement, then inserts the row with that value plus one. The write methods catch exceptions and
 * report them through a boolean result and saiMensagem, while the read methods let exceptions
 * reach the caller. The list read pairs a COUNT with a paged SELECT built from the same filter, so
 * the caller gets one page and the total.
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
    /// Gestão de Dados do Orcamento
    /// </summary>
    public class OrcamentosDal
    {       

        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public OrcamentosDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public OrcamentosDal( string connectionString )
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection( connectionString );
        }

        /// <summary>
        /// Cria um parâmetro de texto; valores nulos passam a texto vazio
        /// </summary>
        private static SqlParameter Parametro( string nome, object valor )
        {
            // Every value goes out as a string; Kms, for example, is sent as its decimal text for
            // SQL Server to convert to the column's type.
            return new SqlParameter( nome, Convert.ToString( valor ) );
        }

        /// <summary>
        /// Adiciona um registo a tabela
        /// </summary>
        /// <returns></returns>
        public bool AdicionaRegisto( OrcamentosModel model, out string saiMensagem  )
        {
            var sql = "";
            // Reads the largest Id in a separate statement before the insert. ISNULL makes an
            // empty table read as 1.
            sql = "select ISNULL(MAX(Id),1) from tbWeb_Orcamentos ";
            var id = 0;
            // If the result does not parse, TryParse leaves id at 0 and the insert uses 1.
            // Otherwise id becomes the maximum plus one, e.g. 8 after 7, or 2 on an empty table.
            int.TryParse( _con.GetValue( sql ), out id );
            id++;

            // VALUES has no column list, so the eleven values must follow the table's column
            // order, the same order DevolveRegistos selects: Id, IdEstado, IdCliente, Matricula,
            // Descricao, Kms, TipoDocumentoGerado, NumeroDocumentoGerado, Data, DataCriacao,
            // UtilizadorCriacao. The two dates are written as 'yyyy-MM-dd HH:mm:ss' literals.
            sql = "INSERT INTO tbWeb_Orcamentos VALUES ("
                + String.Format( "{0},", id )
                + String.Format( "{0},", model.IdEstado )
                + String.Format( "{0},", model.IdCliente )
                + "@Matricula,"
                + "@Descricao,"
                + "@Kms,"
                + "@TipoDocumentoGerado,"
                + "@NumeroDocumentoGerado,"
                + "'" + model.Data.ToString( "yyyy-MM-dd HH:mm:ss") + "',"
                + "'" + model.DataCriacao.ToString( "yyyy-MM-dd HH:mm:ss") + "',"
                + "@UtilizadorCriacao)";
            // The parameter names must match the @ placeholders above; the six values not already
            // in the SQL text are bound here.
            var parameters = new List<SqlParameter>();
            parameters.Add( Parametro( "@Matricula", model.Matricula ) );
            parameters.Add( Parametro( "@Descricao", model.Descricao ) );
            parameters.Add( Parametro( "@Kms", model.Kms ) );
            parameters.Add( Parametro( "@TipoDocumentoGerado", model.TipoDocumentoGerado ) );
            parameters.Add( Parametro( "@NumeroDocumentoGerado", model.NumeroDocumentoGerado ) );
            parameters.Add( Parametro( "@UtilizadorCriacao", model.UtilizadorCriacao ) );
            saiMensagem = "";
            try
            {
                _con.SetExecute( sql, parameters );
                return true;
            }
            catch (Exception ex )
            {
                // The outer and inner exception messages are joined without a separator before
                // false is returned.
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
        public bool AlterarRegisto( OrcamentosModel model, out string saiMensagem  )
        {
            var sql = "";
            // Unlike AgendamentoDal.AlterarRegisto, this update also changes IdEstado, written as
            // a quoted literal that SQL Server converts. IdCliente, DataCriacao and
            // UtilizadorCriacao keep their stored values, and the row is chosen by model.Id.
            sql = "UPDATE tbWeb_Orcamentos SET "
                    + String.Format( " IdEstado = '{0}',", model.IdEstado )
                    + "  Matricula=@Matricula, "
                    + "  Descricao=@Descricao, "
                    + "  Kms=@Kms, "
                    + "  TipoDocumentoGerado=@TipoDocumentoGerado,"
                    + " NumeroDocumentoGerado=@NumeroDocumentoGerado,"
                    + "  Data='" + model.Data.ToString( "yyyy-MM-dd HH:mm:ss") + "' "
                    + "WHERE Id=" + model.Id.ToString();
            var parameters = new List<SqlParameter>();
            parameters.Add( Parametro( "@Matricula", model.Matricula ) );
            parameters.Add( Parametro( "@Descricao", model.Descricao ) );
            parameters.Add( Parametro( "@Kms", model.Kms ) );
            parameters.Add( Parametro( "@TipoDocumentoGerado", model.TipoDocumentoGerado ) );
            parameters.Add( Parametro( "@NumeroDocumentoGerado", model.NumeroDocumentoGerado ) );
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
            // saiMensagem is set on both paths, so the out parameter is always assigned.
            var sql = "DELETE FROM tbWeb_Orcamentos WHERE Id=" + id.ToString();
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
        /// <param name="matricula"></param>
        /// <param name="pagina"></param>
        /// <param name="numeroRegistos"></param>
        /// <param name="idCliente"></param>
        /// <param name="totalRegistos"></param>
        /// <returns></returns>
        public List<OrcamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos, int idCliente, out int totalRegistos )
        {
            var sqlQ = "";
            var sqlC = "";
            // Converts the 1-based page to a 0-based one: page 1 gives OFFSET 0, and page 4 with
            // 25 per page gives OFFSET 75 and FETCH NEXT 25. pagina must be at least 1 and
            // numeroRegistos above 0.
            pagina--;
            // Here a non-empty matricula filters the Matricula column itself, with single quotes
            // doubled. An idCliente above 0 adds the client filter, and Id>0 lets each filter
            // start with AND.
            sqlC = sqlC + "SELECT COUNT(*) " +
                            " FROM tbWeb_Orcamentos " +
                            " WHERE Id>0 " + ( (!String.IsNullOrEmpty( matricula )) ? "AND Matricula='" + matricula.Replace( "'", "''" ) + "' " : "" ) + ((idCliente > 0) ? String.Format( "AND IdCliente='{0}' ", idCliente ) : "");

            // Uses the same WHERE text as the count, newest Data first; OFFSET/FETCH needs the
            // ORDER BY.
            sqlQ = sqlQ +
                            "SELECT " +
                              " Id, " +
                              " IdEstado, " +
                              " IdCliente, " +
                              " Matricula, " +
                              " Descricao, " +
                              " Kms, " +
                              " TipoDocumentoGerado, " +
                              " NumeroDocumentoGerado, " +
                              " Data, " +
                              " DataCriacao, " +
                              " UtilizadorCriacao " +
                            " FROM tbWeb_Orcamentos " +
                            " WHERE Id>0 " + ( (!String.IsNullOrEmpty( matricula )) ? "AND Matricula='" + matricula.Replace( "'", "''" ) + "' " : "" ) + ((idCliente > 0) ? String.Format( "AND IdCliente='{0}' ", idCliente ) : "") + 
                                                    " ORDER BY Data DESC" +
                                                    String.Format( " OFFSET({0}) ROWS FETCH NEXT({1}) ROWS ONLY", pagina * numeroRegistos, numeroRegistos );
            // The total is parsed from the count query before the page is read, and it counts
            // every matching row, not just this page.
            totalRegistos = int.Parse( _con.GetValue( sqlC ) );
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<OrcamentosModel>();
        }

        /// <summary>
        /// Dados do id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public OrcamentosModel DevolveRegistoId( int id )
        {
            var sqlQ = "SELECT " +
                              "    Id, " +
                              "    IdEstado, " +
                              "    IdCliente, " +
                              "    Matricula, " +
                              "    Descricao, " +
                              "    Kms, " +
                              "    TipoDocumentoGerado, " +
                              "    NumeroDocumentoGerado, " +
                              "    Data, " +
                              "    DataCriacao, " +
                              "    UtilizadorCriacao " +
                              "FROM tbWeb_Orcamentos " +
                              String.Format( " WHERE Id = {0}", id );
            // Returns null when no row has this Id; SingleOrDefault throws if more than one row
            // does.
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<OrcamentosModel>().SingleOrDefault();
        }
    }
}
