/*
 * Builds and runs SQL queries for agenda sales documents and vehicles. Most methods read a SQL
 * template from the file path passed as ficheiro. They then replace named placeholder tokens in
 * that text with optional filter fragments, or with empty strings, and collect ParametrosSql
 * values for any parameters those fragments use. The Connection built from the database name in
 * the constructor runs the finished text, and each row of the first result table becomes one
 * model. DevolveDocumentos also builds its own COUNT query alongside the template, with the same
 * filters, to work out paging totals.
 */
using static Dal.Connection;
using Model.Agenda;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Agenda
{
    public class AgendaDocumentos_Dal
    {
        /// <summary>
        /// Created once from the bd string and used by every query method of the instance.
        /// </summary>
        private Connection coneccao;

        public AgendaDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at ficheiro. Callers treat this text as a template
        /// whose placeholder tokens they replace before running it. A path that cannot be opened
        /// makes the StreamReader constructor throw.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            stringBuilder.Append(streamReader.ReadToEnd());
            streamReader.Close();

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns one page of documents. Each filter applies only when its argument is non-empty
        /// or positive; otherwise its placeholder is blanked. The totals are computed only when
        /// both pagina and registosPPagina are positive; in every other case totalRegistos stays 0
        /// and totalPaginas is 1.
        /// </summary>
        public List<AgendaDocumento_Model> DevolveDocumentos(List<int> estados, bool excluiFechados, List<string> documentos, DateTime dataInicio, 
            DateTime dataFim, int docNum, string matricula, int pagina, int registosPPagina, int filial, out int totalPaginas, out int totalRegistos, string ficheiro)
        {
            string query = "";
            totalRegistos = 0;

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);           
            // Count query kept in step with the page query: every active filter fragment is also
            // appended here. The fragments use the Cab alias, so this FROM clause must keep that
            // alias for the count to match the rows returned.
            string queryPrincipalTotal = "SELECT COUNT(*) FROM tbVendas_Cabecalhos Cab LEFT JOIN tbViaturas ON teProcesso = tbViaturas.teMatricula WHERE inDocumento_Numero > 0 ";

            if (documentos.Any())
            {
                // Each document type gets its own numbered parameter. For example, ["A","B"] gives
                // " AND Cab.teDocumento_Tipo IN (@documentoTipo0,@documentoTipo1) ".
                query = " AND Cab.teDocumento_Tipo IN (";
                int indice = 0;
                foreach(string doc in documentos)
                {
                    string nomeParametro = "@documentoTipo" + indice++;
                    query += nomeParametro + ",";
                    parametros.Add(new ParametrosSql(nomeParametro, doc));
                }
                // Cuts the trailing comma before closing the list.
                query = query.Substring(0, query.Length - 1) + ") ";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@teDocumentoTipo", query);
            } 
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDocumentoTipo", "");              
            }

            if (estados.Any())
            {
                // States listed here are excluded, not included, and are written as integer
                // literals rather than parameters. For example, [1,3] gives " AND Cab.inEstado NOT
                // IN (1,3) ".
                query = " AND Cab.inEstado NOT IN (";
                foreach (int estado in estados)
                {
                    query += $"{estado},";
                }
                query = query.Substring(0, query.Length - 1) + ") ";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@teEstados", query);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teEstados", "");
            }

            // The date filter applies only when both ends are set. A document is kept if it lies
            // wholly inside the range, or if its start and end overlap the range.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                query = " AND ( (Cab.dhData_Inicio >= @dataInicio AND Cab.dhData_Fim <= @dataFim) OR "+
                       "        (Cab.dhData_Fim >= @dataInicio AND Cab.dhData_Inicio <= @dataFim) )";

                // The template's date tokens are blanked in both branches. The date fragment is
                // appended to the end of the template text instead of being substituted, so it
                // follows whatever the template text ends with.
                queryPrincipal = queryPrincipal.Replace("@dataInicio", string.Empty);
                queryPrincipal = queryPrincipal.Replace("@dataFim", string.Empty);

                queryPrincipalTotal += query;
                queryPrincipal += query;

                parametros.Add(new ParametrosSql("@dataInicio", dataInicio));
                parametros.Add(new ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@dataInicio", string.Empty);
                queryPrincipal = queryPrincipal.Replace("@dataFim", string.Empty);
            }

            if (docNum > 0)
            {
                query = " AND Cab.inDocumento_Numero = @inDocumento_Numero";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", query);
                // The document number is sent as a string value.
                parametros.Add(new ParametrosSql("@inDocumento_Numero", docNum.ToString()));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inDocumento_Numero", "");
            }

            if (!String.IsNullOrEmpty(matricula))
            {
                // Substring match on teProcesso. The wildcards are concatenated in SQL, so the
                // user text stays a parameter.
                query = " AND Cab.teProcesso LIKE  '%' + @teProcesso + '%'";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@teProcesso", query);
                parametros.Add(new ParametrosSql("@teProcesso", matricula));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teProcesso", "");
            }

            if (excluiFechados)
            {
                // A document counts as closed when teFecho_Tipo is non-empty or inEstado is 2;
                // both kinds are left out.
                query = " AND Cab.teFecho_Tipo = '' AND Cab.inEstado != 2 ";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@teFechoTipo", query);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teFechoTipo", "");
            }

            if (filial > 0)
            {
                query = " AND Cab.byFilial = @byFilial";

                queryPrincipalTotal += query;
                queryPrincipal = queryPrincipal.Replace("@byFilial", query);
                parametros.Add(new ParametrosSql("@byFilial", filial));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@byFilial", "");
            }

            // OFFSET/FETCH in SQL Server requires an ORDER BY, so the ordering must be appended
            // before the paging clause.
            queryPrincipal += " ORDER BY Cab.dhData_Inicio DESC ";
            if (pagina > 0 && registosPPagina > 0)
            {
                // Callers pass a 1-based page number, and the OFFSET uses it 0-based. For example,
                // page 3 with 20 per page skips 40 rows.
                pagina--;
                queryPrincipal += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                parametros.Add(new ParametrosSql("@pagina", pagina));
                parametros.Add(new ParametrosSql("@numeroRegistos", registosPPagina));

                // The count runs with the full parameter list, including @pagina and
                // @numeroRegistos, even though it does not reference them. Decimal division keeps
                // the fraction: 45 records at 20 per page gives Ceiling(2.25) = 3 pages.
                totalRegistos = int.Parse(coneccao.GetValor(queryPrincipalTotal, parametros));
                totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)registosPPagina);
            }
            else
                totalPaginas = 1;

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AgendaDocumento_Model(tabela)).ToList();
        }

        /// <summary>
        /// Runs the template file unchanged, with only the two date parameters. The dates are sent
        /// as text in MM/dd/yyyy HH:mm:ss form, so the database side converts that text.
        /// </summary>
        public List<AgendaDocumento_Model> DevolveTodosOsDocumentosEmAbertoPorDatas(string ficheiro,DateTime dataInicio, DateTime dataFim)
        {
            StringBuilder queryPrincipal = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            queryPrincipal.Append(streamReader.ReadToEnd());
            streamReader.Close();

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@DataInicio",dataInicio.ToString("MM/dd/yyyy HH:mm:ss")));
            parametros.Add(new ParametrosSql("@DataFim",dataFim.ToString("MM/dd/yyyy HH:mm:ss")));

            return coneccao.GetRegistos(queryPrincipal.ToString(), parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AgendaDocumento_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the designations of the given state codes. An empty list returns an empty result
        /// without running a query, which also avoids writing an empty IN ().
        /// </summary>
        public List<string> DevolveEstadosDocumentos(List<int> estados)
        {
            if (!estados.Any())
                return new List<string>();

            string query = "SELECT teDesignacao FROM tbViaturas_Estados WHERE inCodigo in (";
            foreach (int estado in estados)
            {
                // Codes are written as literals with a leading space. For example, [2,5] ends the
                // query with "IN ( 2, 5) ".
                query += $" {estado},";
            }
            query = query.Substring(0, query.Length - 1) + ") ";

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela => tabela[0].ToString()).ToList();
        }

        /// <summary>
        /// The plate comparison ignores hyphens on both sides: SQL strips them from the column and
        /// C# strips them from the argument, so "12-AB-34" matches "12AB34". An empty plate removes
        /// the filter.
        /// </summary>
        public List<AgendaViatura_Model> DevolveViaturas(string matricula, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            if (!String.IsNullOrEmpty(matricula))
            {
                queryPrincipal = queryPrincipal.Replace("@matricula", " AND Replace(tbViaturas.teMatricula, '-', '') = @matricula");
                parametros.Add(new ParametrosSql("@matricula", matricula.Replace("-","")));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@matricula", "");
            }

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable()
                .Select(tabela => new AgendaViatura_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns true when SetExecuta completes without throwing. Any exception it raises is
        /// caught and turned into false, so the caller never sees the error details.
        /// </summary>
        public bool Viatura_AutorizaTransmissaoDados(bool autoriza, string matricula)
        {
            string queryPrincipal = "UPDATE tbViaturas SET loAutorizo_Transmissao_Dados = @loAutorizo_Transmissao_Dados WHERE teMatricula = @teMatricula";
            List<ParametrosSql> parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@loAutorizo_Transmissao_Dados", autoriza),
                new ParametrosSql("@teMatricula", matricula)
            };

            try
            {
                 coneccao.SetExecuta(queryPrincipal, parametros);
                return true;
            }
            catch (Exception)
            {                
                return false;
            }
        }

        public void Teste()
        {
            byte valor = 0x01;
            ParametrosSql par = new ParametrosSql("a",valor);
        }

    }
}
