#region USING
using Model.Gestoc;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
#endregion

namespace Dal.Zensazo
{
    public class tbCentros_Custo_Dal
    {
        private Connection coneccao;
        #region CONSTRUTOR
        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="bd">base de dados</param>
        public tbCentros_Custo_Dal(string bd)
        { coneccao = new Connection(bd); }
        #endregion

        #region FUNÇÕES
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sSql = new StringBuilder();
            StreamReader navSql = new StreamReader(ficheiro);
            //Inicializa o StringBuilder com o codigo Sql do ficheiro passado como parametro
            sSql.Append(navSql.ReadToEnd());
            //Fecha ficheiro
            navSql.Close();
            return sSql.ToString();
        }
        #endregion

        public List<tbCentros_Custo_Model> DevolveRegistos(string ficheiro)
        {
            //Inicializa variavel com o codigo SQL
            string varFinal = QueryPrincipal(ficheiro);

            varFinal += " ORDER BY inCodigo ";

            return coneccao.GetRegistos(varFinal).Tables[0].AsEnumerable()
               .Select(
                   tabela => new tbCentros_Custo_Model(tabela)
            ).ToList();
        }
    }
}
