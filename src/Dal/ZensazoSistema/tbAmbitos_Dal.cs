/*
 * Reads scope records from a SQL template with optional paging. DevolveRegistos fills the
 * template's @inCodigo, @teDescricao and @paginado tokens, runs the query and maps each row to
 * tbAmbitos_Model. QueryPrincipal supplies the raw template text that DevolveRegistos edits.
 */
using Model.ZensazoSistema;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.ZensazoSistema
{
    public class tbAmbitos_Dal
    {
        private Connection coneccao;

        public tbAmbitos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sql.Append(sr.ReadToEnd());
            sr.Close();

            return sql.ToString();
        }
        public List<tbAmbitos_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string whereQuery = "";
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                // A positive code adds an exact match; 0 or less drops the filter. The inserted
                // clause reuses the token's name as a parameter, which survives because Replace
                // does not re-scan its own output.
                whereQuery = " AND inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", whereQuery);
                listaParam.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(teDescricao))
            {
                // Partial match, e.g. 'ven' keeps any description that contains it anywhere.
                whereQuery = " AND teDescricao LIKE '%'+@teDescricao+'%'";
                query = query.Replace("@teDescricao", whereQuery);
                listaParam.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                query = query.Replace("@teDescricao", "");
            }
            // The ORDER BY comes before any OFFSET, because SQL Server accepts OFFSET FETCH only
            // after an ORDER BY.
            query = query + " ORDER BY inCodigo";

            //Paginação
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // Pages are 1-based: pagina 3 with 20 per page becomes 2, giving OFFSET 40 ROWS
                // FETCH NEXT 20 ROWS ONLY. COUNT(*) OVER() puts the total number of matching rows,
                // counted before paging, on every returned row.
                pagina = pagina - 1;
                int offset = (int)(pagina * numeroRegistos);
                query = query + string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Without a positive page and page size, every matching row is returned and the
                // Total column is 0.
                query = query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select(tabela => new tbAmbitos_Model(tabela)).ToList();
        }
    }
}
