/*
 * Reads a SQL template file, writes the seller id into #VENDEDOR# and a quoted list of document
 * codes into #DOCUMENTOS#, runs it, and maps the first result table to VendedoresTotais_Model
 * objects.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using Model.GestocSistema;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.AnaliseGrafica
{
    public class Vendedores_Dal
    {
        private Connection coneccao;

        public Vendedores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<VendedoresTotais_Model> DevolveTotaisVendasbyVendedor(int byVendedor, List<string> documentos, string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            query = query.Replace("#VENDEDOR#", byVendedor.ToString());

            // Codes are quote-escaped and joined, e.g. ["FT","NC"] gives 'FT','NC'; a null code
            // becomes ''.
            string docs = "'" + String.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";

            // An empty list removes #DOCUMENTOS# rather than inserting '', which is what the join
            // would produce.
            if (documentos.Any())
            {
                query = query.Replace("#DOCUMENTOS#", docs);
            }
            else
            {
                query = query.Replace("#DOCUMENTOS#", "");
            }

            sr.Close();

            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new VendedoresTotais_Model(tabela)).ToList();

        }
    }
}
