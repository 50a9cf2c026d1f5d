/*
 * Loads salespeople using SQL text read from a caller-supplied file, splicing in an optional name
 * filter and turning each row of the first result table into a Vendedores_Model.
 */
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    public class Vendedores_Dal : IVendedores_Dal
    {
        private Connection coneccao;

        public Vendedores_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the entire text of the file at the given path.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();

            System.IO.StreamReader objReader = new System.IO.StreamReader(ficheiro);

            sb.Append(objReader.ReadToEnd());

            objReader.Close();

            return sb.ToString();
        }

        public List<Vendedores_Model> DevolveRegistos(
          string nome,
          string ficheiro)
        {
            string str1 = "";
            List<Connection.ParametrosSql> ParamList = new List<Connection.ParametrosSql>();
            string Query = this.QueryPrincipal(ficheiro);
            // The template must hold the marker @teNome where the filter goes. Replace scans only
            // the original text, so the @teNome inside the inserted clause is not replaced again
            // and binds to the parameter added below. A null or empty name just deletes the
            // marker.
            if (!string.IsNullOrEmpty(nome))
            {
                str1 = str1 + "   AND tbFuncionarios.teNome like '%'+@teNome+'%' ";
                Query = Query.Replace("@teNome", str1);
                ParamList.Add(new Connection.ParametrosSql("@teNome", nome.ToString()));
            }
            else
                Query = Query.Replace("@teNome", "");
            return this.coneccao.GetRegistos(Query, ParamList).Tables[0].AsEnumerable().Select<DataRow, Vendedores_Model>((Func<DataRow, Vendedores_Model>)(tabela => new Vendedores_Model(tabela))).ToList<Vendedores_Model>();
        }
    }
}
