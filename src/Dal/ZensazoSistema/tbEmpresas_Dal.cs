/*
 * Reads company records from a SQL template with optional paging. DevolveRegistos fills the
 * template's @byCodigo, @teDesignacao_Primeira and @paginado tokens, runs the query and maps each
 * row to tbEmpresas_Model. QueryPrincipal supplies the raw template text that DevolveRegistos
 * edits.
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
    public class tbEmpresas_Dal
    {
        private Connection coneccao;

        public tbEmpresas_Dal(string bd)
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
        public List<tbEmpresas_Model> DevolveRegistos(int byCodigo, string teDesignacao_Primeira, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string whereQuery = "";
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (byCodigo > 0)
            {
                // whereQuery is still empty at this point, so the clause is exactly " AND byCodigo
                // = @byCodigo ". The code is bound as its text form.
                whereQuery = whereQuery + " AND byCodigo = @byCodigo ";
                query = query.Replace("@byCodigo", whereQuery);
                listaParam.Add(new Connection.ParametrosSql("@byCodigo", byCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@byCodigo", "");
            }

            if (!string.IsNullOrEmpty(teDesignacao_Primeira))
            {
                // Partial match on the first designation, with % on both sides of the bound value.
                whereQuery = " AND teDesignacao_Primeira  LIKE '%'+@teDesignacao_Primeira+'%' ";
                query = query.Replace("@teDesignacao_Primeira", whereQuery);
                listaParam.Add(new Connection.ParametrosSql("@teDesignacao_Primeira", teDesignacao_Primeira));
            }
            else
            {
                query = query.Replace("@teDesignacao_Primeira", "");
            }
            // The ORDER BY comes before the optional OFFSET, which SQL Server requires for OFFSET
            // FETCH.
            query = query + "ORDER BY byCodigo";

            //Paginação
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // Pages are 1-based: pagina 1 with 10 per page gives OFFSET 0 ROWS FETCH NEXT 10
                // ROWS ONLY, and pagina 2 gives OFFSET 10. The windowed COUNT(*) reports the
                // unpaged total on every row.
                pagina = pagina - 1;
                int offset = (int)(pagina * numeroRegistos);
                query = query + string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Without valid paging, all matching rows come back and Total is 0.
                query = query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select(tabela => new tbEmpresas_Model(tabela)).ToList();
        }
    }
}
