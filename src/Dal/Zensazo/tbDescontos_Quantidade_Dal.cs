/*
 * Reads discount quantity rows from a SQL template file, optionally narrowing them to one discount
 * through the @inDesconto placeholder, and maps each row of the first result table to a
 * tbDescontos_Quantidade_Model.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Model.Zensazo;
using Model;

namespace Dal.Zensazo
{
    public class tbDescontos_Quantidade_Dal
    {
        private Connection coneccao;

        public tbDescontos_Quantidade_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole file at the given path and returns its text as the query.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader re = new StreamReader(ficheiro);
            sql.Append(re.ReadToEnd());
            re.Close();
            return sql.ToString();
        }

        public List<tbDescontos_Quantidade_Model> DevolveRegistos(string ficheiro, int idDesconto)
        {
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();

            string sqlDesconto = "";
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(QueryPrincipal(ficheiro));
            // For idDesconto 7, every @inDesconto becomes an AND clause with a parameter holding
            // the text "7"; 0 or less strips the placeholder, so rows for all discounts come back.
            if (idDesconto > 0)
            {
                sqlDesconto += "   AND tbDescontos_Quantidade.inDesconto= @inDesconto ";
                strSql = strSql.Replace("@inDesconto", sqlDesconto);
                listaParamSql.Add(new Connection.ParametrosSql("@inDesconto", idDesconto.ToString()));
            }
            else
                strSql = strSql.Replace("@inDesconto", "");

            return coneccao.GetRegistos(strSql.ToString(), listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDescontos_Quantidade_Model(tabela)).ToList();
        }

    }
}
