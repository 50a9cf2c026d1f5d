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

    public class PendentesClientes_Dal : IPendentesClientes_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        Connection coneccao;

        public PendentesClientes_Dal(string bd)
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
        /// Devolve todos os registos dos Clientes Pendentes(débitos)
        /// </summary>
        public List<PendentesClientes_Model> DevolveRegistos(string ficheiro,List<string> documentosGlboais)
        {
            string replace = "";
            //List<Connection.ParametrosSql> guarda os parametros da execução
            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            // The token looked for is @docuemntos, spelled as here. The SQL file must contain that
            // exact text for the type filter to be inserted or removed.
            string query = QueryPrincipal(ficheiro);
            // documentosGlboais must not be null, because Any throws on null. An empty list
            // removes the filter, so every document type is returned.
            if (documentosGlboais.Any())
            {
                //Faz a ligação da query que esta no ficheiro sql com a parte da lista dos tipo de documentos
                //Iremos obter o documento que contem "Débitos"
                replace = " AND teDocTipo in (";
                int indice = 0;
                foreach (var item in documentosGlboais)
                {
                    // Types are bound as @documento0, @documento1 and so on. The last comma is cut
                    // below, so two types give " AND teDocTipo in (@documento0,@documento1) ".
                    replace = replace + "@documento" + indice + ",";
                    LitaParametrosExecucao.Add(new Connection.ParametrosSql("@documento" + indice, item));
                    indice++;
                }
                replace = replace.Substring(0, replace.Length - 1) + ") ";

                query = query.Replace("@docuemntos", replace);
            }
            else
            {
                query = query.Replace("@docuemntos", "");
            }

            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new PendentesClientes_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve todos os registos dos Clientes Pendentes(débitos)
        /// </summary>
        public List<PendentesClientes_Model> GruposCliente_DevolveRegistos(string ficheiro, List<string> documentosGlboais,List<int> listaClientes)
        {
            string replace = "";
            //List<Connection.ParametrosSql> guarda os parametros da execução
            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);
            // Client ids are written into the text as literals, not bound. [4, 9] gives " (4,9)".
            // A null list means no client filter at all.
            string idClientes = listaClientes != null ? " (" + string.Join(",", listaClientes) + ")" : "";


            // Same document-type handling and @docuemntos token as DevolveRegistos. The client
            // list is the only addition.
            if (documentosGlboais.Any())
            {

                //Faz a ligação da query que esta no ficheiro sql com a parte da lista dos tipo de documentos
                //Iremos obter o documento que contem "Débitos"
                replace = " AND teDocTipo in (";
                int indice = 0;
                foreach (var item in documentosGlboais)
                {
                    replace = replace + "@documento" + indice + ",";
                    LitaParametrosExecucao.Add(new Connection.ParametrosSql("@documento" + indice, item));
                    indice++;
                }
                replace = replace.Substring(0, replace.Length - 1) + ") ";

                query = query.Replace("@docuemntos", replace);
            }
            else
            {
                query = query.Replace("@docuemntos", "");
            }
            if (listaClientes != null)
            {
                query = query.Replace("@clientes", "and tbCCCliPendentes.inCliente IN " + idClientes);
            }
            else
            {
                query = query.Replace("@clientes", "");
            }
            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new PendentesClientes_Model(tabela);
            }).ToList();
        }
    }
}
