/*
 * Provides three client sales rankings, each built from SQL text kept in a file whose path the
 * caller passes. Each method reads the whole file, replaces the literal text @topClientes with the
 * number of clients wanted, and runs the query through the shared Connection. The methods differ
 * only in the file they are given and in which model class receives the rows.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Dal.Zensazo
{
    public class Clientes_Dal
    {
        private Connection coneccao;

        public Clientes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve Top de vendas do Ano atual
        /// </summary>
        /// <returns>Retorna uma List de ClientesTop10_Model com os dados do Top Vendas</returns>
        public List<ClientesTop10_Model> TopVendasAnoAtual(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            // The file is read in full on every call, and nothing is cached between calls.
            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            // @topClientes is substituted as text, not bound as a SQL parameter, so every
            // occurrence in the file becomes the number itself. A count of 0 or less falls back to
            // 10: numeroRegistos -5 gives 10, while 25 gives 25.
            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topClientes", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topClientes", "10");
            }

            // This call passes no parameter list, so the file's SQL must not depend on any bound
            // value.
            return coneccao.GetRegistos(cmdSql.ToString()).Tables[0]
                .AsEnumerable()
                .Select(tabela => new ClientesTop10_Model(tabela))
                .ToList();
        }

        /// <summary>
        /// Devolve Top de vendas dos últimos 6 meses
        /// </summary>
        /// <returns>Retorna uma List de ClientesTop10_Model com os dados do Top Vendas</returns>
        public List<ClientesTop10_Model> TopVendasUltimos6Meses(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            // The list stays empty, so this query also runs with no bound values, as
            // TopVendasAnoAtual does.
            List<ParametrosSql> parametros = new List<ParametrosSql>();

            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topClientes", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topClientes", "10");
            }

            return coneccao.GetRegistos(cmdSql.ToString(), parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new ClientesTop10_Model(tabela))
                .ToList();
        }

        /// <summary>
        /// Devolve Top de vendas dos últimos 6 meses, em comparativo
        /// </summary>
        /// <returns>Retorna uma List de ClientesTop10Comparativo_Model com os dados do Top Vendas</returns>
        public List<ClientesTop10Comparativo_Model> TopVendasUltimos6MesesComparativo(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            List<ParametrosSql> parametros = new List<ParametrosSql>();

            // Same substitution rule as the other two methods: a count of 0 or less becomes 10.
            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topClientes", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topClientes", "10");
            }

            // Rows are mapped to ClientesTop10Comparativo_Model, so the file's columns must match
            // what that model reads from a DataRow.
            return coneccao.GetRegistos(cmdSql.ToString(), parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new ClientesTop10Comparativo_Model(tabela))
                .ToList();
        }
    }
}
