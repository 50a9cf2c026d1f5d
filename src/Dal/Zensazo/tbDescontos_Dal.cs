/*
 * Returns every row produced by a SQL file: the file's full text is read through QueryPrincipal
 * and run unchanged with no parameters, and each row of the first result table becomes a
 * tbDescontos_Model.
 */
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
    public class tbDescontos_Dal
    {
        private Connection coneccao;

        public tbDescontos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader re = new StreamReader(ficheiro);
            sql.Append(re.ReadToEnd());
            re.Close();
            return sql.ToString();
        }

        public List<tbDescontos_Model> DevolveRegistos(string ficheiro)
        {
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();
			    System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(QueryPrincipal(ficheiro));
            // No placeholders are replaced here, so the file must hold a complete query that needs
            // no parameters.
            return coneccao.GetRegistos(strSql.ToString(), listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDescontos_Model(tabela)).ToList();
        }

    }
}
