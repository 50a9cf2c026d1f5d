/*
 * Lists tbEtiquetas_Tipo rows from a SQL template file by filling three placeholders. @inCodigo
 * and @teDesignacao become optional filters or are removed, and @paginado becomes either a
 * windowed total count or a constant zero. ORDER BY and optional OFFSET/FETCH paging are appended
 * to the end of the filled template.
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
    public class tbEtiquetas_Tipo_Dal
    {
        private Connection coneccao;

        #region Contrutor

        public tbEtiquetas_Tipo_Dal(string bd)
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

        public List<tbEtiquetas_Tipo_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryPrincipal(ficheiro);

            // filtro is reassigned rather than appended for each placeholder, so each filter
            // replaces only its own token.
            if (id > 0)
            {
                filtro = "   AND tbEtiquetas_Tipo.inCodigo = @inCodigo ";
                sqlQuery = sqlQuery.Replace("@inCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                sqlQuery = sqlQuery.Replace("@inCodigo", "");
            }
            if (!String.IsNullOrEmpty(designacao))
            {
                // The search text stays a parameter and the wildcards are concatenated in SQL, so
                // "abc" matches any designation containing abc.
                filtro = "   AND tbEtiquetas_Tipo.teDesignacao LIKE '%'+@teDesignacao+'%' ";
                sqlQuery = sqlQuery.Replace("@teDesignacao", filtro);
                parametros.Add(new Connection.ParametrosSql("@teDesignacao", designacao));
            }
            else
            {
                sqlQuery = sqlQuery.Replace("@teDesignacao", "");
            }

            // Appended after the template, so the template must end where an ORDER BY is valid;
            // the OFFSET/FETCH below requires this ORDER BY.
            sqlQuery += "     ORDER BY tbEtiquetas_Tipo.inCodigo   ";

            // Page numbers start at 1. Page 3 with 20 rows per page gives offset (3-1)*20 = 40,
            // which returns rows 41 to 60, and each row carries the count of all matching rows.
            // Without valid paging every matching row is returned and Total is 0.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var inOffset = (pagina.Value) * numeroRegistos.Value;
                sqlQuery += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inOffset, numeroRegistos);
                sqlQuery = sqlQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                sqlQuery = sqlQuery.Replace("@paginado", "0 Total");


            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbEtiquetas_Tipo_Model(tabela)).ToList();

        }

        #endregion
    }
}
