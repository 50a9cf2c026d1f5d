using static Dal.Connection;
using Model.Gestoc;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Read-only access to routes. The only query offered returns every row the file's query
    /// selects.
    /// </summary>
    public class tbRotas_Dal
    {
        #region Variaveis

        Connection coneccao;

        #endregion

        #region Construtores


        /// <summary>
        /// Inicialização de componentes
        /// </summary>
        public tbRotas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Método que vai buscar o ficheiro SQL com a query para ser alterado conforme o método
        /// </summary>
        /// <param name="ficheiro">Caminho do ficheiro</param>
        /// <returns>Devolve uma string com a Query</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryString = new StringBuilder();
            StreamReader querySql = new StreamReader(ficheiro);
            queryString.Append(querySql.ReadToEnd());
            querySql.Close();
            return queryString.ToString();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Método que vai buscar as Rotas
        /// </summary>
        /// <param name="ficheiro">Ficheiro com a Query SQL</param>
        /// <returns>Retornar uma lista com e Rotas existentes</returns>
        public List<tbRotas_Model> DevolveRegistos(string ficheiro)
        {
            List<ParametrosSql> list = new List<ParametrosSql>();
            string sb;
            sb = QueryPrincipal(ficheiro);

            // The file's query runs as it is, with no markers replaced and no parameters. One
            // model is built per row of the first result table.
            return coneccao.GetRegistos(sb, list).Tables[0].AsEnumerable().Select(tabela => new tbRotas_Model(tabela)).ToList();

        }

        #endregion
    }
}
