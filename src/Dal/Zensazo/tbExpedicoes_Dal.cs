/*
 * Lists tbExpedicoes rows from a SQL template file, with an optional code filter, an optional text
 * search on teDescricao and optional paging. The placeholders @byCodigo, @teDescricao and
 * @paginado are replaced inside one StringBuilder. ORDER BY and then OFFSET/FETCH are appended at
 * its end.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbExpedicoes_Dal
    {
        private Connection coneccao;

        #region Contrutor

        public tbExpedicoes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos auxiliares

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader ler = new StreamReader(ficheiro);
            sb.Append(ler.ReadToEnd());
            ler.Close();
            return sb.ToString();

        }


        #endregion

        #region CRUD
        public List<tbExpedicoes_Model> DevolveRegistos(int byCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            var parametros = new List<Connection.ParametrosSql>();
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(QueryPrincipal(ficheiro));

            // A byCodigo of zero or less, like an empty teDescricao below, removes its placeholder
            // so the query carries no parameter that is never supplied.
            if (byCodigo > 0)
            {
                sqlQuery.Replace("@byCodigo", " AND tbExpedicoes.byCodigo = @byCodigo");
                parametros.Add(new Connection.ParametrosSql("@byCodigo", byCodigo));
            }
            else
            {
                sqlQuery.Replace("@byCodigo", "");
            }

            if (!String.IsNullOrEmpty(teDescricao))
            {
                // Wildcards are added in SQL around the parameter, so the search matches the text
                // anywhere in the description.
                sqlQuery.Replace("@teDescricao", " AND tbExpedicoes.teDescricao LIKE '%'+@teDescricao+'%'");
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                sqlQuery.Replace("@teDescricao", "");
            }

            sqlQuery.Append("   ORDER BY tbExpedicoes.byCodigo");
            // Runs only when both values are present and positive; page 2 with 10 rows gives
            // OFFSET 10 FETCH NEXT 10. StringBuilder.Replace returns the same builder, so the
            // assignment keeps working on it. Without valid paging all rows come back with Total
            // set to 0.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var inOffset = (pagina.Value) * numeroRegistos.Value;
                sqlQuery.Append(string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inOffset, numeroRegistos));
                sqlQuery = sqlQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                sqlQuery = sqlQuery.Replace("@paginado", "0 Total");


            return coneccao.GetRegistos(sqlQuery.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new tbExpedicoes_Model(tabela)).ToList();
        }
        #endregion
    }
}
