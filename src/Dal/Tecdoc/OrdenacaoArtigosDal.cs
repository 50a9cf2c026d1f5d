/*
 * Loads a base SQL query from a file and appends one OR-joined condition per requested reference
 * and brand. It runs the query through its Connection and maps each row of the first table to an
 * OrdenacaoProdutosResponse. Unlike the equivalence lookup, nothing is grouped or substituted, so
 * the file's SQL must end where an " AND (...)" can follow.
 */
using Model.Tecdoc;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Tecdoc
{
    public class OrdenacaoArtigosDal
    {
        private Connection coneccao;

        public OrdenacaoArtigosDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            using (StreamReader sr = new StreamReader(ficheiro))
            {
                query.Append(sr.ReadToEnd());
                sr.Close();
                return query.ToString();
            };
        }
        public List<OrdenacaoProdutosResponse> DevolveOrdenacao(List<OrdenacaoProdutosRequest> request, string ficheiro)
        {
            string whereDevelopment = " AND (";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            // An empty request returns an empty list without querying, but only after the file has
            // been read.
            if (!request.Any()) return new List<OrdenacaoProdutosResponse>();

            int indice = 0;
            foreach (var item in request)
            {
                string nomeParametro = "@referencia" + indice++;
                // Each reference gets its own parameter (@referencia0, @referencia1, ...), while
                // the brand id is formatted into the text.
                whereDevelopment += string.Format(" (tbArtigos.teReferencia={0} AND tbMarcas.inTecDoc={1} ) OR", nomeParametro, item.IdMarca);
                parametros.Add(new Connection.ParametrosSql(nomeParametro, item.Referencia ?? string.Empty));
            }

            // This removes the final "OR", turning "... ) OR" into "... ) " before the closing
            // parenthesis is added.
            whereDevelopment = whereDevelopment.Substring(0, whereDevelopment.Length - 2);
            whereDevelopment += ")";
            query += whereDevelopment;

            var tabelaReturn = this.coneccao.GetRegistos(query.ToString(), parametros);
            return tabelaReturn.Tables[0]
                .AsEnumerable()
                .Select(tabela => new OrdenacaoProdutosResponse(tabela)).ToList();
        }
    }
}
