/*
 * Loads an SQL template from a file, fills its @inCodigo, @teDescricao and @paginado placeholders
 * with optional filter clauses and a total-count column, optionally appends paging, and maps each
 * row of the first result table to tbClientes_Grupos_Model. QueryPrincipal supplies the template
 * text, and DevolveRegistos edits it by plain string replacement before passing it to the
 * Connection with the parameter list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Gestoc;

namespace Dal.Zensazo
{
    public class tbClientes_Grupos_Dal {

        private Connection coneccao;

        public tbClientes_Grupos_Dal(string bd) {
            this.coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro) {
            StringBuilder ret = new StringBuilder();

            var sr = new StreamReader(ficheiro);
            ret.Append(sr.ReadToEnd());
            sr.Close();

            return ret.ToString();
        }

        public List<tbClientes_Grupos_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro) {
            string sOp  = "";
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            string Query = QueryPrincipal(ficheiro); ;

            if (id > 0) {
                // The placeholder is replaced by a clause that itself names the @inCodigo
                // parameter. Replace does not rescan the text it inserts, so that parameter
                // reference survives and is bound from param.
                sOp = "   AND tbClientes_Grupos.inCodigo = @inCodigo ";
                Query = Query.Replace("@inCodigo", sOp);
                param.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            } else {
                Query = Query.Replace("@inCodigo", "");
            }

            if (!String.IsNullOrEmpty(designacao)) {
                sOp = "   AND tbClientes_Grupos.teDescricao LIKE '%'+@teDescricao+'%' ";
                Query = Query.Replace("@teDescricao", sOp);
                param.Add(new Connection.ParametrosSql("@teDescricao", designacao));
            } else {
                Query = Query.Replace("@teDescricao", "");
            }


            // Paging applies only when both values are positive. For example, pagina 3 with 20
            // rows becomes OFFSET 40 ROWS FETCH NEXT 20, and COUNT(*) OVER() puts the unpaged row
            // count in every row.
            if ((pagina ?? 0) > 0 && (numeroRegistos ?? 0) > 0) {
                pagina--;
                int registo = (int)(pagina * numeroRegistos);
                Query += $" OFFSET {registo} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                Query = Query.Replace("@paginado", "Total = COUNT(*) OVER()");
            } else {
                Query = Query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(Query, param).Tables[0].AsEnumerable().Select(tabela => {
                return new tbClientes_Grupos_Model(tabela);
            }).ToList();

        }

    }
}
