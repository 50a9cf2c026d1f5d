/*
 * Reads and writes workshop messages in tbWeb_Mensagens_Oficina as MensagensModel records, joining
 * tbOperadores on reads to supply the operator's name. Both reads alias every column to the name
 * that DataTableToEntityList receives for the model. A new message gets its inCodigo as the
 * table's maximum plus one, and the lookup and the insert run under one static lock. Three update
 * methods set the read, accepted and broadcast flags on one message by inCodigo and report
 * failures through saiMensagem instead of throwing.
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
    /// Gestão de Dados do Mensagens
    /// </summary>
    public class MensagensDal
    {       

        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        /// <summary>
        /// Static, so one lock is shared by every MensagensDal instance in the process.
        /// AdicionaRegisto holds it from reading the maximum inCodigo until its insert finishes, so
        /// two calls in the process cannot take the same number.
        /// </summary>
        private static readonly object _lockInCodigo = new object();

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public MensagensDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        /// <summary>
        /// Definição de Connection para dados do site
        /// </summary>
        public MensagensDal( string connectionString )
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection( connectionString );
        }

        /// <summary>
        /// Devolve os registos
        /// </summary>
        /// <returns></returns>
        public List<MensagensModel> DevolveRegistos( int idCliente, int pagina, int numeroRegistos, bool? broadCast, out int totalRegistos )
        {
            // Turns the caller's 1-based page into a 0-based one: page 2 with 20 per page gives
            // OFFSET 20 and FETCH NEXT 20 (rows 21-40).
            pagina--;
            var sqlQ = "";
            var sqlC = "";
            // A broadCast of null or true adds no filter. Only false restricts the rows to
            // loBroadcast=0, which means not yet marked by MarcaBroadCast. The page query below
            // repeats the same client and broadcast conditions, so the total and the page use one
            // filter.
            sqlC = sqlC + "select COUNT(*) " +
                            "  from tbWeb_Mensagens_Oficina " +
                            String.Format( " where tbWeb_Mensagens_Oficina.inCliente={0} ", idCliente ) +
                            ( (broadCast.HasValue && !broadCast.Value ) ? "AND tbWeb_Mensagens_Oficina.loBroadcast=0 " : "" );

            // The single-quoted aliases become the column names passed to DataTableToEntityList.
            // teProcesso comes back as Matricula, with NULL turned into an empty string. The inner
            // join leaves out any message whose byOperador has no tbOperadores row. ORDER by Data
            // sorts on the dhData alias, newest first, which OFFSET/FETCH requires.
            sqlQ = sqlQ +
                            "select " +
                            "  tbWeb_Mensagens_Oficina.inCodigo 'Id', " +
                            "  tbWeb_Mensagens_Oficina.inCliente 'IdCliente', " +
                            "  tbWeb_Mensagens_Oficina.teDocumento_Tipo 'TipoDocumento', " +
                            "  tbWeb_Mensagens_Oficina.inDocumento_Numero 'NumeroDocumento', " +
                            "  tbWeb_Mensagens_Oficina.byOperador 'IdOperador', " +
                            "  tbOperadores.teNome 'NomeOperador', " +
                            "  tbWeb_Mensagens_Oficina.teMensagem_Assunto 'Titulo', " +
                            "  tbWeb_Mensagens_Oficina.teMensagem 'Detalhe', " +
                            "  tbWeb_Mensagens_Oficina.inTipo 'IdTipo', " +
                            "  tbWeb_Mensagens_Oficina.dhData 'Data', " +
                            "  tbWeb_Mensagens_Oficina.loLida 'Lida', " +
                            "  tbWeb_Mensagens_Oficina.loAceite 'Aceite', " +
                            "  tbWeb_Mensagens_Oficina.loBroadcast 'Broadcast', " +
                            "  tbWeb_Mensagens_Oficina.teSocketKey 'SocketKey', " +
                            "  ISNULL(tbWeb_Mensagens_Oficina.teProcesso,'') 'Matricula', " +
                            "  tbWeb_Mensagens_Oficina.inDossier 'IdDossier' " +
                            "  from tbWeb_Mensagens_Oficina " +
                            "    inner join tbOperadores on tbOperadores.byNumero=tbWeb_Mensagens_Oficina.byOperador " +
                            String.Format( " where tbWeb_Mensagens_Oficina.inCliente={0} ", idCliente ) +
                            ( (broadCast.HasValue && !broadCast.Value ) ? "AND tbWeb_Mensagens_Oficina.loBroadcast=0 " : "" ) +
                            " ORDER by Data desc " +
                            String.Format( " OFFSET({0}) ROWS FETCH NEXT({1}) ROWS ONLY", pagina * numeroRegistos, numeroRegistos) ;
            // The count is read before the page, and totalRegistos counts all filtered messages of
            // the client, not just those on this page.
            totalRegistos = int.Parse( _con.GetValue( sqlC ) );
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<MensagensModel>();
        }

        /// <summary>
        /// Devolve o número de registos por ler
        /// </summary>
        /// <returns></returns>
        public int DevolveRegistosPorLer( int idCliente )
        {
            var sqlC = "";
            // Counts every unread message (loLida = 0) of the client, broadcast or not. MarcaLida
            // and MarcaAceite are the calls that lower this number.
            sqlC = sqlC + "select COUNT(*) " +
                            "  from tbWeb_Mensagens_Oficina " +
                            String.Format( " where tbWeb_Mensagens_Oficina.inCliente={0} and TbWeb_Mensagens_Oficina.loLida = 0", idCliente );

            return int.Parse(_con.GetValue( sqlC ));
        }

        /// <summary>
        /// Adiciona um registo a tabela
        /// </summary>
        /// <returns></returns>
        public int AdicionaRegisto( MensagensModel model, out string saiMensagem  )
        {
            // The lookup and the insert run as one unit under the static lock. Without it, two
            // threads could read the same maximum and insert the same inCodigo.
            lock ( _lockInCodigo )
            {
            // Must be read inside the lock. An empty table gives 1, and a largest inCodigo of 41
            // gives 42.
            var id = GetMaxInCodigo();
            var sql = new System.Text.StringBuilder();
            // The columns are listed explicitly, so loBroadcast, teSocketKey, teProcesso and
            // inDossier are not written here and get whatever the table supplies for omitted
            // columns.
            sql.Append( " INSERT INTO tbWeb_Mensagens_Oficina" );
            sql.Append( " (" );
            sql.Append( "          inCodigo" );
            sql.Append( "          ,inCliente" );
            sql.Append( " 		    ,inDocumento_Numero" );
            sql.Append( " 		    ,teDocumento_Tipo" );
            sql.Append( " 		    ,dhData" );
            sql.Append( " 		    ,byOperador" );
            sql.Append( " 		    ,teMensagem_Assunto" );
            sql.Append( " 		    ,teMensagem" );
            sql.Append( " 		    ,inTipo" );
            sql.Append( " 		    ,loLida" );
            sql.Append( " 		    ,loAceite" );
            sql.Append( " )" );
            sql.Append( " VALUES" );
            sql.Append( " (" );
            sql.Append( " 		        @inCodigo" );
            sql.Append( " 		       ,@inCliente" );
            sql.Append( " 		       ,@inDocumento_Numero" );
            sql.Append( " 		       ,@teDocumento_Tipo" );
            sql.Append( " 		       ,@dhData" );
            sql.Append( " 		       ,@byOperador" );
            sql.Append( " 		       ,@teMensagem_Assunto" );
            sql.Append( " 		       ,@teMensagem" );
            sql.Append( " 		       ,@inTipo" );
            sql.Append( " 		       ,@loLida" );
            sql.Append( " 		       ,@loAceite" );
            sql.Append( " )" );
            // The stored procedure runs in the same batch right after the INSERT, with the table
            // name as its argument. T-SQL accepts the EXEC directly after the closing parenthesis,
            // so no separator is needed.
            sql.Append( "EXEC WebTrataCamposNulls 'tbWeb_Mensagens_Oficina'" );

            var parameters = new List<SqlParameter>();
            // inCodigo and inCliente are sent as strings for SQL Server to convert.
            // teDocumento_Tipo is always empty, dhData is the application's local time at the
            // call, and a new message always starts as neither read nor accepted.
            parameters.Add( new SqlParameter( "@inCodigo", id.ToString() ) );
            parameters.Add( new SqlParameter( "@inCliente", model.IdCliente.ToString()  ) );
            parameters.Add( new SqlParameter( "@inDocumento_Numero", model.NumeroDocumento ) );
            parameters.Add( new SqlParameter( "@teDocumento_Tipo", "" ) );
            parameters.Add( new SqlParameter( "@dhData", DateTime.Now ) );
            parameters.Add( new SqlParameter( "@byOperador", model.IdOperador ) );
            parameters.Add( new SqlParameter( "@teMensagem_Assunto", model.Titulo ) );
            parameters.Add( new SqlParameter( "@teMensagem", model.Detalhe ) );
            parameters.Add( new SqlParameter( "@inTipo", model.IdTipo ) );
            parameters.Add( new SqlParameter( "@loLida", false ) );
            parameters.Add( new SqlParameter( "@loAceite", false ) );

            try
            {
                _con.SetExecute( sql.ToString(), parameters );
                // Returns the new inCodigo so the caller can pass it to DevolveId or the Marca
                // methods. saiMensagem is "OK" here, where the other methods leave an empty string
                // on success.
                saiMensagem = "OK";
                return id;
            }
            catch (Exception ex )
            {
                // On failure the method returns 0 and sets saiMensagem to "Erro - " plus the outer
                // exception's message only, without the inner message the other methods add.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
            }
        }

        /// <summary>
        /// Devolve o proximo Id
        /// </summary>
        /// <returns></returns>
        private int GetMaxInCodigo()
        {
            // ISNULL makes an empty table read as maximum 0, so the first code is 1. The only
            // caller holds _lockInCodigo around this call and the insert that uses its result.
            return int.Parse( _con.GetValue( "SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Mensagens_Oficina" ) ) + 1;
        }

        /// <summary>
        /// Devolve o registo do id
        /// </summary>
        /// <returns></returns>
        public MensagensModel DevolveId( int id )
        {
            var sqlQ = "";
            // Uses the same aliases and tbOperadores join as DevolveRegistos, filtered by inCodigo
            // only, so broadcast state does not matter here.
            sqlQ = sqlQ +
                            "select " +
                            "  tbWeb_Mensagens_Oficina.inCodigo 'Id', " +
                            "  tbWeb_Mensagens_Oficina.inCliente 'IdCliente', " +
                            "  tbWeb_Mensagens_Oficina.teDocumento_Tipo 'TipoDocumento', " +
                            "  tbWeb_Mensagens_Oficina.inDocumento_Numero 'NumeroDocumento', " +
                            "  tbWeb_Mensagens_Oficina.byOperador 'IdOperador', " +
                            "  tbOperadores.teNome 'NomeOperador', " +
                            "  tbWeb_Mensagens_Oficina.teMensagem_Assunto 'Titulo', " +
                            "  tbWeb_Mensagens_Oficina.teMensagem 'Detalhe', " +
                            "  tbWeb_Mensagens_Oficina.inTipo 'IdTipo', " +
                            "  tbWeb_Mensagens_Oficina.loBroadcast 'Broadcast', " +
                            "  tbWeb_Mensagens_Oficina.teSocketKey 'SocketKey', " +
                            "  tbWeb_Mensagens_Oficina.dhData 'Data', " +
                            "  ISNULL(tbWeb_Mensagens_Oficina.teProcesso,'') 'Matricula', " +
                            "  tbWeb_Mensagens_Oficina.loLida 'Lida', " +
                            "  tbWeb_Mensagens_Oficina.loAceite 'Aceite', " +
                            "  tbWeb_Mensagens_Oficina.inDossier 'IdDossier'  " +
                            "  from tbWeb_Mensagens_Oficina " +
                            "    inner join tbOperadores on tbOperadores.byNumero=tbWeb_Mensagens_Oficina.byOperador " +
                            String.Format( " where tbWeb_Mensagens_Oficina.inCodigo={0} ", id );
            // Returns null when no message has this inCodigo or when its operator has no
            // tbOperadores row. SingleOrDefault throws if several rows match.
            return _con.GetRecordsDs( sqlQ ).Tables[ 0 ].DataTableToEntityList<MensagensModel>().SingleOrDefault();
        }

        /// <summary>
        /// Altera uma mensagem para lida
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool MarcaLida( int id, out string saiMensagem  )
        {
            // Sets only the read flag and leaves loAceite as it is.
            var sql = "UPDATE tbWeb_Mensagens_Oficina SET loLida=1 WHERE inCodigo=" + id.ToString();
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
        /// Altera uma mensagem para lida e aceite
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool MarcaAceite( int id, out string saiMensagem  )
        {
            // Sets read and accepted together, so an accepted message also drops out of the
            // DevolveRegistosPorLer count.
            var sql = "UPDATE tbWeb_Mensagens_Oficina SET loLida=1, loAceite=1 WHERE inCodigo=" + id.ToString();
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
        /// Marca uma mensagem como difundida e guarda a chave do socket
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool MarcaBroadCast( int id, string key, out string saiMensagem  )
        {
            // The key goes in as a parameter while the id is appended as digits. Once loBroadcast
            // is 1, the message no longer appears in DevolveRegistos when broadCast is false.
            var sql = "UPDATE tbWeb_Mensagens_Oficina SET loBroadcast=1, teSocketKey=@teSocketKey WHERE inCodigo=" + id.ToString();
            var parameters = new List<SqlParameter>();
            // A null key is stored as an empty string.
            parameters.Add( new SqlParameter( "@teSocketKey", key ?? "" ) );
            try
            {
                _con.SetExecute( sql, parameters );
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
    }
}
