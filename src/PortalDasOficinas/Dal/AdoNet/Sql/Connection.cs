/*
 * Wraps ADO.NET access to SQL Server around one connection string held in _baseDados. Each query
 * method gets a new SqlConnection from DbBaseDados, runs one command, and disposes the connection
 * through using, so no connection is shared between calls. Most methods come in pairs: one takes
 * raw SQL text, and the other also attaches a list of SqlParameters. GetPrimaryKey supplies the
 * key metadata DtoToSql relies on, and SetExecuteScalar returns the identity an insert produced.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Configuration;

namespace PortalDasOficinas.Dal.AdoNet.Sql
{
    public class Connection : IConnection
    {
        /// <summary>
        /// The connection string every method connects with; it is also returned by BaseDados().
        /// </summary>
        public readonly string _baseDados;

        public string BaseDados()
        {
            return _baseDados;
        }

        /// <summary>
        /// Resolved through the current web request; outside a request HttpContext.Current is null
        /// and the path is the empty string. Field initializers run before the constructor body, so
        /// the default constructor can use it.
        /// </summary>
        private readonly string ficheiroConfiguracoes = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath("~/Configuracoes/Online/Configuracoes.xml");

        /// <summary>
        /// Uses the "bdZensazo" configured connection string when it exists. Only if that entry is
        /// absent is the "Global_ConnectionZensazo" entry read from the XML file.
        /// </summary>
        public Connection()
        {
            _baseDados = ConfigurationManager.ConnectionStrings["bdZensazo"] != null ? ConfigurationManager.ConnectionStrings["bdZensazo"].ConnectionString : new global::Dal.ZensazoOnline.Data.Configuracoes.Classes.Configuracoes_Dal()
                .DevolveRegistoUnico(ficheiroConfiguracoes, "Global_ConnectionZensazo")
                .Valor;
        }
        /// <summary>
        /// Stores the string as given; the string is only checked later, in DbBaseDados.
        /// </summary>
        public Connection(string connectionString)
        {
            _baseDados = connectionString;
        }

        /// <summary>
        /// Creates the connection without opening it. Every exception is caught and turned into
        /// null, including the one thrown here for an empty or whitespace string and the
        /// NullReferenceException from Trim on a null string. Callers then fail with
        /// NullReferenceException at their first use of the connection.
        /// </summary>
        private SqlConnection DbBaseDados()
        {
            try
            {
                if (_baseDados.Trim().Length == 0)
                {
                    throw new Exception("Classe Connection nao foi corretamente inicializada!");
                }

                var coneccao = new SqlConnection(_baseDados);
                return coneccao;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parameters are attached to this command. A SqlParameter can belong to only one command's
        /// collection, so reusing the same list for another command throws ArgumentException. Fill
        /// adds one DataTable per result set.
        /// </summary>
        public DataSet GetRecordsDs(string sql, List<SqlParameter> sqlParameter)
        {
            using (var connection = DbBaseDados())
            {
                var dataAdapter = new SqlDataAdapter();
                var cmd = new SqlCommand(sql, connection);
                foreach (var par in sqlParameter)
                {
                    cmd.Parameters.Add(par);
                }
                dataAdapter.SelectCommand = cmd;
                var ds = new DataSet();
                connection.Open();
                dataAdapter.Fill(ds);
                connection.Close();
                return ds;
            }
        }

        /// <summary>
        /// Runs raw SQL and returns a DataSet with one table per result set.
        /// </summary>
        public DataSet GetRecordsDs(string strsql)
        {
            using (var connection = DbBaseDados())
            {
                using (var da = new SqlDataAdapter(strsql, connection))
                {
                    connection.Open();
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Reads InitialCatalog from the connection string without connecting; it is empty when the
        /// string names no database.
        /// </summary>
        public string GetDatabaseName()
        {
            var connection = new SqlConnectionStringBuilder(DbBaseDados().ConnectionString);
            return connection.InitialCatalog;
        }
        public DataSet GetPrimaryKey(string tableName)
        {
            var query = new StringBuilder();
            query.Append(" SELECT ");
            query.Append("       t.*");
            query.Append("       ,is_identity ");
            query.Append(" FROM (");
            query.Append(" 	SELECT Col.TABLE_NAME TabName,Col.Column_Name ColName");
            query.Append(" 	FROM ");
            query.Append(" 		INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab, ");
            query.Append(" 		INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col");
            query.Append(" 	WHERE");
            query.Append(" 	 Col.Constraint_Name = Tab.Constraint_Name");
            query.Append(" 	 AND Col.TABLE_NAME=@TableName");
            query.Append(" 	 AND Tab.CONSTRAINT_TYPE='PRIMARY KEY'");
            query.Append(" ) AS t");
            query.Append(" LEFT JOIN sys.columns s on t.colname=s.name");
            query.Append(" WHERE ");
            query.Append("     object_id = object_id(@TableName)");
            var dataset = new DataSet();
            using (var connection = DbBaseDados())
            {

                using (var da = new SqlDataAdapter(query.ToString(), connection))
                {
                    da.SelectCommand.Parameters.Add(new SqlParameter { ParameterName = "@TableName", Value = (object)tableName ?? DBNull.Value });
                    connection.Open();
                    da.Fill(dataset);
                    connection.Close();
                }
            }
            return dataset;

        }

        /// <summary>
        /// Returns the first column of the first row as text. It is "" when there are no rows, and
        /// DBNull also converts to "".
        /// </summary>
        public string GetValue(string strsql)
        {
            string retorno = string.Empty;
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    connection.Open();
                    using (var dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            dr.Read();
                            retorno = Convert.ToString(dr.GetValue(0));
                        }
                    }
                    connection.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// This is the parameterized form of GetValue, with the same empty-string result when no
        /// row comes back.
        /// </summary>
        public string GetValue(string strsql, List<SqlParameter> sqlParameter)
        {
            string retorno = string.Empty;
            using (var connection = DbBaseDados())
            {
                connection.Open();
                var cmd = new SqlCommand(strsql, connection);
                foreach (var par in sqlParameter)
                {
                    cmd.Parameters.Add(par);
                }
                using (var dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        retorno = Convert.ToString(dr.GetValue(0));
                    }
                }
                connection.Close();
            }
            return retorno;
        }

        /// <summary>
        /// The SQL must produce XML, for example with FOR XML. The XML is copied into a string
        /// before the connection is disposed, so the returned reader still works afterwards.
        /// Fragment conformance allows more than one root element.
        /// </summary>
        public XmlReader GetRecordXml(string strsql)
        {
            XmlReader retorno;
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    connection.Open();
                    var xml = new StringBuilder();
                    using (var xr = cmd.ExecuteXmlReader())
                    using (var xw = XmlWriter.Create(xml, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                    {
                        xw.WriteNode(xr, true);
                    }
                    retorno = XmlReader.Create(new System.IO.StringReader(xml.ToString()), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
                    connection.Close();
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Fill(DataTable) keeps only the first result set.
        /// </summary>
        public DataTable GetRecordsDt(string strsql)
        {
            var dt = new DataTable();
            using (var connection = DbBaseDados())
            {
                using (var da = new SqlDataAdapter(strsql, connection))
                {
                    connection.Open();
                    da.Fill(dt);
                    connection.Close();
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns column metadata rather than data: one row per column of the query's result.
        /// KeyInfo adds key and base-table details to each row.
        /// </summary>
        public DataTable GetTableSchema(string query)
        {
            using (var connection = DbBaseDados())
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    command.CommandType = CommandType.Text;
                    connection.Open();
                    DataTable table;
                    using (var reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                    {
                        table = reader.GetSchemaTable();
                    }
                    connection.Close();
                    return table;
                }
            }
        }

        /// <summary>
        /// True when the first result set has at least one row; the rows themselves are not read.
        /// </summary>
        public bool GetAsRecords(string strsql)
        {
            var retorno = false;
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    connection.Open();
                    using (var dr = cmd.ExecuteReader())
                    {
                        retorno = dr.HasRows;
                    }
                    connection.Close();
                }
            }
            return retorno;
        }

        public bool GetAsRecords(string strsql, List<SqlParameter> sqlParameter)
        {
            var retorno = false;
            using (var connection = DbBaseDados())
            {
                connection.Open();
                var cmd = new SqlCommand(strsql, connection);
                foreach (var par in sqlParameter)
                {
                    cmd.Parameters.Add(par);
                }
                using (var dr = cmd.ExecuteReader())
                {
                    retorno = dr.HasRows;
                }
                connection.Close();
            }
            return retorno;
        }

        /// <summary>
        /// Returns true whenever it returns at all; any failure surfaces as an exception instead.
        /// </summary>
        public bool SetExecute(string strsql, List<SqlParameter> sqlParameter)
        {
            using (var connection = DbBaseDados())
            {
                connection.Open();
                var cmd = new SqlCommand(strsql, connection);
                foreach (var p in sqlParameter)
                {
                    cmd.Parameters.Add(p);
                }
                cmd.ExecuteNonQuery();
                connection.Close();
            }
            return true;
        }

        public bool SetExecute(string strsql)
        {
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    connection.Open();
                    cmd.ExecuteNonQuery();
                    connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Appends a select so the same batch returns the last identity created in its scope, with
        /// NULL turned into 0. ExecuteScalar reads the first result set, so if strsql itself
        /// returns rows, that value is parsed instead. An identity beyond the int range makes
        /// int.Parse throw OverflowException.
        /// </summary>
        public int SetExecuteScalar(string strsql)
        {
            strsql += "; SELECT ISNULL(SCOPE_IDENTITY(),'0')";
            var id = 0;
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    connection.Open();
                    id = int.Parse(cmd.ExecuteScalar().ToString());
                    connection.Close();
                }
            }
            return id;
        }

        /// <summary>
        /// This is the parameterized form used by DtoToSql's insert, with the same identity result.
        /// </summary>
        public int SetExecuteScalar(string strsql, List<SqlParameter> sqlParameter)
        {
            strsql += "; SELECT ISNULL(SCOPE_IDENTITY(),'0')";
            var id = 0;
            using (var connection = DbBaseDados())
            {
                using (var cmd = new SqlCommand(strsql, connection))
                {
                    foreach (var par in sqlParameter)
                    {
                        cmd.Parameters.Add(par);
                    }
                    connection.Open();
                    id = int.Parse(cmd.ExecuteScalar().ToString());
                    connection.Close();
                }
            }
            return id;
        }
    }
}
