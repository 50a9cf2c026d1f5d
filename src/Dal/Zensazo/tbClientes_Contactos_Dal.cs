/*
 * Loads the contacts of one client: query text is read from a file, the client id is bound as a
 * parameter through the connection, and each row of the first result table becomes a model.
 */
using Model.Zensazo;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbClientes_Contactos_Dal
    {
        private Connection coneccao;

        public tbClientes_Contactos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            //recuperar a query vinda do ficheiro
            StringBuilder sb = new StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);
            sb.Append(reader.ReadToEnd());
            reader.Close();
            return sb.ToString();
        }
        public List<tbClientes_Contactos_Model> DevolveRegistos(int inCliente, string ficheiro)
        {
            string query = QueryPrincipal(ficheiro);
            List<(string nomeP, object valorP)> parametros = new List<(string nomeP, object valorP)>()
            {
                ("inCliente", inCliente)
            };
            // QueryBuilder takes the query by ref, so the text it returns, not the file's text, is
            // what runs with these parameters.
            List<Connection.ParametrosSql> lsp = coneccao.QueryBuilder("tbClientes_Contactos", parametros, ref query);
            // Only the first table is read; no rows gives an empty list.
            return coneccao.GetRegistos(query, lsp).Tables[0].AsEnumerable().Select(tabela => new tbClientes_Contactos_Model(tabela)).ToList();
        }
    }
}
