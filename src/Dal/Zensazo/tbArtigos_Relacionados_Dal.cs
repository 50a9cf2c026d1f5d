/*
 * Loads a SQL template from a file, fills its @inArtigo placeholder with an optional filter and
 * maps the result rows to tbArtigos_Relacionados_Model objects. DevolveRegistos gets the text from
 * QueryPrincipal, then runs it through the Connection built from the constructor argument.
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
   public class tbArtigos_Relacionados_Dal
    {
        private Connection coneccao;

        public tbArtigos_Relacionados_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole file at the given path and returns it as the query text, with no
        /// placeholders touched here.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);

            query.Append(reader.ReadToEnd());

            reader.Close();

            return query.ToString();
        }
        public List<tbArtigos_Relacionados_Model> DevolveRegistos(int inArtigo, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // A positive id swaps the token for an AND clause that uses a real parameter. Zero or
            // a negative value just removes the token, so the query returns unfiltered rows.
            if (inArtigo > 0)
            {
                filtro = "  AND inArtigo = @inArtigo ";
                query = query.Replace("@inArtigo", filtro);
                parametros.Add(new ParametrosSql("@inArtigo", inArtigo));
            }
            else
                query = query.Replace("@inArtigo", "");



            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbArtigos_Relacionados_Model(tabela);
            }).ToList();
        }


    }
}
