/*
 * Searches tbCatalogos by code and up to five reference columns, using a SQL template file with
 * one placeholder per criterion. Each criterion that is given becomes an exact-match AND clause
 * with its own parameter, and the others are removed. The conditions combine, so a call with every
 * criterion empty returns every row the template selects. The results are mapped to
 * tbCatalogos_Model.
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
    public class tbCatalogos_Dal
    {
        private Connection coneccao;

        public tbCatalogos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's text unchanged. The caller supplies the path and handles all
        /// the placeholders.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);

            query.Append(reader.ReadToEnd());

            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// For example, with id 0, teReferencia2 set to "A1" and the rest null, only the
        /// teReferencia2 clause is kept. The query then returns catalogues whose second reference
        /// is exactly "A1".
        /// </summary>
        public List<tbCatalogos_Model> DevolveRegistos(int id, string teReferencia1, string teReferencia2, string teReferencia3, string teReferencia4, string teReferencia5, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // A zero or negative id means there is no code filter.
            if (id > 0)
            {
                filtro = "   AND tbCatalogos.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", filtro);
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                query = query.Replace("@inCodigo", "");

            // Null and empty strings skip the filter. Whitespace-only text is not trimmed and is
            // used as the value.
            if (!string.IsNullOrEmpty(teReferencia1))
            {
                // This uses equality, not the LIKE used in the other searches, so only the whole
                // reference matches.
                filtro = "   AND tbCatalogos.teReferencia1 = @teReferencia1 ";
                query = query.Replace("@teReferencia1", filtro);
                parametros.Add(new ParametrosSql("@teReferencia1", teReferencia1));
            }
            else
                query = query.Replace("@teReferencia1", "");

            if (!string.IsNullOrEmpty(teReferencia2))
            {
                filtro = "   AND tbCatalogos.teReferencia2 = @teReferencia2 ";
                query = query.Replace("@teReferencia2", filtro);
                parametros.Add(new ParametrosSql("@teReferencia2", teReferencia2));
            }
            else
                query = query.Replace("@teReferencia2", "");

            if (!string.IsNullOrEmpty(teReferencia3))
            {
                filtro = "   AND tbCatalogos.teReferencia3 = @teReferencia3 ";
                query = query.Replace("@teReferencia3", filtro);
                parametros.Add(new ParametrosSql("@teReferencia3", teReferencia3));
            }
            else
                query = query.Replace("@teReferencia3", "");

            if (!string.IsNullOrEmpty(teReferencia4))
            {
                filtro = "   AND tbCatalogos.teReferencia4 = @teReferencia4 ";
                query = query.Replace("@teReferencia4", filtro);
                parametros.Add(new ParametrosSql("@teReferencia4", teReferencia4));
            }
            else
                query = query.Replace("@teReferencia4", "");

            if (!string.IsNullOrEmpty(teReferencia5))
            {
                filtro = "   AND tbCatalogos.teReferencia5 = @teReferencia5 ";
                query = query.Replace("@teReferencia5", filtro);
                parametros.Add(new ParametrosSql("@teReferencia5", teReferencia5));
            }
                
            else
                query = query.Replace("@teReferencia5", "");

            // The parameter list holds one entry for each clause inserted above, in the same
            // order.
            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCatalogos_Model(tabela);
            }).ToList();
        }

    }
}
