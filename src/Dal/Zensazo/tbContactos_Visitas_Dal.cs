/*
 * Loads contact visit rows: the SQL template is read from a file, its @inContacto placeholder is
 * swapped for an optional filter, an ordering is appended, and each row becomes a
 * tbContactos_Visitas_Model.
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
    public class tbContactos_Visitas_Dal
    {
        private Connection coneccao;

        public tbContactos_Visitas_Dal(string bd)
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

        public List<tbContactos_Visitas_Model> DevolveRegistos(int inContacto, string ficheiro)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string strSql = QueryPrincipal(ficheiro);
            // A positive value such as 5 turns every @inContacto into an AND clause bound to 5;
            // zero or less removes the placeholder, returning the visits of all contacts.
            if (inContacto > 0)
            {
                string contacto = " AND tbContactos_Visitas.inContacto = @inContacto";
                parametros.Add(new Connection.ParametrosSql("@inContacto", inContacto));
                strSql = strSql.Replace("@inContacto", contacto);
            }
            else
                strSql = strSql.Replace("@inContacto", "");

            // Added after the template text, so the template must end where an ORDER BY may
            // follow.
            strSql += " ORDER BY tbContactos_Visitas.inCodigo ";
            return coneccao.GetRegistos(strSql, parametros).Tables[0].AsEnumerable().Select(tabela => new tbContactos_Visitas_Model(tabela)).ToList();
        }

    }
}
