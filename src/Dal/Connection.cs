/*
 * Runs SQL Server queries and commands on a connection string and returns a DataSet, the first
 * field as a string, a has-rows flag, or a scalar converted to int. QueryBuilder turns placeholder
 * tokens in a query text into AND filter clauses and returns a list of ParametrosSql, which the
 * overloads taking a list then add as SqlParameters. Each call gets a new SqlConnection from
 * DbBaseDadosGestoc, opens it and disposes it before returning. When an XML configuration entry
 * enables it, GetRegistos and SetExecuta first write the query text to a timestamped .sql file
 * under QuerysExecutadas, while that folder holds fewer than 1000 files. Outside a web request the
 * folder path is empty, so no file is written.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Dal.ZensazoOnline.Data.Configuracoes.Classes;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;

namespace Dal
{
    public class Connection : IConnection
    {
        /// <summary>
        /// Name/value pair whose value is always held as a string, so every SqlParameter built from
        /// it is passed as text and SQL Server converts it to the column type.
        /// </summary>
        public class ParametrosSql
        {
            public ParametrosSql()
            {
                Parametro = "";
                Valor = "";
            }
            public ParametrosSql(string parametro, string value)
            {
                Parametro = parametro;
                // A null string is stored as "" rather than null.
                Valor = value == null ? "" : value.ToString();
            }
            /// <summary>
            /// value must not be null, because its runtime type is read before anything else. The
            /// switch compares the short CLR type name to choose how the value is turned into text.
            /// </summary>
            public ParametrosSql(string parametro, object value)
            {
                Parametro = parametro;
                string v;
                switch (value.GetType().Name)
                {
                    case "String":
                        v = value.ToString();
                        break;
                    case "Boolean":
                        // true becomes "1" and false becomes "0", as a bit column expects.
                        v = value.ToString().ToLower() == "true" ? "1" : "0";
                        break;
                    case "Decimal":
                    case "Double":
                    case "Single":
                        // ToString follows the current culture, so a comma separator is swapped
                        // for a dot: 3,5 is stored as "3.5".
                        v = value.ToString().Replace(",", ".");
                        break;
                    case "Int16":
                    case "UInt16":
                    case "Int32":
                    case "UInt32":
                    case "Int64":
                    case "UInt64":
                    case "Short":
                    case "UShort":
                    case "Byte":
                    case "Long":
                    case "ULong":
                    case "SByte":
                        v = value.ToString();
                        break;
                    case "DateTime":
                        // The value is turned into text and parsed back, then formatted to whole
                        // seconds, so milliseconds are dropped.
                        v = DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    default:
                        // Types not listed, such as Guid or Char, are stored as an empty string.
                        v = "";
                        break;
                }
                Valor = v;
            }
            public string Parametro { get; set; }
            public string Valor { get; set; }
        }

        /// <summary>
        /// Connection string used by every query this instance runs.
        /// </summary>
        private string bdConn;
        /// <summary>
        /// Query files are only written while the folder holds fewer files than this.
        /// </summary>
        private const int MAX_FICHEIROS_QUERYS_GRAVADAS = 1000;
        /// <summary>
        /// Resolved once, at construction. It is empty when there is no current HTTP request.
        /// </summary>
        private readonly string ficheiroConfiguracoes = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath("~/Configuracoes/Online/Configuracoes.xml");

        public Connection(string bdconn) => (bdConn) = (bdconn);

        public List<ParametrosSql> QueryBuilder(string tabela, List<(string parametros, object valor)> parametros, ref string query)
        {
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sinal,
                str,
                whereAux;

            foreach (var item in parametros)
            {
                str = string.Empty;
                // "Cliente|LISTA" gives the column "Cliente". The part after '|' is only checked
                // with Contains for the markers below.
                whereAux = item.parametros.Split('|')[0];
                if (item.valor == null)
                {
                    // A null value means no filter, so the token is removed.
                    query = query.Replace("@" + whereAux, string.Empty);
                }
                else
                {
                    switch (Type.GetTypeCode(item.valor.GetType()))
                    {
                        case TypeCode.String:
                            if (!string.IsNullOrEmpty(item.valor.ToString()))
                            {
                                // The value is split on ';' and inlined as quoted literals with
                                // single quotes doubled. No parameter is added. Example: "a;b"
                                // gives " AND t.col IN ('a','b') ".
                                if (item.parametros.Contains("LISTA"))
                                {
                                    str = " AND " + tabela + "." + whereAux + " IN (";
                                    foreach (var temp in item.valor.ToString().Split(';'))
                                        str = str + "'" + temp.Replace("'", "''") + "',";
                                    // Removes the trailing comma before the closing parenthesis.
                                    str = str.Substring(0, str.Length - 1) + ") ";
                                    query = query.Replace("@" + whereAux, str);
                                    continue;
                                }
                                else if(item.parametros.Contains("CONTIDA"))
                                {
                                    // The wildcards are joined to the parameter inside SQL, so the
                                    // stored value stays as given.
                                    sinal =" LIKE '%' +@" + whereAux + "+'%'";
                                }
                                else
                                {
                                    sinal = " = @" + whereAux;
                                }
                                str = " AND " + tabela + "." + whereAux + " " + sinal;
                                query = query.Replace("@" + whereAux, str);
                                p.Add(new ParametrosSql("@" + whereAux, item.valor));
                            }
                            else
                            {
                                // An empty string is treated like null: the filter is dropped.
                                query = query.Replace("@" + whereAux, string.Empty);
                                continue;
                            }
                            break;

                        // Boolean falls through to the numeric case. Convert.ToDecimal(true) is 1,
                        // so true filters "= @col" with value "1", and false removes the filter.
                        case TypeCode.Boolean:

                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                        case TypeCode.Int32:
                        case TypeCode.UInt32:
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                        case TypeCode.Decimal:

                        case TypeCode.Single:
                        case TypeCode.Double:


                            // Only values greater than zero filter. Zero and negative numbers
                            // remove the token, so 0 or -1 means "no filter".
                            if (Convert.ToDecimal(item.valor) > 0)
                            {
                                str = " AND " + tabela + "." + whereAux + " = @" + whereAux;
                                query = query.Replace("@" + whereAux, str);
                                p.Add(new ParametrosSql("@" + whereAux, item.valor));
                            }
                            else
                            {
                                query = query.Replace("@" + whereAux, string.Empty);
                                continue;
                            }

                            break;

                        case TypeCode.DateTime:


                            // DateTime.MinValue means no filter. A name containing "MAIOR" gives a
                            // >= bound, and any other name gives <=.
                            if (DateTime.Parse(item.valor.ToString()) > DateTime.MinValue)
                            {
                                sinal = item.parametros.Contains("MAIOR") ? ">=" : "<=";
                                str = " AND " + tabela + "." + whereAux + " " + sinal + " @" + whereAux + " ";
                                query = query.Replace("@" + whereAux, str);
                                p.Add(new ParametrosSql("@" + whereAux, item.valor));
                            }
                            else
                            {
                                query = query.Replace("@" + whereAux, string.Empty);
                                continue;
                            }

                            break;

                        default:
                       
                            // Any other type, for example Char or any TypeCode.Object value,
                            // removes the token without adding a clause.
                            query = query.Replace("@" + whereAux, string.Empty);
                            break;
                    }
                }
            }

            return p;
        }

        #region Métodos da Classe

        /// <summary>
        /// Devolve uma Ligação entre Bases de Dados
        /// </summary>
        /// <returns>Devolve uma Ligação entre Bases de Dados</returns>
        private SqlConnection DbBaseDadosGestoc()
        {

            // The connection is only built here and not opened. A connection string the
            // SqlConnection constructor rejects yields null instead of an exception.
            try
            {
                SqlConnection objligacao = new SqlConnection(bdConn);
                return objligacao;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Devolve o Registo deseja atraves do executar da Query.
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <returns>Retorna o DataSet com os Registos obtidos</returns>
        public DataSet GetRegistos(string strsql)
        {
            // The configuration file is only read when its path is known. The value must be "true"
            // or "false" in some casing, because bool.Parse throws on any other non-empty text.
            string guardarquerys = string.IsNullOrEmpty(ficheiroConfiguracoes) ? "" : new Configuracoes_Dal()
                .DevolveRegistoUnico(ficheiroConfiguracoes, "Global_GuardaQueryExecutadas").Valor;
            bool grava_querys = !string.IsNullOrEmpty(guardarquerys) && bool.Parse(guardarquerys);

            string pastaquerys = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath("~/QuerysExecutadas/");
            // The folder must exist and hold fewer than MAX_FICHEIROS_QUERYS_GRAVADAS files,
            // counted on every call.
            if (grava_querys && Directory.Exists(pastaquerys) && new DirectoryInfo(pastaquerys).GetFiles().Length < MAX_FICHEIROS_QUERYS_GRAVADAS)
            {
                try
                {
                    // The name has millisecond precision and ends in _GET. Two calls in the same
                    // millisecond share one file.
                    string fichquery = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff_GET") + ".sql";
                    if (new DirectoryInfo(pastaquerys).Exists)
                    {
                        // File.Create creates or empties the file and is closed at once, so the
                        // appending writer starts from an empty file.
                        File.Create(pastaquerys + fichquery).Close();
                        using (StreamWriter SW = new StreamWriter(pastaquerys + fichquery, true))
                        {
                            SW.WriteLine(strsql);
                        }
                    }
                }
                catch (Exception) { }
            }

            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlDataAdapter sda = new SqlDataAdapter(strsql, objligacao))
                {
                    // The connection is opened explicitly, and the using blocks close and dispose
                    // it after Fill. The DataSet gets one table per result set.
                    objligacao.Open();
                    DataSet ds = new DataSet();
                    sda.Fill(ds);
                    return ds;
                }
            }
        }
        /// <summary>
        /// Devolve o Registo deseja atraves do executar da Query.
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <param name="p">Lista de Parametros</param>
        /// <returns>Retorna o DataSet com os Registos obtidos</returns>
   
        public DataSet GetRegistos(string strsql, List<ParametrosSql> p)
        {
            // The configuration is read here even when the file path is empty.
            string guardarquerys = new Configuracoes_Dal()
                .DevolveRegistoUnico(ficheiroConfiguracoes, "Global_GuardaQueryExecutadas").Valor;
            bool grava_querys = !string.IsNullOrEmpty(guardarquerys) && bool.Parse(guardarquerys);

            string pastaquerys = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath("~/QuerysExecutadas/");
            // The folder checks are folded into the flag, so both writes below depend on them.
            grava_querys = grava_querys && Directory.Exists(pastaquerys) && new DirectoryInfo(pastaquerys).GetFiles().Length < MAX_FICHEIROS_QUERYS_GRAVADAS;

            // The same name is used for the query text and, later, for the parameter lines
            // appended to it.
            string fichquery = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff_GET") + ".sql";
            string querys = "\n";
            if (grava_querys)
            {
                try
                {
                    if (new DirectoryInfo(pastaquerys).Exists)
                    {
                        File.Create(pastaquerys + fichquery).Close();
                        using (StreamWriter SW = new StreamWriter(pastaquerys + fichquery, true))
                        {
                            SW.WriteLine(strsql);
                        }
                    }
                }
                catch (Exception) { grava_querys = false; }
            }
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlDataAdapter sda = new SqlDataAdapter(strsql, objligacao))
                {
                    if (p != null)
                    {
                        foreach (var parame in p)
                        {
                            sda.SelectCommand.Parameters.Add(new SqlParameter(parame.Parametro, parame.Valor));
                            // Each parameter adds a line in the form "Parametro:@x;Valor:y;".
                            querys = querys + "\nParametro:" + parame.Parametro + ";Valor:" + parame.Valor + ";";
                        }
                    }
                    if (grava_querys)
                    {
                        // Appended before the query runs, so a query that then fails is still
                        // recorded.
                        using (StreamWriter SW = new StreamWriter(pastaquerys + fichquery, true))
                        {
                            SW.WriteLine(querys);
                        }
                    }
                    objligacao.Open();
                    DataSet ds = new DataSet();
                    sda.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Devolve o 1º Campo do Registo da Tabela deseja atraves do executar da Query.
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <returns>Retorna o Campo ou string vazia caso não exista</returns>
        public string GetValor(string strsql)
        {
            // Reads only the first column of the first row. An empty result gives "", and a DBNull
            // field also converts to "".
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {

                using (SqlCommand objcomando = new SqlCommand(strsql, objligacao))
                {
                    objligacao.Open();
                    using (SqlDataReader objregistos = objcomando.ExecuteReader())
                    {
                        if (objregistos.HasRows)
                        {
                            objregistos.Read();
                            return Convert.ToString(objregistos.GetValue(0));

                        }
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Devolve o Primeiro Campo do registo deseja atraves do executar da Query.
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <param name="p">Lista de Parametros</param>
        /// <returns>Retorna o Campo ou string vazia caso não exista</returns>
        public string GetValor(string strsql, List<ParametrosSql> p)
        {
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlCommand objcomando = new SqlCommand(strsql, objligacao))
                {
                    // A null list runs the query with no parameters.
                    if (p != null)
                    {
                        foreach (var parame in p)
                        {
                            objcomando.Parameters.Add(new SqlParameter(parame.Parametro, parame.Valor));
                        }
                    }

                    objligacao.Open();
                    using (SqlDataReader objregistos = objcomando.ExecuteReader())
                    {
                        if (objregistos.HasRows)
                        {
                            objregistos.Read();
                            return Convert.ToString(objregistos.GetValue(0));

                        }
                        return string.Empty;
                    }

                }
            }
        }
    
        /// <summary>
        /// Devolve True se a Query aplicada Tiver registos
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <returns>True caso tenha registos</returns>
        public bool GetTemRegistos(string strsql)
        {
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlCommand objcomando = new SqlCommand(strsql, objligacao))
                {
                    objligacao.Open();
                    using (SqlDataReader objregistos = objcomando.ExecuteReader())
                    {
                        // Only checks whether the first result set has any row. No row is read.
                        return objregistos.HasRows;
                    }

                }
            }
        }
        /// <summary>
        /// Devolve True se a Query aplicada Tiver registos
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <param name="p">Lista de Parametros</param>
        /// <returns>True caso tenha registos</returns>
        public bool GetTemRegistos(string strsql, List<ParametrosSql> p)
        {
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlCommand objcomando = new SqlCommand(strsql, objligacao))
                {
                    // Unlike GetValor, p must not be null here.
                    foreach (var parame in p)
                    {
                        objcomando.Parameters.Add(new SqlParameter(parame.Parametro, parame.Valor));
                    }
                    objligacao.Open();
                    using (SqlDataReader objregistos = objcomando.ExecuteReader())
                    {
                        return objregistos.HasRows;
                    }
                }
            }
        }

        /// <summary>
        /// Executa uma Query.
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        public void SetExecuta(string strsql)
        {
            // Same optional logging as GetRegistos, but the file name ends in _SET.
            string guardarquerys = new Configuracoes_Dal()
                .DevolveRegistoUnico(ficheiroConfiguracoes, "Global_GuardaQueryExecutadas").Valor;
            bool grava_querys = !string.IsNullOrEmpty(guardarquerys) && bool.Parse(guardarquerys);

            string pastaquerys = HttpContext.Current == null ? "" : System.Web.HttpContext.Current.Server.MapPath("~/QuerysExecutadas/");
            if (grava_querys && Directory.Exists(pastaquerys) && new DirectoryInfo(pastaquerys).GetFiles().Length < MAX_FICHEIROS_QUERYS_GRAVADAS)
            {
                try
                {
                    string fichquery = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff_SET") + ".sql";
                    if (new DirectoryInfo(pastaquerys).Exists)
                    {
                        File.Create(pastaquerys + fichquery).Close();
                        using (StreamWriter SW = new StreamWriter(pastaquerys + fichquery, true))
                        {
                            SW.WriteLine(strsql);
                        }
                    }
                }
                catch (Exception) { }
            }
            
            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {

                using (var objcomando = new SqlCommand(strsql, objligacao))
                {
                    objligacao.Open();
                    // The number of rows affected is discarded.
                    objcomando.ExecuteNonQuery();
                    objligacao.Close();
                }
            }
        }
        /// <summary>
        /// Executa uma Query
        /// </summary>
        /// <param name="strsql">Query a executar.</param>
        /// <param name="p">Lista de Parametros</param>
        /// <returns>Devolve o primeiro valor devolvido pela query convertido em inteiro, ou 0</returns>
        public int SetExecuta(string strsql, List<ParametrosSql> p)
        {
            string guardarquerys = new Configuracoes_Dal()
                .DevolveRegistoUnico(ficheiroConfiguracoes, "Global_GuardaQueryExecutadas").Valor;
            bool grava_querys = !string.IsNullOrEmpty(guardarquerys) && bool.Parse(guardarquerys);

            string pastaquerys = HttpContext.Current == null ? "" : HttpContext.Current.Server.MapPath("~/QuerysExecutadas/");
            grava_querys = grava_querys && Directory.Exists(pastaquerys) && new DirectoryInfo(pastaquerys).GetFiles().Length < MAX_FICHEIROS_QUERYS_GRAVADAS;

            #region Grava linhas da query
            
            // The file name is built even when logging is off, but it is only used when
            // grava_querys holds.
            string fichquery = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff_SET") + ".sql";
            if (grava_querys)
            {
                try
                {
                    if (new DirectoryInfo(pastaquerys).Exists)
                    {
                        File.Create(pastaquerys + fichquery).Close();
                        using (StreamWriter SW = new StreamWriter(pastaquerys + fichquery, true))
                        {
                            SW.WriteLine(strsql);
                        }
                    }
                }
                catch (Exception) { grava_querys = false; }
            }

            #endregion

            using (SqlConnection objligacao = DbBaseDadosGestoc())
            {
                using (SqlCommand objcomando = new SqlCommand(strsql, objligacao))
                {
                    // p must not be null.
                    foreach (var item in p)
                    {
                        objcomando.Parameters.Add(new SqlParameter(item.Parametro, item.Valor));
                        
                        #region Grava valores da linha 
                        // After each parameter is added, the whole log file is read, rewritten
                        // with that parameter's name replaced by its value, and saved again. This
                        // builds a runnable copy of the query. Example: the line "where a=@teNome"
                        // with @teNome = "Ana" becomes "where a='Ana'". Matching is plain
                        // substring replacement.
                        if (grava_querys)
                        {
                            StreamReader SR = new StreamReader(pastaquerys + fichquery);
                            // The text is split on CRLF, which matches what WriteLine writes on
                            // Windows.
                            string[] lines = Regex.Split(SR.ReadToEnd(), "\r\n");
                            SR.Close();
                            // Opened without append, so the file is fully replaced by the edited
                            // lines.
                            StreamWriter sw = new StreamWriter(pastaquerys + fichquery);
                            string aux = "";
                            for (int i = 0; i < lines.Length; i++)
                            {
                                if (lines[i].Contains(item.Parametro))
                                {
                                    aux = item.Valor;
                                    // Only names starting with @te or @dh are wrapped in quotes.
                                    // Other values are written as bare text.
                                    if (item.Parametro.StartsWith("@te") || item.Parametro.StartsWith("@dh"))
                                        aux = "'" + item.Valor + "'";
                                    lines[i] = lines[i].Replace(item.Parametro, aux);
                                }
                                sw.WriteLine(lines[i]);
                            }
                            sw.Close();
                        }
                        #endregion
                    }

                    objligacao.Open();
                    // ExecuteScalar returns the first column of the first row, or null when there
                    // is none.
                    object Result = objcomando.ExecuteScalar();
                    objligacao.Close();

                    int NumLinhas = 0;
                    // A null result or text that is not an integer leaves 0: 17 gives 17, and
                    // "3.5" gives 0.
                    if (Result != null)
                        int.TryParse(Result.ToString(), out NumLinhas);

                    return NumLinhas;
                }
               
            }
        }
        
        #endregion
    }
}
