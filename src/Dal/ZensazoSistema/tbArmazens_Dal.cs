/*
 * Returns warehouse records from a SQL template as tbArmazens_Model objects, narrowed to one
 * warehouse when a positive code is given.
 */
using Model.ZensazoSistema;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.ZensazoSistema
{
    public class tbArmazens_Dal
    {
        private Connection coneccao;

        public tbArmazens_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sql.Append(sr.ReadToEnd());
            sr.Close();

            return sql.ToString();
        }
        public List<tbArmazens_Model> DevolveRegistos(int armazem, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);

            // A positive code appends " AND byCodigo = n " to the end of the template text, so the
            // template must end where such a clause can follow; 0 or less returns every row.
            if (armazem > 0)
            {
                sql = sql + string.Format(" AND byCodigo = {0} ", armazem);
            }

            // listaParam stays empty here, so the template gets no bound parameters.
            return coneccao.GetRegistos(sql, listaParam).Tables[0].AsEnumerable().Select(tabela => new tbArmazens_Model(tabela)).ToList();
        }
    }
}
