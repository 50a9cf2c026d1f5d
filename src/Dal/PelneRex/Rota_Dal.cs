/*
 * Loads a SQL template file, replaces its @inCodigo and @teFilial tokens with filter clauses or
 * removes them, and maps the result rows to Rota_Model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Text;
using Model.RotaMais;
namespace Dal.PelneRex
{
	public class Rota_Dal
    {
        private Connection coneccao;

        public Rota_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole template file on every call; a missing file throws before any query
        /// runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();
            using (var reader = new StreamReader(ficheiro))
            {
                sb.Append(reader.ReadToEnd());
                reader.Close();
            }

            return sb.ToString();
        }

        /// <summary>
        /// A zero or negative inCodigo or filial drops that filter.
        /// </summary>
        public List<Rota_Model> DevolveRegistos(int inCodigo, int filial, string ficheiro)
        {
            var restricoes = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = QueryPrincipal(ficheiro);
            
            //Codigo
            if (inCodigo > 0)
            {
                restricoes += " AND tbRotas.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            //Filial
            if (filial > 0)
            {
                // The filial is sent as text and matched anywhere inside teFilial: for filial 3
                // the test is teFilial LIKE '%3%'.
                restricoes = " AND tbRotas.teFilial LIKE '%'+@tefilial+'%'";
                query = query.Replace("@teFilial", restricoes);
                parametros.Add(new Connection.ParametrosSql("@teFilial", filial.ToString()));
            }
            else
            {
                query = query.Replace("@teFilial", "");
            }


            // Tables[0] is read without a check; a result with no table throws, and no rows gives
            // an empty list.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new Rota_Model(tabela);
                }).ToList();
        }
    }
}
