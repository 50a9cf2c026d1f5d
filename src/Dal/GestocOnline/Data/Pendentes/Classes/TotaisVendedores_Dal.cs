using Dal.GestocOnline.Data.Pendentes.Interfaces;
using Dal.GestocOnline.Model.Pendentes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <remarks>
    /// Modelo de acesso a dados
    /// Esta classe é a responsável por ir buscar os dados BD
    /// </remarks>

    public class TotaisVendedores_Dal : ITotaisVendedores_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        Connection coneccao;

        public TotaisVendedores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a string do ficheiro para correr na BD
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader Ler = new StreamReader(ficheiro);
            query.Append(Ler.ReadToEnd());
            Ler.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve um registo do total de vendas 
        /// </summary>
        //Frases encontradas dentro do método DevolveRegistos
        //"AND tbVendas_Linhas.teDocumento_Tipo IN("            Retorna a informação dado um documento introduzido pelo utilizador
        public TotaisVendedores_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, List<string> tipoDocumentos,string ficheiro)
        {
            //List<Connection.ParametrosSql> guarda os parametros da execução
            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            //Passar o parametro das datas de inicio e de fim

            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@CampoDataInicial", dataInicio));
            // tipoDocumentos must not be null, because Any below throws on null. An empty list
            // leaves every document type in.
            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@CampoDataFinal", dataFim));
            //Filtro pelos tipos de documento
            if (tipoDocumentos.Any())
            {
                // docs holds only the parameter names, and "IN(" and ")" are added at the Replace.
                // Two types give "AND tbVendas_Linhas.teDocumento_Tipo
                // IN(@documento0,@documento1)", with Remove dropping the final comma. No space
                // follows the bracket, so the file text after the token has to provide it.
                string docs = "";
                int indice = 0;

                foreach (var item in tipoDocumentos)
                {
                    docs = docs + "@documento" + indice + ",";
                    LitaParametrosExecucao.Add(new Connection.ParametrosSql("@documento" + indice, item));
                    indice++;
                }

                query = query.Replace("@CampoDocumentos", "AND tbVendas_Linhas.teDocumento_Tipo IN(" + docs.Remove(docs.Length - 1,1) + ")");
            }
            else
            {
                query = query.Replace("@CampoDocumentos", "");
            }
            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                // Only the month of dataInicio (1 to 12) reaches the model. Single requires
                // exactly one row.
                return new TotaisVendedores_Model(tabela,dataInicio.Month);
            }).Single();
        }
    }
}
