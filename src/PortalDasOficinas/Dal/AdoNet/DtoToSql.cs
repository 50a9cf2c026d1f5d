/*
 * Builds SQL for an entity whose class name is taken as the table name and whose public properties
 * are taken as column names. Each method first asks Connection.GetPrimaryKey for the table's
 * primary-key columns: the insert leaves out key columns flagged as identity, while the update and
 * delete put the key columns in the WHERE clause. The insert is sent with SqlParameters and run at
 * once, returning the new identity. The update and delete only return SQL text, with values
 * inlined as literals and single quotes in text escaped.
 */
using PortalDasOficinas.Dal.AdoNet.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Linq;

namespace PortalDasOficinas.Dal.AdoNet
{
    public class DtoToSql<TEntity> : IDtoToSql<TEntity> where TEntity : class
    {
        /// <summary>
        /// Doubles single quotes so text can sit inside a '...' literal, e.g. a'b becomes 'a''b';
        /// null becomes the empty string, so a null value is written as '' rather than NULL.
        /// </summary>
        private static string EscapaTexto(object valor)
        {
            return valor == null ? "" : valor.ToString().Replace("'", "''");
        }

        public int ExecInsertQuery(TEntity input, string con)
        {
            var colunas = new StringBuilder();
            var colunasValores = new StringBuilder();
            var properties = input.GetType().GetProperties();
            var nomeTabela = typeof(TEntity).Name;
            var parametros = new List<SqlParameter>();
            var connection = new Connection(con);
            //busca primary key para ignorar nos campos do insert
            var ignorarCampos = connection.GetPrimaryKey(nomeTabela).Tables[0].AsEnumerable()
                .Where(x => x[2].ToString().ToLower() == "true")
                .Select(x => x[1])
                .ToList();
            // ignorarCampos holds the ColName (index 1) of each key row whose is_identity (index
            // 2) reads "true"; these positions follow GetPrimaryKey's SELECT t.*, is_identity.
            foreach (var property in properties)
            {
                // Unlike DataTableToEntity, the "nm" prefix is matched ignoring case here.
                if (!property.Name.ToLower().StartsWith("nm", StringComparison.Ordinal))
                {
                    //garantir que não é usado id para o insert
                    if (ignorarCampos.Count != 0 && (ignorarCampos.Count <= 0 ||
                        !ignorarCampos.All(x => x.ToString().ToLower() != property.Name.ToLower())))
                    { 
                        // The condition reduces to: some identity column matches this property
                        // name ignoring case. Such a column is skipped so the database generates
                        // its value.
                        continue;
                    }
                    // Every kept column gets a leading comma; Substring(1) in the final query
                    // drops the first one. If no column is kept, that Substring throws.
                    colunas.Append("," + property.Name);
                    if (property.PropertyType == typeof(string))
                    {
                        colunasValores.Append(",@" + property.Name );
                        parametros.Add(new SqlParameter
                        {
                            ParameterName = "@" + property.Name,
                            Value = property.GetValue(input, null) ?? DBNull.Value
                        });
                    }
                    else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
                    {
                        // A null date becomes 1900-01-01. The value goes through its string form
                        // and DateTime.Parse in the current culture, and is then sent as text in
                        // "yyyy-MM-dd HH:mm:ss" form.
                        colunasValores.Append(",@" + property.Name );
                        parametros.Add(new SqlParameter
                        {
                            ParameterName = "@" + property.Name,
                            Value = DateTime.Parse((property.GetValue(input, null) ?? "1900-01-01").ToString())
                            .ToString("yyyy-MM-dd HH:mm:ss")
                        });
                    }
                    else if (property.PropertyType == typeof(float) ||
                        property.PropertyType == typeof(decimal) ||
                        property.PropertyType == typeof(int) ||
                        property.PropertyType == typeof(double) ||
                        property.PropertyType == typeof(short) ||
                        property.PropertyType == typeof(long) ||
                        property.PropertyType == typeof(float?) ||
                        property.PropertyType == typeof(decimal?) ||
                        property.PropertyType == typeof(int?) ||
                        property.PropertyType == typeof(double?) ||
                        property.PropertyType == typeof(short?) ||
                        property.PropertyType == typeof(long?))
                    {
                        // A null number becomes 0. The value is sent as a string with commas
                        // turned into dots, so 3,5 written by a comma-decimal culture is sent as
                        // "3.5".
                        colunasValores.Append(",@" + property.Name );
                        parametros.Add(new SqlParameter
                        {
                            ParameterName = "@" + property.Name,
                            Value = (property.GetValue(input, null) ?? 0).ToString().Replace(',', '.')
                        });
                    }
                    else if (property.PropertyType == typeof(bool?) ||

                        property.PropertyType == typeof(bool))

                    {
                        // true is sent as "1"; false and null are sent as "0".
                        colunasValores.Append(",@" + property.Name );
                        parametros.Add(new SqlParameter
                        {
                            ParameterName = "@" + property.Name,
                            Value = (property.GetValue(input, null) ?? 0).ToString().ToLower() == "true" ? "1" : "0"
                        });
                    }
                    else
                    {
                        // Any other type is passed as its object value, with null sent as DBNull.
                        colunasValores.Append(",@" + property.Name );
                        parametros.Add(new SqlParameter
                        {
                            ParameterName = "@" + property.Name,
                            Value = property.GetValue(input, null) ?? DBNull.Value
                        });
                    }
                }
            }
            var querySql = "INSERT INTO " + nomeTabela + " (" + colunas.ToString().Substring(1) + ") VALUES (" + colunasValores.ToString().Substring(1) + ")";

            // SetExecuteScalar adds a SCOPE_IDENTITY select to the batch, so the result is the new
            // identity, or 0 when the table has none.
            return connection.SetExecuteScalar(querySql, parametros);
        }

        /// <summary>
        /// Returns UPDATE text without running it. Every primary-key column, identity or not, goes
        /// into the WHERE clause; the other columns go into SET. DataCriacao and UtilizadorCriacao
        /// are dropped before the key check, and the key check runs before the "nm" check. As a
        /// result, a key column with the "nm" prefix is still used in WHERE.
        /// </summary>
        public string GetUpdateQuery(TEntity input, string con)
        {

            var colunas = new StringBuilder();
            var condicao = new StringBuilder();
            var nomeTabela = typeof(TEntity).Name;
            var properties = input.GetType().GetProperties();
            // Only ColName (index 1) is used here. It is later compared with the property names
            // ignoring case.
            var chavesPrimarias = new Connection(con).GetPrimaryKey(nomeTabela).Tables[0].AsEnumerable().Select(x => x[1]).ToList();
            foreach (var property in properties)
            {
                //saltar essas colunas neste update
                if (property.Name.ToLower() == "datacriacao" || property.Name.ToLower() == "utilizadorcriacao")
                {
                    continue;
                }
                if (chavesPrimarias.Any(x => string.Equals(x.ToString(), property.Name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    if (property.PropertyType == typeof(string))
                    {
                        // A text key is quoted and escaped. Other key types are inlined through
                        // ToString with commas turned into dots, and a null becomes 0.
                        condicao.Append("AND " + property.Name + "=" + "'" + EscapaTexto(property.GetValue(input, null)) + "'");
                    }
                    else
                    {
                        condicao.Append("AND " + property.Name + "=" + (property.GetValue(input, null) ?? 0).ToString().Replace(',', '.'));
                    }
                    continue;
                }
                if (property.Name.ToLower().StartsWith("nm", StringComparison.Ordinal))
                {
                    continue;
                }
                if (property.PropertyType == typeof(string))
                {
                    colunas.Append("," + property.Name + "=" + "'" + EscapaTexto(property.GetValue(input, null)) + "'");
                }
                else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
                {
                    // The date handling matches the insert, but the formatted value is inlined
                    // between quotes.
                    colunas.Append("," + property.Name + "=" + "'" + DateTime.Parse((property.GetValue(input, null) ?? "1900-01-01").ToString())
                         .ToString("yyyy-MM-dd HH:mm:ss") + "'");
                }
                else if (property.PropertyType == typeof(float) ||
                    property.PropertyType == typeof(decimal) ||
                    property.PropertyType == typeof(int) ||
                    property.PropertyType == typeof(double) ||
                    property.PropertyType == typeof(short) ||
                    property.PropertyType == typeof(long) ||
                    property.PropertyType == typeof(float?) ||
                    property.PropertyType == typeof(decimal?) ||
                    property.PropertyType == typeof(int?) ||
                    property.PropertyType == typeof(double?) ||
                    property.PropertyType == typeof(short?) ||
                    property.PropertyType == typeof(long?))
                {
                    colunas.Append("," + property.Name + "=" + (property.GetValue(input, null) ?? 0).ToString().Replace(',', '.'));
                }
                else if (property.PropertyType == typeof(bool?) ||
                    property.PropertyType == typeof(bool))
                {
                    // The bool is inlined as 1 or 0; null gives 0.
                    colunas.Append("," + property.Name + "=" + ((property.GetValue(input, null) ?? 0).ToString().ToLower() == "true" ? "1" : "0"));
                }
                else
                {
                    // Any other type is inlined as quoted, escaped text from its ToString.
                    colunas.Append("," + property.Name + "=" + "'" + EscapaTexto(property.GetValue(input, null)) + "'");
                }
            }
            // Substring(1) drops SET's leading comma, and Substring(3) drops the first "AND". For
            // a single key Id=5 this gives "... WHERE  Id=5". Either Substring throws if its
            // builder is empty.
            return "UPDATE " + nomeTabela + " SET " + colunas.ToString().Substring(1) + " WHERE " + condicao.ToString().Substring(3);
        }

        /// <summary>
        /// Returns DELETE text without running it, with one " column=value AND " term for each
        /// property that is a primary-key column. Here key names are matched case-sensitively,
        /// unlike in the update.
        /// </summary>
        public string GetDeleteQuery(TEntity input, string con)
        {
            var nomeTabela = typeof(TEntity).Name;
            var querySql = new StringBuilder();
            querySql.Append("DELETE FROM " + nomeTabela + " WHERE ");

            var chavePrimaria = new Connection(con).GetPrimaryKey(nomeTabela)
                .Tables[0].AsEnumerable()
                .Select(x => x[1])
                .ToList();
            var properties = input.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (!chavePrimaria.Any(x => x.ToString() == property.Name))
                {
                    continue;
                }

                if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
                {
                    // A null date becomes 1900-01-01 and is inlined as a quoted "yyyy-MM-dd
                    // HH:mm:ss" literal.
                    querySql.Append(" " + property.Name + "=" + "'" + DateTime.Parse((property.GetValue(input, null) ?? "1900-01-01").ToString())
                             .ToString("yyyy-MM-dd HH:mm:ss") + "'" + " AND ");
                }
                else if (property.PropertyType == typeof(float) ||
                    property.PropertyType == typeof(decimal) ||
                    property.PropertyType == typeof(int) ||
                    property.PropertyType == typeof(double) ||
                    property.PropertyType == typeof(short) ||
                    property.PropertyType == typeof(long) ||
                    property.PropertyType == typeof(float?) ||
                    property.PropertyType == typeof(decimal?) ||
                    property.PropertyType == typeof(int?) ||
                    property.PropertyType == typeof(double?) ||
                    property.PropertyType == typeof(short?) ||
                    property.PropertyType == typeof(long?))
                {
                    querySql.Append(" " + property.Name + "=" + (property.GetValue(input, null) ?? 0).ToString().Replace(',', '.') + " AND ");
                }
                else if (property.PropertyType == typeof(bool?) ||
                    property.PropertyType == typeof(bool))
                {
                    querySql.Append(" " + property.Name + "=" + ((property.GetValue(input, null) ?? 0).ToString().ToLower() == "true" ? "1" : "0") + " AND ");
                }
                else
                {
                    // Text and any other type are inlined quoted and escaped; a null becomes ''.
                    querySql.Append(" " + property.Name + "=" + "'" + EscapaTexto(property.GetValue(input, null)) + "'" + " AND ");
                }
            }
            // Cutting the last 4 characters removes the final "AND ", leaving a trailing space.
            // With Id=5 this gives "DELETE FROM T WHERE  Id=5 ".
            return querySql.ToString().Substring(0, querySql.ToString().Length - 4);
        }
    }
}
