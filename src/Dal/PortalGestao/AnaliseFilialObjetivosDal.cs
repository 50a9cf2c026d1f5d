/*
 * Fetches branch objective figures from a SQL template file. It fills @documentos with a quoted
 * list of document codes, @byFilial with an optional condition on Cabecalhos.byFilial, and
 * @dataInicial/@dataFinal with a day range. The finished text runs through the Connection created
 * in the constructor, and each row of the first table becomes an AnaliseFilialObjetivoModel.
 */
namespace Dal.PortalGestao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Model.PortalGestao;
    public class AnaliseFilialObjetivosDal
    {
        private Connection coneccao;
        public AnaliseFilialObjetivosDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the whole text of the template file; a missing path throws before any
        /// substitution happens.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {

            StringBuilder sbQueryTransacao = new StringBuilder();
            StreamReader sqlReader = new StreamReader(ficheiro);
            sbQueryTransacao.Append(sqlReader.ReadToEnd());
            sqlReader.Close();

            return sbQueryTransacao.ToString();
        }
        public List<AnaliseFilialObjetivoModel> DevolveRegistos(int byFilial, DateTime dataDe, DateTime dataAte, List<string> documentos, string ficheiro)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string consulta = QueryPrincipal(ficheiro);
            string filtroFilial = "";
            // Codes are quoted with inner quotes doubled. An empty list clears the marker rather
            // than inserting ''.
            string documentosSeparados = "'" + string.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";
            if (documentos.Any())
            {
                consulta = consulta.Replace("@documentos", documentosSeparados);
            }
            else
            {
                consulta = consulta.Replace("@documentos", "");
            }
            // A zero or negative byFilial removes the marker, so the query is not filtered by
            // branch. A value of 4 gives "   AND Cabecalhos.byFilial=4 ".
            if (byFilial> 0)
            {
                 filtroFilial = "   AND Cabecalhos.byFilial=" + byFilial.ToString() + " ";
                consulta = consulta.Replace("@byFilial", filtroFilial);
            }
            else
            {
                consulta = consulta.Replace("@byFilial", "");
            }

            // Both dates must be set. If either is DateTime.MinValue, the current date fills both
            // bounds and the report covers only today. Dates are written month first (MM-dd-yyyy)
            // with fixed start-of-day and end-of-day times, so the whole final day is included.
            if (dataAte != DateTime.MinValue && dataDe != DateTime.MinValue)
            {
                consulta = consulta.Replace("@dataInicial", dataDe.ToString("MM-dd-yyyy 00:00:00"));
                consulta = consulta.Replace("@dataFinal", dataAte.ToString("MM-dd-yyyy 23:59:59"));
            }
            else
            {
                consulta = consulta.Replace("@dataInicial", DateTime.Now.ToString("MM-dd-yyyy 00:00:00"));
                consulta = consulta.Replace("@dataFinal", DateTime.Now.ToString("MM-dd-yyyy 23:59:59"));
            }

            var res = coneccao.GetRegistos(consulta, parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AnaliseFilialObjetivoModel(tabela)).ToList();

            return res;
        }


    }
}
