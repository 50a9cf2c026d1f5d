/*
 * Reads a SQL script from a file path and runs it with a date range and a branch number as
 * parameters, turning each row of the first result table into a sales-header model. Each instance
 * builds one Connection from the database name in the constructor and uses it for all its queries.
 */
using static Dal.Connection;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Solrovo
{
    public class VendasCabecalhos_Dal
    {
        private Connection coneccao;

        public VendasCabecalhos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();

            StreamReader sr = new StreamReader(ficheiro);

            sb.Append(sr.ReadToEnd());

            sr.Close();

            return sb.ToString();
        }

        public List<Model.Solrovo.VendasCabecalhos_Model> DevolveRegistos(string ficheiro, DateTime dataInicial, DateTime dataFinal, int byFilial)
        {
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();
            // The script runs exactly as read, with no token substitution. The three parameters
            // below are bound under these exact names for the script to use.
            string query = QueryPrincipal(ficheiro);

            parametrosSql.Add(new ParametrosSql("@dataInicio", dataInicial));
            parametrosSql.Add(new ParametrosSql("@dataFim", dataFinal));
            parametrosSql.Add(new ParametrosSql("@byFilial", byFilial));


            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Solrovo.VendasCabecalhos_Model(tabela)).ToList();
            return result;
        }
    }
}
