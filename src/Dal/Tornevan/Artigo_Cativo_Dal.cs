/*
 * Returns how much of an article is already on order under a set of document types. It fills a SQL
 * template read from a file: each document type becomes a numbered parameter, and the reference is
 * also passed as a parameter. The state id and warehouse id are written into the text as integer
 * literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dal.Connection;
using System.IO;
using Model.Tornevan;

namespace Dal.Tornevan
{
    public class Artigo_Cativo_Dal
    {
        private Connection coneccao;

        public Artigo_Cativo_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            //Queries
            StringBuilder stringBuilder = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            stringBuilder.Append(streamReader.ReadToEnd());
            streamReader.Close();

            return stringBuilder.ToString();
        }

        public float DevolveQuantidadeEncomendadaArtigoCativo(int idEstadoOrNaoFaturada, List<string> docsOrs, string referencia, int idArmazem, string ficheiro)
        {
            string query = QueryPrincipal(ficheiro);
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string docs = "";
            int indice = 0;
            foreach (string doc in docsOrs)
            {
                string nomeParametro = "@documentoOr" + indice++;
                docs += nomeParametro + ",";
                parametros.Add(new ParametrosSql(nomeParametro, doc));
            }
            docs = docs.Substring(0, docs.Length - 1);
            query = query.Replace("@idEstadoOrFaturado", idEstadoOrNaoFaturada.ToString());
            query = query.Replace("@docs", docs);
            query = query.Replace("@idArmazem", idArmazem.ToString());
            parametros.Add(new ParametrosSql("@referencia", referencia.ToString()));
            // The first column of the first row is parsed with Int32.Parse, so the query must
            // return a whole number; the value is widened to float on return.
            return Int32.Parse(coneccao.GetRegistos(query, parametros).Tables[0].Rows[0].ItemArray[0].ToString());            
        }
    }
}
