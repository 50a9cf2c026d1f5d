/*
 * Runs top-brand queries from SQL template files, each method filtering by a different sales-line
 * column. Every method reads its template whole, replaces one placeholder with either an AND
 * condition or a single space, and maps the first result table to MarcasTop10_Model objects. The
 * three methods differ only in the placeholder name and the tbVendas_Linhas column they filter on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    public class Marcas_Dal
    {
        private Connection coneccao;

        public Marcas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        public List<MarcasTop10_Model> TopMarcas(int inEntidade, string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            string filtroCliente = "";

            // A positive id is formatted straight into the SQL, e.g. 7 gives " AND
            // tbVendas_Linhas.inEntidade = 7 "; zero or negative puts a single space in place of
            // @inEntidade, adding no condition.
            if (inEntidade > 0)
            {
                filtroCliente = string.Format(" AND tbVendas_Linhas.inEntidade = {0} ", inEntidade);
                query.Replace("@inEntidade", filtroCliente.ToString());
            }
            else
            {
                query.Replace("@inEntidade", " ");
            }
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new MarcasTop10_Model(tabela)).ToList();
        }

        public List<MarcasTop10_Model> Vendedor_TopMarcas(int byVendedor,string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            string filtroCliente = "";

            if (byVendedor > 0)
            {
                filtroCliente = string.Format(" AND tbVendas_Linhas.byVendedor = {0} ", byVendedor);
                query.Replace("@byVendedor", filtroCliente.ToString());
            }
            else
            {
                query.Replace("@byVendedor", " ");
            }
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new MarcasTop10_Model(tabela)).ToList();
        }

        public List<MarcasTop10_Model> Operador_TopMarcas(int byOperador,string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();

            string filtroCliente = "";

            if (byOperador > 0)
            {
                filtroCliente = string.Format(" AND tbVendas_Linhas.byOperador = {0} ", byOperador);
                query.Replace("@byOperador", filtroCliente.ToString());
            }
            else
            {
                query.Replace("@byOperador", " ");
            }
            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new MarcasTop10_Model(tabela)).ToList();
        }
    }
}
