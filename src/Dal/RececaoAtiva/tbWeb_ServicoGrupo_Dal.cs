using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_ServicoGrupo_Dal
    {
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public tbWeb_ServicoGrupo_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve o texto do ficheiro como string
        /// </summary>
        /// <param name="ficheiro">endereço Path.Combine(HttpRuntime.AppDomainAppPath, "eCommerce", "Documento_Consultar_AutorizaParcial.sql");</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader readFile = new StreamReader(ficheiro);
            query.Append(readFile.ReadToEnd());
            readFile.Close();
            return query.ToString();
        }
        /// <summary>
        /// Devolve os detalhes da tbWeb_ServicoGrupo
        /// </summary>
        /// <param name="Id">Id servico</param>
        /// <param name="ficheiro">Nome do Ficheiro SQL que é o cerne da querry</param>
        /// <returns>Lista com os resultados</returns>
        public List<tbWeb_ServicoGrupo_Model> DevolveRegistos(int Id, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            StringBuilder query = new StringBuilder();

            #region Query

            query.Append(QueryPrincipal(ficheiro));

            //Id
            if (Id > 0)
            {
                // Every occurrence of "@Id" is replaced, including any longer token that starts
                // with it. The SQL file must use that text only as the filter placeholder.
                query.Replace("@Id", " AND tbWeb_ServicoGrupo.Id = @Id");
                listaParams.Add(new Connection.ParametrosSql("@Id", Id.ToString()));
            }
            else
            {
                // A zero or negative Id drops the filter, so all groups are returned.
                query.Replace("@Id", "");
            }
            

            #endregion

            // Only the first result set is mapped, one model per row.
            return coneccao.GetRegistos(query.ToString(), listaParams).Tables[0].AsEnumerable().
                Select(tabela => new tbWeb_ServicoGrupo_Model(tabela)).ToList();
        }
    }
}
