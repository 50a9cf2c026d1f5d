/*
 * Runs the pending-by-month query read from a file, for one client or for all, and maps the first
 * result table into PendentesMes_Model rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    public class PendentesMes_Dal
    {
        private Connection coneccao;

        public PendentesMes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<PendentesMes_Model> DevolveRegistos(int inEntidade, string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            string filtroCliente = "";

            // Only the number padded with spaces, such as " 12 ", replaces @inEntidade, so the
            // file's SQL around it decides how the number is used. Zero or negative leaves a
            // single space there.
            if (inEntidade > 0)
            {
                filtroCliente = string.Format(" {0} ", inEntidade);
                query.Replace("@inEntidade", filtroCliente.ToString());
            }
            else
            {
                query.Replace("@inEntidade", " ");
            }
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new PendentesMes_Model(tabela)).ToList();

        }
    }
}
