/*
 * Builds filtered, optionally paged listings of time records by loading SQL text from a file and
 * replacing named placeholder tokens in it with either a filter fragment or nothing. Each filter
 * argument that holds a value adds one fragment and a matching parameter. Unset arguments erase
 * their token, so the file must contain every token or that filter is silently not applied. Both
 * listing methods run the finished text through the shared connection and map each row of the
 * first result table to an Agenda_Tempos_Model.
 */
using static Dal.Connection;
using Model.Agenda;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Agenda
{
    public class AgendaTempos_Dal
    {
        /// <summary>
        /// Created once per instance from the bd string; both listing methods send their queries
        /// through it.
        /// </summary>
        private Connection coneccao;
        public AgendaTempos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole file as the query template on every call, with no caching, so edits to
        /// the file take effect on the next listing.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            stringBuilder.Append(streamReader.ReadToEnd());
            streamReader.Close();

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Each filter uses a sentinel for "not set": zero or negative ids, DateTime.MinValue for
        /// dates, and null or empty strings. Both date bounds are inclusive: dhInicio is tested
        /// against the record start and dhFim against the record end.
        /// </summary>
        public List<Agenda_Tempos_Model> DevolveRegistos(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa,
            int inFuncionario, int inDocumento_Numero, string teDocumento_Tipo, int pagina, int registosPPagina, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            if (byFilial > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", " AND func.byFilial = @byFilial");
                parametros.Add(new ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", string.Empty);
            }

            // Each token is replaced once. The fragment put in its place reuses the token's name
            // as the SQL parameter, which survives because no later step replaces that name again.
            if (dhInicio != DateTime.MinValue)
            {
                string query = " AND tbTempos.dhInicio>= @dhInicio ";
                queryPrincipal = queryPrincipal.Replace("@dhInicio", query);
                parametros.Add(new ParametrosSql("@dhInicio", dhInicio));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@dhInicio", "");

            if (dhFim != DateTime.MinValue)
            {
                string query = " AND tbTempos.dhFim<= @dhFim ";
                queryPrincipal = queryPrincipal.Replace("@dhFim", query);
                parametros.Add(new ParametrosSql("@dhFim", dhFim));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@dhFim", "");

            if (inFuncionario > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@inFuncionario", " AND tbTempos.inFuncionario = @inFuncionario");
                parametros.Add(new ParametrosSql("@inFuncionario", inFuncionario));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inFuncionario", string.Empty);
            }

            if (inDocumento_Numero > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", " AND tbTempos.inDocumento_Numero = @inDocumento_Numero");
                parametros.Add(new ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", string.Empty);
            }

            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", " AND tbTempos.teDocumento_Tipo = @teDocumento_Tipo");
                parametros.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", string.Empty);
            }

            // The search text is bound as a parameter and wrapped in wildcards inside the SQL, so
            // "ana" matches a name or process value containing it anywhere.
            if (!string.IsNullOrEmpty(pesquisa))
            {
                string query = " AND (func.teNome LIKE '%' + @pesquisa + '%' OR Cab.teProcesso LIKE '%' + @pesquisa + '%')";
                queryPrincipal = queryPrincipal.Replace("@pesquisa", query);
                parametros.Add(new ParametrosSql("@pesquisa", pesquisa));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@pesquisa", "");

            // Paging applies only when both values are positive; otherwise every matching row is
            // returned. The OFFSET clause is appended to the end of the file text, so SQL Server
            // needs that text to end with an ORDER BY.
            if (pagina > 0 && registosPPagina > 0)
            {
                // Page numbers start at 1. Page 3 with 20 per page gives pagina 2 and OFFSET 40,
                // which returns rows 41 to 60.
                pagina--;
                int OFFSET = pagina * registosPPagina;
                queryPrincipal += $" OFFSET {OFFSET} ROWS FETCH NEXT {registosPPagina} ROWS ONLY ";

                // COUNT(*) OVER() is evaluated before OFFSET and FETCH, so every returned row
                // carries the total number of matching rows. Unpaged results get a constant 0 in
                // the Total column instead.
                queryPrincipal = queryPrincipal.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");

            // Only the first table of the result is read, and each row becomes one model in result
            // order.
            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(t => new Agenda_Tempos_Model(t)).ToList();
        }

        /// <summary>
        /// Filters and pages exactly like DevolveRegistos, except that the single document number
        /// filter is replaced by a semicolon-separated list matched against the same column.
        /// </summary>
        public List<Agenda_Tempos_Model> DevolveRegistosOcupacoes(int byFilial, DateTime dhInicio, DateTime dhFim, string pesquisa,
            int inFuncionario, string ocupacoes, string teDocumento_Tipo, int pagina, int registosPPagina, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            if (byFilial > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", " AND func.byFilial = @byFilial");
                parametros.Add(new ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", string.Empty);
            }

            if (dhInicio != DateTime.MinValue)
            {
                string query = " AND tbTempos.dhInicio>= @dhInicio ";
                queryPrincipal = queryPrincipal.Replace("@dhInicio", query);
                parametros.Add(new ParametrosSql("@dhInicio", dhInicio));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@dhInicio", "");

            if (dhFim != DateTime.MinValue)
            {
                string query = " AND tbTempos.dhFim<= @dhFim ";
                queryPrincipal = queryPrincipal.Replace("@dhFim", query);
                parametros.Add(new ParametrosSql("@dhFim", dhFim));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@dhFim", "");

            if (inFuncionario > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@inFuncionario", " AND tbTempos.inFuncionario = @inFuncionario");
                parametros.Add(new ParametrosSql("@inFuncionario", inFuncionario));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inFuncionario", string.Empty);
            }

            // Example: "5;8" yields " AND (tbTempos.inDocumento_Numero = @ocupacao0 OR
            // tbTempos.inDocumento_Numero = @ocupacao1)" with @ocupacao0 = "5" and @ocupacao1 =
            // "8". The values are bound as strings, not converted to numbers.
            if (!string.IsNullOrEmpty(ocupacoes))
            {
                string query = "";
                int indice = 0;
                foreach (string ocupacao in ocupacoes.Split(';'))
                {
                    // The counter gives each list item its own parameter name, so any number of
                    // items can be bound without clashing.
                    string nomeParametro = "@ocupacao" + indice++;
                    if (query == "")
                        query = " AND (tbTempos.inDocumento_Numero = " + nomeParametro;
                    else
                        query = query + " OR tbTempos.inDocumento_Numero = " + nomeParametro;
                    parametros.Add(new ParametrosSql(nomeParametro, ocupacao));
                }
                // The closing bracket keeps the OR chain grouped, so it combines with the other
                // AND conditions as a single condition.
                query = query + ")";
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", query);                
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", string.Empty);
            }

            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", " AND tbTempos.teDocumento_Tipo = @teDocumento_Tipo");
                parametros.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumento_Tipo", string.Empty);
            }

            if (!string.IsNullOrEmpty(pesquisa))
            {
                string query = " AND (func.teNome LIKE '%' + @pesquisa + '%' OR Cab.teProcesso LIKE '%' + @pesquisa + '%')";
                queryPrincipal = queryPrincipal.Replace("@pesquisa", query);
                parametros.Add(new ParametrosSql("@pesquisa", pesquisa));
            }
            else
                queryPrincipal = queryPrincipal.Replace("@pesquisa", "");

            if (pagina > 0 && registosPPagina > 0)
            {
                pagina--;
                int OFFSET = pagina * registosPPagina;
                queryPrincipal += $" OFFSET {OFFSET} ROWS FETCH NEXT {registosPPagina} ROWS ONLY ";

                queryPrincipal = queryPrincipal.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(t => new Agenda_Tempos_Model(t)).ToList();
        }
    }
}
