/*
 * Produces a financial analysis from a SQL template file. It fills #DATADE#/#DATAATE# with
 * yyyy-MM-dd dates, @byFilial with an optional company condition and @documentos with a quoted
 * code list. It then maps each row of the first result table to an AnaliseFinanceiraModel, using
 * the Connection made in the constructor.
 */
namespace Dal.PortalGestao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using Model.PortalGestao;
    using System.IO;

    public class AnaliseFinanceiraDal
    {
        private Connection coneccao;

        public AnaliseFinanceiraDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole template file into one string; a missing file throws before any
        /// substitution.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sbQueryTransacao = new StringBuilder();
            StreamReader sqlReader = new StreamReader(ficheiro);
            sbQueryTransacao.Append(sqlReader.ReadToEnd());
            sqlReader.Close();

            return sbQueryTransacao.ToString();
        }

        public List<AnaliseFinanceiraModel> GetAnalisePorFilial(DateTime dataDe, DateTime dataAte, List<string> documentos, int byFilial, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd"));
            // A positive byFilial filters on Empresas.byCodigo, so 7 gives "AND
            // Empresas.byCodigo=7". Zero or less clears the marker and all companies are included.
            if (byFilial > 0)
            {
                consulta = consulta.Replace("@byFilial", "AND Empresas.byCodigo=" + byFilial.ToString());
            }
            else
            {
                consulta = consulta.Replace("@byFilial", "");
            }
            

            // Codes are quoted with inner quotes doubled, and an empty list clears the marker
            // instead of inserting ''.
            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            if (documentos.Any())
            {
                consulta = consulta.Replace("@documentos", documentosSeparados);
            }
            else
            {
                consulta = consulta.Replace("@documentos", "");
            }

            
            var res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseFinanceiraModel(tabela)).ToList();
            return res;
        }
    }
}
