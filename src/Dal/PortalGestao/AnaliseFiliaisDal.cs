/*
 * Builds branch-level analysis reports from SQL text kept in external files. Each public method
 * reads the template through QueryPrincipal and writes yyyy-MM-dd text into the #DATADE#,
 * #DATAATE#, #MESDE#, #MESATE# and #MESFIM# markers. It then writes a quoted document-code list
 * into @documentos and runs the finished text through the Connection held since construction, with
 * an empty parameter list. The four methods differ only in the extra marker they fill: none,
 * #CLIENTE#, #VENDEDOR# or #OPERADOR#. Rows of the first result table become AnaliseFiliaisModel
 * objects in the order returned.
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

    public class AnaliseFiliaisDal
    {
        /// <summary>
        /// Built once from the bd value in the constructor and reused by every query this instance
        /// runs.
        /// </summary>
        private Connection coneccao;

        public AnaliseFiliaisDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the entire text of the file at the given path. A relative path resolves against
        /// the process's current directory, and a missing file makes the StreamReader constructor
        /// throw before any query runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sbQueryTransacao = new StringBuilder();
            StreamReader sqlReader = new StreamReader(ficheiro);
            sbQueryTransacao.Append(sqlReader.ReadToEnd());
            sqlReader.Close();

            return sbQueryTransacao.ToString();
        }

        /// <summary>
        /// Each date is formatted as yyyy-MM-dd, so its time of day is dropped and the template
        /// decides how those day strings bound the range. string.Replace swaps every occurrence of
        /// a marker and leaves the text unchanged when the marker is absent, so a template may use
        /// each marker any number of times or not at all.
        /// </summary>
        public List<AnaliseFiliaisModel> GetAnalisePorFilial(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe,DateTime dataPeriodoAte,DateTime dataPeriodoFim, List<string> documentos, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESDE#", dataPeriodoDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESATE#", dataPeriodoAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESFIM#", dataPeriodoFim.ToString("yyyy-MM-dd"));

            // Each code is wrapped in single quotes, with embedded quotes doubled and null taken
            // as empty, so ["FT", "N'C"] becomes 'FT','N''C'. An empty list would still join to
            // '', which is why the branch below substitutes nothing instead.
            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            if (documentos.Any())
            {
                consulta = consulta.Replace("@documentos", documentosSeparados);
            }
            else
            {
                consulta = consulta.Replace("@documentos", "");
            }

            
            // Only Tables[0] is read, so any further result sets the template produces are
            // ignored.
            var res = coneccao.GetRegistos(consulta, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable()
                            .Select(tabela => new AnaliseFiliaisModel(tabela)).ToList();
            return res;
        }

        /// <summary>
        /// Follows the same flow as GetAnalisePorFilial and also writes inCliente as plain digits
        /// into every #CLIENTE# marker. The value is inserted even when it is zero or negative.
        /// </summary>
        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyCliente(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> documentos, int inCliente, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESDE#", dataPeriodoDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESATE#", dataPeriodoAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESFIM#", dataPeriodoFim.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#CLIENTE#", inCliente.ToString());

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
                            .Select(tabela => new AnaliseFiliaisModel(tabela)).ToList();
            return res;
        }

        /// <summary>
        /// Follows the same flow as GetAnalisePorFilial and also writes byVendedor as digits into
        /// #VENDEDOR#. Unlike the branch checks in the other data classes, a zero value is still
        /// inserted.
        /// </summary>
        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyVendedor(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> documentos, int byVendedor, string ficheiro)
        {
            var consulta =QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESDE#", dataPeriodoDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESATE#", dataPeriodoAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESFIM#", dataPeriodoFim.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#VENDEDOR#", byVendedor.ToString());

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
                            .Select(tabela => new AnaliseFiliaisModel(tabela)).ToList();
            return res;
        }

        /// <summary>
        /// Follows the same flow as GetAnalisePorFilial and also writes byOperador as digits into
        /// #OPERADOR#, inserting it for any value, including zero.
        /// </summary>
        public List<AnaliseFiliaisModel> GetAnalisePorFilialbyOperador(DateTime dataDe, DateTime dataAte, DateTime dataPeriodoDe, DateTime dataPeriodoAte, DateTime dataPeriodoFim, List<string> documentos, int byOperador, string ficheiro)
        {
            var consulta = QueryPrincipal(ficheiro);

            consulta = consulta.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESDE#", dataPeriodoDe.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESATE#", dataPeriodoAte.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#MESFIM#", dataPeriodoFim.ToString("yyyy-MM-dd"));
            consulta = consulta.Replace("#OPERADOR#", byOperador.ToString());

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
                            .Select(tabela => new AnaliseFiliaisModel(tabela)).ToList();
            return res;
        }
    }
}
