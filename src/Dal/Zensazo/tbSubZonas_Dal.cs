/*
 * Returns sub-zone rows from tbSubZonas, filtered by code, description and zone, through a
 * template read from a file. Each filter token becomes an AND clause or is removed. Paging uses
 * OFFSET/FETCH, and there is no separate count query: the total arrives on each row through the
 * @paginado column.
 */
using Model.Gestoc;
using System.Collections.Generic;
using System.Data;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbSubZonas_Dal
    {
        private Connection coneccao;

        public tbSubZonas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's text as it is. A missing file raises an error to the caller.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            Query.Append(sr.ReadToEnd());
            sr.Close();

            return Query.ToString();
        }

        /// <summary>
        /// Devolve a lista de registo, conforme os parametros de entrada
        /// </summary>
        /// <param name="byCodigo">Filtro pelo código da SubZona</param>
        /// <param name="descricao">Filtro pela descrição da SubZona</param>
        /// <param name="ficheiro">Caminho para o ficheiro .sql com a QueryPrincipal</param>
        /// <returns>Lista de registos equivalentes os parametros de entrada</returns>
        public List<tbSubZonas_Model> DevolveRegistos(int byCodigo, string descricao, int? pagina, int? numeroRegistos, int byZona, string ficheiro)
        {
            List<Connection.ParametrosSql> ParametrosCon = new List<Connection.ParametrosSql>();

            // A plain string is used here, so each Replace returns a new string and its result
            // must be assigned back to Query.
            string Query = QueryPrincipal(ficheiro);

            if (byCodigo > 0)
            {
                Query = Query.Replace("@byCodigo", "   AND tbSubZonas.byCodigo = @byCodigo ");
                // byCodigo and byZona are bound as their text form, and teDescricao as it is.
                ParametrosCon.Add(new Connection.ParametrosSql("@byCodigo", byCodigo.ToString()));
            }
            else
            {
                Query = Query.Replace("@byCodigo", "");
            }

            if (!string.IsNullOrEmpty(descricao))
            {
                // Matches the description text anywhere through the surrounding '%' wildcards.
                Query = Query.Replace("@teDescricao", "   AND tbSubZonas.teDescricao LIKE '%'+@teDescricao+'%' ");
                ParametrosCon.Add(new Connection.ParametrosSql("@teDescricao", descricao));
            }
            else
            {
                Query = Query.Replace("@teDescricao", "");
            }

            if (byZona > 0)
            {
                Query = Query.Replace("@byZona", "   AND tbSubZonas.byZona = @byZona ");
                ParametrosCon.Add(new Connection.ParametrosSql("@byZona", byZona.ToString()));
            }
            else
            {
                Query = Query.Replace("@byZona", "");
            }

            // The template must not end with its own ORDER BY, since this one is appended and
            // OFFSET needs it.
            Query += " ORDER BY tbSubZonas.byCodigo ";

            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // Both values are non-null here, so skiprows is non-null. For example, pagina = 1
                // and numeroRegistos = 10 give skiprows 0, which is the first 10 rows.
                var skiprows = ((pagina - 1) * numeroRegistos);

                Query += $" OFFSET {skiprows} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";

                // COUNT(*) OVER() is computed before OFFSET/FETCH takes effect. Each returned row
                // therefore carries the total number of filtered rows, not the size of the page.
                Query = Query.Replace("@paginado", $"Total = COUNT(*) OVER()");
            }
            else
            {
                // Without paging, the Total column is the constant 0.
                Query = Query.Replace("@paginado", $"0 Total");
            }

            DataTable TabelaDados = coneccao.GetRegistos(Query, ParametrosCon).Tables[0];

            return TabelaDados.AsEnumerable().Select(tabela => new tbSubZonas_Model(tabela)).ToList();
        }
    }
}
