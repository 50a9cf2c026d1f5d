/*
 * Loads contacts and their prospecting records, using SQL templates read from files and run
 * through Connection. The contacts query fills two optional filter tokens, code and name, with AND
 * clauses or blanks them. The prospecting query always binds one contact parameter. Each row maps
 * to one model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Dal.GestocOnline.Data.Contactos.Interfaces;
using Dal.GestocOnline.Model.Artigos;
using Dal.GestocOnline.Model.Contactos;

namespace Dal.ZensazoOnline.Data.Contactos.Classes
{
    public class Contactos_Dal : IContactos_Dal
    {
        private Connection coneccao;
        public Contactos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            texto.Append(reader.ReadToEnd());
            reader.Close();
            return texto.ToString();
        }

        public List<Contactos_Model> DevolveRegistos(int inCodigo, string nome, string ficheiro)
        {
            string query = QueryPrincipal(ficheiro);
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();

            // A code of zero or less means no code filter. The inserted clause reuses @inCodigo as
            // its bound parameter, which stays because Replace does not rescan its own output. The
            // template needs an existing WHERE so the clause can start with AND.
            if (inCodigo > 0)
            {
                query = query.Replace("@inCodigo", "AND tbContactos.inCodigo = @inCodigo");
                parametrosSqls.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(nome))
            {
                // The name matches anywhere in teNome; for example, nome ana matches Mariana.
                query = query.Replace("@nome", "AND tbContactos.teNome LIKE '%' + @nome + '%'");
                parametrosSqls.Add(new Connection.ParametrosSql("@nome", nome));
            }
            else
            {
                query = query.Replace("@nome", "");
            }

            var dt = coneccao.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(x => new Contactos_Model(x)).ToList();
        }

        public List<Contactos_Prospecao_Model> DevolveProspecao(int inContacto, string ficheiro)
        {
            string query = QueryPrincipal(ficheiro);
            // @inContacto is bound for any value, including 0, so the template decides how it is
            // used.
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inContacto", inContacto)
            };
            

            var dt = coneccao.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(x => new Contactos_Prospecao_Model(x)).ToList();
        }

    }
}
