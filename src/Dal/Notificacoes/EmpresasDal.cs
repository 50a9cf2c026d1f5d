/*
 * Reads every company code from the companies table and returns them as integers. It uses a
 * Connection that the constructor builds from the database name.
 */
using Model.PortalGestao;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Notificacoes
{
    public class EmpresasDal
    {
        //FAZER A LIGAÇÃO A BASE DE DADOS
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public EmpresasDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        


        public List<int> DevolveEmpresas()
        {
            string SQLQuery = "";

          
                SQLQuery = "select tbEmpresas.byCodigo " +
              "  from tbEmpresas ";

           

            

            // Takes the first column of each row as text and passes it to int.Parse. The query has
            // no ORDER BY, so the codes come back in whatever order the server returns them.
            List<int> returnData = coneccao.GetRegistos(SQLQuery, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable().Select(tabela => tabela.ItemArray[0].ToString()).Select(x=>int.Parse(x)).ToList();

            return returnData;
        }
    }
}
