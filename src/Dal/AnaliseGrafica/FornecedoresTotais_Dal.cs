/*
 * Reads a SQL script file in full, runs it through the Connection built from the bd argument
 * without any substitution, and maps each row of the first result table to a
 * FornecedoresTotais_Model.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using Model.Vendas;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.AnaliseGrafica
{
    public class FornecedoresTotais_Dal
    {
        private Connection coneccao;

        public FornecedoresTotais_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<FornecedoresTotais_Model> DevolveTotaisCompras(string ficheiro)
        {

            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            // Only Tables[0] of the returned DataSet is read.
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new FornecedoresTotais_Model(tabela)).ToList();

        }
    }
}
