/*
 * Loads the whole text of a SQL script file and runs it unchanged through the Connection built
 * from the bd argument, turning each row of the first result table into a tbOperadores_Model.
 */
using Model.AnaliseGrafica;
using Model.GestocSistema;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Agenda
{
    public class AgendaOperadores_Dal
    {
        private Connection coneccao;

        public AgendaOperadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<tbOperadores_Model> DevolveOperadores(string ficheiro)
        {

            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            // Only Tables[0] is read, so any further result sets the script returns are dropped.
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new tbOperadores_Model(tabela)).ToList();

        }
    }
}
