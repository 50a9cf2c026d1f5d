/*
 * Reads the articles associated with a given article using SQL loaded from a file, where the
 * @inArtigo placeholder either becomes an AND filter or disappears. QueryPrincipal returns the
 * file text. DevolveRegistos edits and runs it over the Connection built in the constructor, and
 * each result row becomes a model object.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Dal.Zensazo
{
    public class tbArtigos_Associados_Dal
    {
        private Connection coneccao;

        public tbArtigos_Associados_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro) 
        {
            StringBuilder query = new StringBuilder();

            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            query.Append(file.ReadToEnd());
            file.Close();

            return  query.ToString();
        }

        /// <summary>
        /// Obtem os artigos associados ao inArtigo
        /// </summary>
        /// <param name="inArtigo"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<Model.Gestoc.tbArtigos_Associados_Model> DevolveRegistos(int inArtigo, string ficheiro)
        {
            string filtro = "";
            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);
            // A zero or negative inArtigo removes the filter, so the file's query runs
            // unrestricted. Unlike the other readers, the parameter is passed as the int itself
            // rather than its string form.
            if (inArtigo > 0 )
            {
                filtro = "  AND inArtigo = @inArtigo ";
                query = query.Replace("@inArtigo", filtro);
                parms.Add(new Connection.ParametrosSql("@inArtigo", inArtigo));
            }
            else
                query = query.Replace("@inArtigo", "");

            List<Model.Gestoc.tbArtigos_Associados_Model> tsk = (from tabela in coneccao.GetRegistos(query, parms).Tables[0].AsEnumerable()
             select new Model.Gestoc.tbArtigos_Associados_Model(tabela)).ToList();

            return tsk;
        }

     }
}
