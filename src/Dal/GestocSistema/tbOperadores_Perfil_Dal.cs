/*
 * Loads operator profile records: the SQL text is read from a file, run through the Connection
 * built for the given database, and each row of the first result table becomes a
 * tbOperadores_Perfil_Model.
 */
using static Dal.Connection;
using Model.GestocSistema;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;

namespace Dal.GestocSistema
{
    public class tbOperadores_Perfil_Dal
    {
        private Connection coneccao;
        public tbOperadores_Perfil_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
       
        /// <summary>
        /// Returns the whole file content unchanged as the query text; a missing file makes
        /// StreamReader throw before any query runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder strNomeTabela = new StringBuilder();

            StreamReader Ficheiro = new StreamReader(ficheiro);
            strNomeTabela.Append(Ficheiro.ReadToEnd());
            Ficheiro.Close();

            return strNomeTabela.ToString();
        }

        #region METODOS PUBLICOS
        /// <summary>
        /// Devolve os registos da tabela com os campos preenchidos e que podem não pertencer a lá.
        /// </summary>
        /// <returns>Devolve uma colecção de tbOperadores_Perfil_Model</returns>
        public List<tbOperadores_Perfil_Model> DevolveRegistos(string ficheiro)
        {
            string strSqlPrincipal = QueryPrincipal(ficheiro);

            // Only Tables[0] is used; any further result tables are ignored, and a table with no
            // rows gives an empty list.
            var registos = coneccao.GetRegistos(strSqlPrincipal)
                .Tables[0].AsEnumerable().Select(tabela => new tbOperadores_Perfil_Model(tabela)).ToList();

            return registos;
        }
        #endregion
    }
}
