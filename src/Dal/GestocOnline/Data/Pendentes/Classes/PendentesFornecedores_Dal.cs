using Dal.GestocOnline.Data.Pendentes.Interfaces;
using Dal.GestocOnline.Model.Pendentes;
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

    public class PendentesFornecedores_Dal : IPendentesFornecedores_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        Connection coneccao;

        public PendentesFornecedores_Dal(string bd)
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
        /// Devolve todos os registos dos Fornecedores Pendentes
        /// </summary>
        public List<PendentesFornecedores_Model> DevolveRegistos(string ficheiro)
        {
            // The file text runs unchanged: no token is replaced and no parameter is bound, so the
            // SQL file must be complete on its own.
            string query = QueryPrincipal(ficheiro);


            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela =>
             {
                 // One model per row of the first result set. An empty result gives an empty list.
                 return new PendentesFornecedores_Model(tabela);
             }).ToList();
        }
    }
}
