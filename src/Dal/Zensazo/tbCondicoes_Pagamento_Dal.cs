/*
 * Reads tbCondicoes_Pagamento rows through a Connection for the given database. The SQL is loaded
 * from a file and each row of the first result table is mapped to a model.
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
    public class tbCondicoes_Pagamento_Dal
    {
        private Connection coneccao;
        public tbCondicoes_Pagamento_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder resposta = new StringBuilder();
            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            resposta.Append(file.ReadToEnd());
            file.Close();
            return resposta.ToString();
        }

        public List<tbCondicoes_Pagamento_Model> DevolveRegistos(int byCodigo, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            StringBuilder query = new StringBuilder();
            query.Append(QueryPrincipal(ficheiro));

            // A positive byCodigo replaces the @byCodigo token in place with an AND filter that
            // keeps the name as a bound parameter. Zero or less removes the token, so all rows the
            // file selects are returned.
            if (byCodigo > 0)
            {
                query.Replace("@byCodigo", " AND tbCondicoes_Pagamento.byCodigo = @byCodigo");
                parametros.Add(new ParametrosSql("@byCodigo", byCodigo));
            }
            else
            {
                query.Replace("@byCodigo", "");
            }

            return coneccao.GetRegistos(query.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbCondicoes_Pagamento_Model(tabela);
            }).ToList();
        }
    }
}
