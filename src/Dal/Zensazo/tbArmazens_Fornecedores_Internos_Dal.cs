/*
 * Loads the internal-supplier rows for warehouses from SQL kept in an external text file, turning
 * optional warehouse and supplier filters into extra AND clauses before running it. The
 * constructor builds one Connection for the given database name. QueryPrincipal reads the file,
 * and DevolveRegistos swaps the placeholders in that text and runs it. Each returned DataRow
 * becomes one model object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Model;

namespace Dal.Zensazo
{
    public class tbArmazens_Fornecedores_Internos_Dal
    {
        private Connection coneccao;
        public tbArmazens_Fornecedores_Internos_Dal(string bd)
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
        /// Obtem os registos
        /// </summary>
        /// <param name="byArmazem"></param>
        /// <param name="inFornecedor"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<Model.Gestoc.tbArmazens_Fornecedores_Internos_Model> DevolveRegistos(int? byArmazem, int? inFornecedor, string ficheiro)
        {
            string filtro = "";
            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            // A null byArmazem compares false here, so null, zero and negative values all drop the
            // filter. Otherwise the placeholder is replaced by a clause that names the same
            // parameter, which is then bound.
            if (byArmazem > 0)
            {
                filtro = "   AND tbArmazens_Fornecedores_Internos.byArmazem = @byArmazem ";
                query = query.Replace("@byArmazem", filtro);
                parms.Add(new Connection.ParametrosSql("@byArmazem", byArmazem.ToString()));
            }
            else
                query = query.Replace("@byArmazem", "");

            if (inFornecedor > 0)
            {
                filtro = "   AND tbArmazens_Fornecedores_Internos.inFornecedor = @inFornecedor ";
                query = query.Replace("@inFornecedor", filtro);
                parms.Add(new Connection.ParametrosSql("@inFornecedor", inFornecedor.ToString()));
            }
            else
                query = query.Replace("@inFornecedor", "");

            List<Model.Gestoc.tbArmazens_Fornecedores_Internos_Model> tsk = (from tabela in coneccao.GetRegistos(query, parms).Tables[0].AsEnumerable()
                                                                             select new Model.Gestoc.tbArmazens_Fornecedores_Internos_Model(tabela)).ToList();

            return tsk;
        }

    }
}
