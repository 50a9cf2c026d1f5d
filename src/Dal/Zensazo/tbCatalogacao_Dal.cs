/*
 * Reads tbCatalogacao rows filtered by inCatalogo, inArtigo or both. The SQL template file named
 * by the caller has one placeholder for each id, which becomes an AND clause when the id is
 * positive and is removed otherwise. If both ids are given, only rows matching both are returned;
 * if neither is given, the template runs unfiltered.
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
    public class tbCatalogacao_Dal
    {
        private Connection coneccao;

        public tbCatalogacao_Dal(string bd)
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

        public List<tbCatalogacao_Model> DevolveRegistos(int inCatalogo, int inArtigo, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // Each token is replaced exactly once. The inserted clause contains the same @name, so
            // running this Replace again would nest the clause inside itself.
            if (inCatalogo > 0)
            {
                filtro = "   AND tbCatalogacao.inCatalogo = @inCatalogo ";
                query = query.Replace("@inCatalogo", filtro);
                parametros.Add(new ParametrosSql("@inCatalogo", inCatalogo.ToString()));
            }
            else
                query = query.Replace("@inCatalogo", "");

            if (inArtigo > 0)
            {
                filtro = "   AND tbCatalogacao.inArtigo = @inArtigo ";
                query = query.Replace("@inArtigo", filtro);
                parametros.Add(new ParametrosSql("@inArtigo", inArtigo.ToString()));
            }
            else
                query = query.Replace("@inArtigo", "");

            var dt = coneccao.GetRegistos(query, parametros);

            // Each row of the first table is turned into one model.
            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCatalogacao_Model(tabela);
            }).ToList();
        }

    }
}
