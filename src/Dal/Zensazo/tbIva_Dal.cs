/*
 * Reads rows of tbIva, optionally filtered by nuTaxa and by a fragment of teDescricao, sorted by
 * nuTaxa and optionally paged. The SQL template comes from a file, and its @nuTaxa, @teDescricao
 * and @paginado tokens are replaced before the query is sent through Connection. Each returned row
 * becomes a tbIva_Model.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Gestão dos Ivas
    /// </summary>
    public class tbIva_Dal
    {
        private Connection coneccao;
        public tbIva_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader($@"{ficheiro}");

            sb.Append(sr.ReadToEnd());

            sr.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Obtem registos da tbIva
        /// </summary>
        /// <param name="nuTaxa">Número da taxa</param>
        /// <param name="teDescricao">Descricao</param>
        /// <param name="pagina">Número de página</param>
        /// <param name="numeroRegistos">Número de registos por página</param>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>Lista de tbIva_Model</returns>
        public List<tbIva_Model> DevolveRegistos(decimal? nuTaxa, string teDescricao, int? pagina, int? numeroRegistos, string ficheiro)
        {

            string queryString = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();

            string queryPrincipal = QueryPrincipal(ficheiro);

           // Only null drops this filter, so a nuTaxa of 0 still filters for rows whose value is
           // 0.
           if (nuTaxa != null)
            {
                queryString += " AND tbIva.nuTaxa = @nuTaxa  ";
                queryPrincipal = queryPrincipal.Replace("@nuTaxa", queryString);
                parametros.Add(new ParametrosSql("@nuTaxa", nuTaxa));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@nuTaxa", "");
            }
            if (!string.IsNullOrEmpty(teDescricao))
            {
                // The fragment matches anywhere in the description: the % wildcards are joined to
                // the parameter inside SQL, so the caller's value is still bound rather than
                // pasted into the text.
                queryString += " AND tbIva.teDescricao LIKE '%'+@teDescricao+'%'  ";
                queryPrincipal = queryPrincipal.Replace("@teDescricao", queryString);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDescricao", "");
            }

            // ORDER BY has to come before the paging clause, because SQL Server accepts OFFSET ...
            // FETCH only after an ORDER BY.
            queryPrincipal += "  ORDER BY nuTaxa";

            // Paging applies only when both values are given and positive, and pages count from 1.
            // For page 3 of 20, pagina becomes 2 and num 40, so rows 41 to 60 are fetched. The
            // @paginado token then becomes a window count, so each row carries the number of
            // matching rows before paging; without paging, Total is 0.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int num = (int)pagina * (int)numeroRegistos;
                queryPrincipal += $" OFFSET {num} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                queryPrincipal = queryPrincipal.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbIva_Model(tabela);
            }).ToList();
        }
    }
}
