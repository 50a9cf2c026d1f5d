/*
 * Loads sales-total rows by reading a SQL script from a file path, running it through the class's
 * own Connection and mapping each row of the first result table to a ClientesTotais_Model. The
 * per-client method edits the script text before running it: it writes the client number directly
 * into the text and expands a document-list token into numbered parameters.
 */
namespace Dal.AnaliseGrafica
{
    using static Dal.Connection;
    using Model.AnaliseGrafica;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;

    public class ClientesTotais_Dal
    {
        private Connection coneccao;

        public ClientesTotais_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        public List<ClientesTotais_Model> DevolveTotaisVendas( String ficheiro)
        {
            
            string sql = File.ReadAllText(ficheiro);

            var registos = coneccao.GetRegistos(sql);
         

            return registos.Tables[0].AsEnumerable().Select(
                tabela => new ClientesTotais_Model(tabela)).ToList();

        }

        public List<ClientesTotais_Model> DevolveTotaisVendasbyCliente(int inCliente, List<string> documentos, String ficheiro)
        {

            var sql = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);
            sql.Append(reader.ReadToEnd());
            // The client number is pasted into the text, so every #CLIENTE# occurrence in the
            // script receives the same value.
            sql = sql.Replace("#CLIENTE#", inCliente.ToString());

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            var nomes = new List<string>();
            // Three documents give @documento0,@documento1,@documento2, each bound to the list
            // value at the same position.
            for (int i = 0; i < documentos.Count; i++)
            {
                nomes.Add("@documento" + i);
                parametros.Add(new ParametrosSql("@documento" + i, documentos[i]));
            }

            var docs = string.Join(",", nomes);
            // An empty list just removes the token and passes no parameters.
            if (documentos.Any())
            {
                sql = sql.Replace("#DOCUMENTOS#", docs);
            } else
            {
                sql = sql.Replace("#DOCUMENTOS#", "");
            }
            
            reader.Close();
            var resultado = coneccao.GetRegistos(sql.ToString(), parametros);

            return resultado.Tables[0].AsEnumerable()
                .Select(tabela => new ClientesTotais_Model(tabela)).ToList();

        }

    }

}
