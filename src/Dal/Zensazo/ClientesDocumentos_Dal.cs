/*
 * Runs a SQL query read from a file, after filling its ##Documentos## marker with a bracketed list
 * of parameters, one for each document type. Each resulting row is mapped to
 * DocumentosClientesUltimos15Dias_Model.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class ClientesDocumentos_Dal
    {
        private Connection coneccao;

        public ClientesDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve Documentos emitidos nos últimos 15 dias
        /// </summary>
        /// <returns>Retorna uma List de DocumentosClientesUltimos15Dias_Model com os dados dos documentos emitidos</returns>
        public List<DocumentosClientesUltimos15Dias_Model> DocumentosUltimos15Dias(
              string ficheiro
            , string tipoDocumento)
        {
            string wheres_DTA = "(";

            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            List<ParametrosSql> parametros = new List<ParametrosSql>();

            // tipoDocumento is a semicolon-separated list, and empty entries are dropped. For
            // example, "FA;NC;" gives two items, bound as @tipoDocumento0 and @tipoDocumento1.
            List<string> documentos = tipoDocumento.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToList();
            int indice = 0;
            foreach (var item in documentos)
            {
                string nomeParametro = "@tipoDocumento" + indice++;
                wheres_DTA = wheres_DTA + nomeParametro + ",";
                parametros.Add(new ParametrosSql(nomeParametro, item));
            }

            // Removing the trailing comma and closing the bracket turns
            // "(@tipoDocumento0,@tipoDocumento1," into "(@tipoDocumento0,@tipoDocumento1)". With
            // no document types the text is just "(", which becomes ")".
            wheres_DTA = wheres_DTA.Substring(0, wheres_DTA.Length - 1) + ")";

            // Every occurrence of the marker in the file's SQL is replaced, so the file decides
            // where the list goes.
            cmdSql = cmdSql.Replace("##Documentos##", wheres_DTA);


            return coneccao.GetRegistos(cmdSql.ToString(), parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new DocumentosClientesUltimos15Dias_Model(tabela))
                .ToList();
        }
    }
}
