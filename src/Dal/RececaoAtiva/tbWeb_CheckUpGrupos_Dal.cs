using static Dal.Connection;
using Model.RececaoAtiva;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.RececaoAtiva
{
    /// <summary>
    /// Data Access Layer
    /// </summary>
    public class tbWeb_CheckUpGrupos_Dal
    {
        /// <summary>
        /// Ligação á base de dados
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="bd">Ligação a Base de dados</param>
        public tbWeb_CheckUpGrupos_Dal(string bd)
        {
            ///Criar ligação á base de dados
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Funcão que faz a query genérica para esta tabela
        /// </summary>
        /// <param name="ficheiro">Ficharo com a query</param>
        /// <returns>Retorna o conteúdo do ficheiro com a query.</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            ///Criar stringbuilder
            var querystring = new StringBuilder();
            ///Criar ler ficheiro com a query
            var sr = new System.IO.StreamReader(ficheiro);
            ///Ler ficheiro
            querystring.Append(sr.ReadToEnd());
            ///Fechar ficheiro
            sr.Close();
            ///Retornar query
            return querystring.ToString();
        }

        /// <summary>
        /// Devolve os registos da tabela currente
        /// </summary>
        /// <param name="Id">ID do registo. Se preenchido retorna um registo, caso contrário pode retornar vários</param>
        /// <param name="ficheiro">Ficheiro com a query</param>
        /// <returns>Devolve os registos da tabela currente</returns>
        public List<tbWeb_CheckUpGrupos_Model> DevolveRegistos(int Id, string ficheiro)
        {
            //Retirar a query
            var sb = new StringBuilder();

            //Criar parametros
            var parametros = new List<ParametrosSql>();

            //Ler ficheiro com a query principal para esta tabela
            sb.Append(QueryPrincipal(ficheiro));

            //Verificar se o ID é maior que 0
            if (Id > 0)
            {
                //Adicionar filtro pelo Id
                sb.Replace("@Id", " AND tbWeb_CheckUpGrupos.Id = @Id");
                //Adicionar paremetro na cláusula WHERE
                parametros.Add(new ParametrosSql("@Id", Id.ToString()));
            }
            else
            {
                // When Id is 0 or negative the placeholder is removed and every row is returned.
                // The query file must hold "@Id" where an extra AND condition can follow a WHERE.
                // Replace also hits any token that begins with "@Id". The inserted text in the
                // branch above holds "@Id" again, but Replace does not rescan what it inserts, so
                // that token survives as the parameter.
                sb.Replace("@Id", "");
            }

            //Obter os registos
            return coneccao.GetRegistos(sb.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new tbWeb_CheckUpGrupos_Model(tabela)).ToList();
        }
    }
}
