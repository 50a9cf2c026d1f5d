/*
 * Fetches customer receipt records from a SQL template file. A semicolon-separated list of
 * document types is turned into a quoted, parenthesised SQL list for @documentos, and the customer
 * id, if positive, is written as text into @cliente. The first result table is mapped to
 * Cliente_Recebimentos_Model objects.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.AnaliseGrafica
{
    public class Recebimentos_Dal
    {
        private Connection coneccao;

        public Recebimentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<Cliente_Recebimentos_Model> DevolveRegistos(int inEntidade,string tipoDocumento, string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            string filtroCliente = "";

            string filtroDocumentos = "(";

            // Empty pieces are dropped, so "FT;;RC;" yields only FT and RC.
            var docs = tipoDocumento.Split(';').Where(x => !String.IsNullOrEmpty(x)).ToList();

            foreach (var doc in docs)
            {
                // Quotes inside a code are doubled before the code is wrapped in single quotes.
                filtroDocumentos = filtroDocumentos + "'" + doc.Replace("'", "''") + "',";
            }

            // Drops the trailing comma; e.g. "FT;RC" builds "('FT','RC'," which becomes
            // "('FT','RC')" after the closing parenthesis is added.
            filtroDocumentos = filtroDocumentos.Substring(0, filtroDocumentos.Length - 1);

            filtroDocumentos += ")";

            query = query.Replace("@documentos", filtroDocumentos);

            // A positive id is inserted as bare text padded with spaces, e.g. 42 gives " 42 ";
            // otherwise @cliente becomes a single space.
            if (inEntidade > 0)
            {
                filtroCliente = string.Format(" {0} ", inEntidade);
                query.Replace("@cliente", filtroCliente.ToString());
            }
            else
            {
                query.Replace("@cliente", " ");
            }
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new Cliente_Recebimentos_Model(tabela)).ToList();

        }
    }
}
