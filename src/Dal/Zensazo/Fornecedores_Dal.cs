/*
 * Provides three supplier purchase rankings, each built from SQL text in a file whose path the
 * caller supplies. Each method reads the file, writes the requested count in place of the literal
 * @topFornecedores, runs the query through the shared Connection and turns each row into a model.
 * The flow is the same in all three; only the file and the target model class change.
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
    public class Fornecedores_Dal
    {
        private Connection coneccao;

        public Fornecedores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve Top de compra do Ano atual
        /// </summary>
        /// <returns>Retorna uma List de FornedoresTop10_Model com os dados do Top Compra</returns>
        public List<FornedoresTop10_Model> TopComprasAnoAtual(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            // The whole file is read again on every call.
            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            // The placeholder is replaced as plain text rather than bound as a parameter, so every
            // occurrence becomes the number itself. Zero or a negative count means 10; for
            // example, 0 gives 10 and 15 gives 15.
            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topFornecedores", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topFornecedores", "10");
            }

            // No parameter list is passed, so the file's SQL cannot rely on any bound value.
            return coneccao.GetRegistos(cmdSql.ToString()).Tables[0]
                .AsEnumerable()
                .Select(tabela => new FornedoresTop10_Model(tabela))
                .ToList();
        }

        /// <summary>
        /// Devolve Top de compra dos últimos 6 meses
        /// </summary>
        /// <returns>Retorna uma List de FornedoresTop10_Model com os dados do Top Compra</returns>
        public List<FornedoresTop10_Model> TopComprasUltimos6Meses(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            // Nothing is ever added to this list, so the query runs without bound values.
            List<ParametrosSql> parametros = new List<ParametrosSql>();

            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topFornecedores", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topFornecedores", "10");
            }

            return coneccao.GetRegistos(cmdSql.ToString(), parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new FornedoresTop10_Model(tabela))
                .ToList();
        }

        /// <summary>
        /// Devolve Top de compra dos últimos 6 meses, em comparativo
        /// </summary>
        /// <returns>Retorna uma List de FornedoresTop10Comparativo_Model com os dados do Top Compra</returns>
        public List<FornedoresTop10Comparativo_Model> TopComprasUltimos6MesesComparativo(string ficheiro, int numeroRegistos)
        {
            StringBuilder cmdSql = new StringBuilder();

            StreamReader objReader = new StreamReader(ficheiro);
            cmdSql.Append(objReader.ReadToEnd());
            objReader.Close();

            List<ParametrosSql> parametros = new List<ParametrosSql>();

            // A count that is not positive is replaced by the default of 10, as in the two methods
            // above.
            if (numeroRegistos > 0)
            {
                cmdSql.Replace("@topFornecedores", numeroRegistos.ToString());
            }
            else
            {
                cmdSql.Replace("@topFornecedores", "10");
            }

            // Rows become FornedoresTop10Comparativo_Model, so the file must return the columns
            // that model reads from a DataRow.
            return coneccao.GetRegistos(cmdSql.ToString(), parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new FornedoresTop10Comparativo_Model(tabela))
                .ToList();
        }
    }
}
