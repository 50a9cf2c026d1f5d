/*
 * Loads category rows by reading a SQL template from a file, filling its placeholders with
 * optional text-code and description filters and paging text, and mapping each row of the first
 * result table to a tbCategorias_Model. Filters are substituted before ORDER BY teCodigo is
 * appended, and paging text after it, since OFFSET/FETCH must follow the ordering.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbCategorias_Dal
    {
        private Connection coneccao;

        public tbCategorias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);

            query.Append(reader.ReadToEnd());

            reader.Close();

            return query.ToString();
        }
        //Codigo e Designação são usados para pesquisa, paginação tem de vir a null para não ser usado.
        public List<tbCategorias_Model> DevolveRegistos(string id, string descricao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            var parametros = new List<ParametrosSql>();


            var query = QueryPrincipal(ficheiro);

            // The code is a string here, so null or empty disables the exact-match filter.
            if (!string.IsNullOrEmpty(id))
            {
                query = query.Replace("@teCodigo", "   AND teCodigo= @teCodigo ");
                parametros.Add(new ParametrosSql("@teCodigo", id.ToString()));
            }
            else
                query = query.Replace("@teCodigo", "");

            if (!string.IsNullOrEmpty(descricao))
            {
                // The description is a parameter joined with wildcards in SQL, giving a substring
                // match.
                query = query.Replace("@teDescricao", "   AND teDescricao LIKE '%'+@teDescricao+'%' ");
                parametros.Add(new ParametrosSql("@teDescricao", descricao));
            }
            else
                query = query.Replace("@teDescricao", "");


            query += " ORDER BY teCodigo ";

            // Example: pagina 2 and 10 rows gives skipper (2-1)*10 = 10, fetching rows 11 to 20;
            // Total then holds the full match count from COUNT(*) OVER().
            if (pagina > 0 && numeroRegistos > 0)
            {
                int skipper = (int)(--pagina * numeroRegistos);

                query += $" OFFSET {skipper} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCategorias_Model(tabela);
            }).ToList();
        }
    }
}
