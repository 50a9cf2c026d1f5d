/*
 * Builds a search over tbAvaliacoes from a SQL template file. The code and description
 * placeholders are either replaced by filter clauses or removed, and an ORDER BY is appended. When
 * a page is asked for, OFFSET/FETCH and a windowed total are added as well, and the rows come back
 * as tbAvaliacoes_Model objects.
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
    public class tbAvaliacoes_Dal
    {
        private Connection coneccao;

        public tbAvaliacoes_Dal(string bd)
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
        public List<tbAvaliacoes_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            if (id > 0)
            {
                filtro = "   AND tbAvaliacoes.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", filtro);
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                query = query.Replace("@inCodigo", "");

            if (!string.IsNullOrEmpty(designacao))
            {
                // The wildcards are joined to the parameter inside SQL, so a designacao of "ab"
                // matches any description that contains "ab".
                filtro = "   AND tbAvaliacoes.teDescricao LIKE '%'+@teDescricao+'%' ";
                query = query.Replace("@teDescricao", filtro);
                parametros.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
                query = query.Replace("@teDescricao", "");

            // OFFSET/FETCH below needs an ORDER BY, so this line must come before the paging
            // clause.
            query += "ORDER BY tbAvaliacoes.inCodigo";

            // If either pagina or numeroRegistos is null, the comparison is false, so paging is
            // turned off.
            if (pagina > 0 && numeroRegistos > 0)
            {
                // Pages are 1-based. For example, pagina 3 with 10 records per page gives 2 * 10 =
                // 20 skipped rows, which returns rows 21 to 30.
                int skipper = (int)(--pagina * numeroRegistos);

                query += $" OFFSET {skipper} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // COUNT(*) OVER() is worked out before OFFSET/FETCH, so Total holds the count of
                // all matching rows, not just the rows on this page.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbAvaliacoes_Model(tabela);
            }).ToList();
        }

    }
}
