/*
 * Reads and writes purchase-document headers in tbCompras_Cabecalhos through one Connection
 * object. The list and single-record reads load a SQL template file and swap each placeholder
 * token for a filter clause or an empty string. DevolveRegistos also builds a matching COUNT query
 * for paging. Other reads join headers to tbCompras_Linhas, tbCompras_Guias_Linhas and
 * tbCompras_Encomendas_Linhas, and map each row of the first result table into a model through its
 * DataRow constructor. Writes build parameterised INSERT, UPDATE or DELETE text and report the
 * result as a bool plus an out message, turning exceptions from execution into false.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Dal.Zensazo
{
   /// <summary>
   /// Each method builds its SQL text and a list of Connection.ParametrosSql and hands both to the
   /// shared coneccao. Apart from that field, nothing is kept between calls.
   /// </summary>
   public class tbCompras_Cabecalhos_Dal
   {
      /// <summary>
      /// Set once in the constructor and used by every query and command in the class; it is the
      /// only field.
      /// </summary>
      private Connection coneccao;

      /// <summary>
      /// bd is passed straight to the Connection constructor; its meaning is decided there.
      /// </summary>
      public tbCompras_Cabecalhos_Dal(string bd)
      {
         coneccao = new Connection(bd);
      }

      #region Querys

      internal string QueryPrincipal(string ficheiro)
      {
         StringBuilder stringSql = new StringBuilder();
         StreamReader sqlFile = new StreamReader(ficheiro);

         stringSql.Append(sqlFile.ReadToEnd());
         sqlFile.Close();

         return stringSql.ToString();
      }

      #endregion

      #region public List<tbCompras_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, ...

      /// <summary>
      /// Builds the filtered, sorted and optionally paged list of headers. Two SQL texts grow side
      /// by side. sqlQuery comes from the template and receives each clause by replacing its
      /// placeholder. sqlContaRegistos is a fixed COUNT over tbCompras_Cabecalhos and receives the
      /// same clause appended, so both apply the same filters. Price bounds and ORDER BY are
      /// appended to the end of sqlQuery instead, so the template must end where " AND ..." is
      /// still valid inside its WHERE part.
      /// </summary>
      public List<tbCompras_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio,
                                                              DateTime dataExecucaoFim, DateTime dataAlteracao, int inDocumento_Numero, string matricula, string ficheiro,
                                                              int pagina, int registosPPagina, out int totalPaginas, string nif, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, int? byOperador,
                                                              string teCodigo_Postal, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
      {
         // Scratch holder reused for every clause in turn, not only document types; each block
         // overwrites it before use.
         var criteriosTeDocumentoTipo = "";
         var dataAlteracaoZensazo = "";
         // Collects the named values for every clause. The same list is passed to both the count
         // query and the main query, so each parameter name is added once and serves both texts.
         var parametrosSql = new List<Connection.ParametrosSql>();

         // The template is read from disk on every call. Every placeholder it may hold is replaced
         // below, either with a clause or with an empty string.
         var sqlQuery = QueryPrincipal(ficheiro);

         // Each filter below appends to this string only when active. With no filters it counts
         // every header with a positive document number.
         var sqlContaRegistos = "SELECT COUNT(*) FROM tbCompras_Cabecalhos WHERE inDocumento_Numero > 0 ";
         // TE_DOCUMENTO_TIPO
         if (documentos.Any())
         {
            // Each document type becomes its own numbered parameter rather than literal text.
            // Example: documentos [A, B] gives " AND teDocumento_Tipo IN
            // (@listaDocumento0,@listaDocumento1) " with two matching parameters.
            criteriosTeDocumentoTipo = " AND teDocumento_Tipo IN (";

            var indiceDocumento = 0;
            foreach (string doc in documentos)
            {
               criteriosTeDocumentoTipo += $"@listaDocumento{indiceDocumento},";
               parametrosSql.Add(new Connection.ParametrosSql($"@listaDocumento{indiceDocumento}", doc));
               indiceDocumento++;
            }

            // Drops the trailing comma left by the loop before closing the list. This only runs
            // for a non-empty list, so there is always a comma to remove.
            criteriosTeDocumentoTipo = criteriosTeDocumentoTipo.Substring(0, criteriosTeDocumentoTipo.Length - 1) + ") ";

            sqlContaRegistos += criteriosTeDocumentoTipo;
            // String.Replace swaps every occurrence of the token, so a token written twice in the
            // template receives the clause twice.
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", criteriosTeDocumentoTipo);
         }
         else
         {
            // An empty list means no type filter. The placeholder is still replaced so the token
            // does not stay in the SQL text with no value bound to it.
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", "");
         }

         // TE_ESTADOS
         if (estados.Any())
         {
            // incluiEstados picks IN or NOT IN. The ids are ints written straight into the text,
            // with no parameters. Example: estados [1, 3] with incluiEstados false yields " AND
            // tbCompras_Cabecalhos.inEstado NOT IN (1,3) ".
            criteriosTeDocumentoTipo = incluiEstados ? " AND tbCompras_Cabecalhos.inEstado IN (" : " AND tbCompras_Cabecalhos.inEstado NOT IN (";

            foreach (int id in estados)
            {
               criteriosTeDocumentoTipo += $"{id},";
            }

            // Same trailing-comma trim as for document types; the enclosing check guarantees the
            // list is not empty.
            criteriosTeDocumentoTipo = criteriosTeDocumentoTipo.Substring(0, criteriosTeDocumentoTipo.Length - 1) + ") ";

            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teEstados", criteriosTeDocumentoTipo);
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teEstados", "");
         }

         // DATAEXECUCAO 
         if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue && dataAlteracao > DateTime.MinValue)
         {
            // The stamp is six characters in ddMMyy form: two-digit day, two-digit month, then the
            // last two digits of the year. AlteraRegisto writes the first six characters of
            // teAlteracoes in the same layout, so the two must stay in step.
            var day = dataAlteracao.Day.ToString("00");
            var month = dataAlteracao.Month.ToString("00");
            var year = dataAlteracao.Year.ToString().Substring(2, 2);
            dataAlteracaoZensazo = day + month + year;

            // In SQL Server, SUBSTRING(teAlteracoes, 0, 7) yields the first six characters,
            // because a start of 0 counts one position before the first character. The bound stamp
            // has no wildcards, so LIKE acts here as an equality test.
            criteriosTeDocumentoTipo = "   AND ( substring(teAlteracoes, 0, 7) like @dataAlteracao ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataAlteracao", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataAlteracao", dataAlteracaoZensazo));

            // A parenthesis opens here and the group closes in the next fragment. The three
            // placeholders must therefore appear in the template in the order @dataAlteracao,
            // @dataExecucaoInicio, @dataExecucaoFim, with nothing between them that breaks the
            // expression. The count query receives the three pieces in that same order.
            criteriosTeDocumentoTipo = "   OR ( tbCompras_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", criteriosTeDocumentoTipo);
            // In this branch the bounds are sent as text in yyyy-MM-dd HH:mm:ss, keeping their
            // time of day.
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio.ToString("yyyy-MM-dd HH:mm:ss")));

            // The two closing parentheses end the OR group and the whole date expression opened by
            // the dataAlteracao fragment.
            criteriosTeDocumentoTipo = "   AND tbCompras_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim )) ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoFim", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim.ToString("yyyy-MM-dd HH:mm:ss")));
         }
         else if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue)
         {
            // With only the two execution dates set, the range is a plain AND filter, and the
            // DateTime values are bound as they are rather than formatted as text.
            criteriosTeDocumentoTipo = "   AND  tbCompras_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio));

            criteriosTeDocumentoTipo = "   AND tbCompras_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim  ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoFim", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim));

            // Blanked because this branch uses only the execution range.
            sqlQuery = sqlQuery.Replace("@dataAlteracao", "");
         }
         else
         {
            // No usable date filter, so all three date placeholders are cleared. Setting only one
            // of the two execution dates also lands here, so a half-open range is not applied.
            sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", "");
            sqlQuery = sqlQuery.Replace("@dataExecucaoFim", "");
            sqlQuery = sqlQuery.Replace("@dataAlteracao", "");
         }
         
         // DOCUMENTO
         if (inDocumento_Numero > 0)
         {
            // Zero or a negative number means no document-number filter. The number is bound in
            // its string form.
            criteriosTeDocumentoTipo = " AND inDocumento_Numero = @inDocumento_Numero";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@inDocumento_Numero", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@inDocumento_Numero", "");
         }

         // nif filters on exact equality with teContribuinte; a null or empty value skips the
         // filter.
         if (!String.IsNullOrEmpty(nif))
         {
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.teContribuinte = @teContribuinte";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teContribuinte", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teContribuinte", nif));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teContribuinte", "");
         }

         // documentoFaturado has three states. null means no filter, true keeps headers whose
         // teFecho_Tipo is not empty, and false keeps those where it is empty.
         // AlteraCampoFechoTipo writes that column. The test uses a literal empty string, so no
         // parameter is added.
         if (documentoFaturado != null)
         {
            if (documentoFaturado.Value)
            {
               // A header whose teFecho_Tipo is NULL matches neither this test nor the one below,
               // because comparisons with NULL are not true in SQL.
               criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.teFecho_Tipo != ''";
               sqlContaRegistos += criteriosTeDocumentoTipo;
            }
            else
            {
               criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.teFecho_Tipo = ''";
               sqlContaRegistos += criteriosTeDocumentoTipo;
            }

            // The replacement happens once, after either branch has set the clause.
            sqlQuery = sqlQuery.Replace("@teFechoTipo", criteriosTeDocumentoTipo);
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teFechoTipo", "");
         }

         // Only a positive branch number filters; null, zero or below clears the placeholder.
         if (byFilial != null && byFilial > 0)
         {
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.byFilial = @byFilial";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@byFilial", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@byFilial", "");
         }

         // With byOperador null, the lifted comparison null > 0 is false, so a null operator skips
         // the filter just as zero does.
         if (byOperador > 0)
         {
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.byOperador = @byOperador";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@byOperador", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@byOperador", byOperador));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@byOperador", "");
         }

         if (!String.IsNullOrEmpty(teCodigo_Postal))
         {
            // Matches postal codes that contain the given text anywhere. The value is bound as a
            // parameter and the % wildcards are joined to it in SQL. Example: "1000" matches both
            // "1000-001" and "21000".
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.teCodigo_Postal LIKE '%'+@teCodigo_Postal+'%'";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teCodigo_Postal", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teCodigo_Postal", teCodigo_Postal));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teCodigo_Postal", "");
         }

         // Price bounds have no placeholder; they are appended after the template text. A null
         // bound compares false and is skipped, while 0 counts as a real bound. The int values are
         // written into the text of both queries.
         if (precoMin >= 0)
         {
            // Both bounds are inclusive. Example: precoMin 10 and precoMax 50 keep totals from 10
            // through 50.
            sqlQuery += $" AND tbCompras_Cabecalhos.moTotal_Liquido >={precoMin} ";
            sqlContaRegistos += $" AND tbCompras_Cabecalhos.moTotal_Liquido >={precoMin}  ";
         }
         if (precoMax >= 0)
         {
            sqlQuery += $" AND tbCompras_Cabecalhos.moTotal_Liquido <={precoMax} ";
            sqlContaRegistos += $" AND tbCompras_Cabecalhos.moTotal_Liquido <={precoMax}  ";
         }

         // Ordering is chosen by priority. If ordemAscendente is true, the list sorts by emission
         // date ascending. Otherwise the caller's column and direction are used, but only if the
         // column holds nothing but letters, digits and underscores and the direction, trimmed and
         // upper-cased, is ASC or DESC. Failing both, the list sorts by emission date descending.
         // Example: campoOrdenacao "teNome" with ordenacao " desc" passes, and the direction is
         // appended as given.
         if (ordemAscendente != null && ordemAscendente == true)
         {
            sqlQuery += " ORDER BY tbCompras_Cabecalhos.dhData_Emissao ASC";
         }
         else if (!string.IsNullOrEmpty(campoOrdenacao) && !string.IsNullOrEmpty(ordenacao)
                  && campoOrdenacao.All(c => char.IsLetterOrDigit(c) || c == '_')
                  && (ordenacao.Trim().ToUpper() == "ASC" || ordenacao.Trim().ToUpper() == "DESC"))
         {
            // The column is prefixed with the table name, so it must exist in
            // tbCompras_Cabecalhos. The check above limits its characters, not whether the column
            // exists.
            sqlQuery += " ORDER BY tbCompras_Cabecalhos." + campoOrdenacao + " " + ordenacao + " ";
         }
         else
         {
            // Default sort, also used when the caller's column or direction fails the check above.
            sqlQuery += " ORDER BY tbCompras_Cabecalhos.dhData_Emissao DESC ";
         }

         // An ORDER BY is always appended above, and SQL Server requires one for OFFSET ... FETCH,
         // so paging must stay after the sort step. Paging needs both pagina and registosPPagina
         // above zero.
         if (pagina > 0 && registosPPagina > 0)
         {
            // pagina is 1-based for callers and becomes 0-based for the offset. Example: pagina 3
            // with registosPPagina 20 skips 2 × 20 = 40 rows and fetches the next 20.
            pagina--;
            sqlQuery += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
            parametrosSql.Add(new Connection.ParametrosSql("@pagina", pagina));
            parametrosSql.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));

            // The count runs with the same parameter list, so it must come after every filter
            // parameter is added. It is parsed as decimal so the division below keeps its
            // fraction. Example: 45 rows at 20 per page gives 2.25, rounded up to 3 pages, where
            // integer division would give 2.
            var totalRegistos = decimal.Parse(coneccao.GetValor(sqlContaRegistos, parametrosSql));
            totalPaginas = (int)Math.Ceiling(totalRegistos / registosPPagina);
         }
         else
         {
            // Without paging, no count query runs and every matching row comes back as a single
            // page.
            totalPaginas = 1;
         }

         // Each row of the first result table becomes a model through its DataRow constructor. No
         // matching rows gives an empty list, not null.
         return coneccao.GetRegistos(sqlQuery, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new tbCompras_Cabecalhos_Model(tabela);
         }).ToList();
      }

      #endregion

      #region public List<tbCompras_Cabecalhos_Model> DevolveRegistosV2()

      /// <summary>
      /// A narrower list query over the same template, filtering by one document type, an
      /// emission-date range, a supplier text, a branch and a state. It fills some of the
      /// placeholders DevolveRegistos uses and blanks the rest, adds no price filter and always
      /// sorts by emission date descending. Unlike DevolveRegistos, totalRegistos returns the raw
      /// row count rather than a page count, and the count runs whether or not paging is requested.
      /// </summary>
      public List<tbCompras_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio,
                                                              DateTime dataEmissaoFim, int pagina, int registosPPagina, string ficheiro, out int totalRegistos, string fornecedor, int? byFilial, int? idEstado)
      {
         var criteriosTeDocumentoTipo = "";
         var parametrosSql = new List<Connection.ParametrosSql>();

         // Same template loading as in DevolveRegistos; the path comes from the caller.
         var sqlQuery = QueryPrincipal(ficheiro);

         // Built alongside sqlQuery so the count applies the same filter clauses.
         var sqlContaRegistos = "SELECT COUNT(*) FROM tbCompras_Cabecalhos WHERE inDocumento_Numero > 0 ";
         if (!string.IsNullOrEmpty(documento))
         {
            // The parameter name equals the placeholder token. This works because String.Replace
            // scans the template once and does not rescan the text it inserts.
            criteriosTeDocumentoTipo = " AND teDocumento_Tipo=@teDocumentoTipo";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teDocumentoTipo", documento));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", "");
         }
         // Here the execution-date placeholders carry a filter on dhData_Emissao, taken as whole
         // days. The start is sent as that day at 00:00:00 and the end as that day at 23:59:59, so
         // a range from one day to the same day covers all of it.
         if (dataEmissaoInicio > DateTime.MinValue && dataEmissaoFim > DateTime.MinValue)
         {
            criteriosTeDocumentoTipo = "   AND  tbCompras_Cabecalhos.dhData_Emissao>= @dataExecucaoInicio ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataEmissaoInicio.ToString("yyyy-MM-dd") + " 00:00:00"));

            criteriosTeDocumentoTipo = "   AND tbCompras_Cabecalhos.dhData_Emissao<= @dataExecucaoFim  ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@dataExecucaoFim", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataEmissaoFim.ToString("yyyy-MM-dd") + " 23:59:59"));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", "");
            sqlQuery = sqlQuery.Replace("@dataExecucaoFim", "");
         }

         if (!string.IsNullOrEmpty(fornecedor))
         {
            // One parameter serves two tests: an exact taxpayer number, or a name that contains
            // the text. Example: "abc" matches any teNome with "abc" anywhere in it.
            criteriosTeDocumentoTipo = " AND (tbCompras_Cabecalhos.teContribuinte = @teContribuinte OR tbCompras_Cabecalhos.teNome LIKE '%'+@teContribuinte+'%')";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teContribuinte", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teContribuinte", fornecedor));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teContribuinte", "");
         }

         if (byFilial != null && byFilial > 0)
         {
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.byFilial=@byFilial";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@byFilial", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@byFilial", "");
         }

         // A single state id, bound as a parameter; null, zero or less skips it.
         if (idEstado != null && idEstado > 0)
         {
            criteriosTeDocumentoTipo = " AND tbCompras_Cabecalhos.inEstado=@teEstados ";
            sqlContaRegistos += criteriosTeDocumentoTipo;
            sqlQuery = sqlQuery.Replace("@teEstados", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teEstados", idEstado));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teEstados", "");
         }


         // These placeholders get no filter in this method but may still appear in the shared
         // template, so they are blanked to leave no token behind.
         sqlQuery = sqlQuery.Replace("@dataAlteracao", "");
         sqlQuery = sqlQuery.Replace("@inDocumento_Numero", "");
         sqlQuery = sqlQuery.Replace("@teFechoTipo", "");
         sqlQuery = sqlQuery.Replace("@byOperador", "");
         sqlQuery = sqlQuery.Replace("@teCodigo_Postal", "");
      


         // Fixed sort, which the OFFSET clause below also requires.
         sqlQuery += " ORDER BY tbCompras_Cabecalhos.dhData_Emissao DESC ";

         // Same conversion from 1-based page to offset as in DevolveRegistos. With paging off,
         // every matching row is returned.
         if (pagina > 0 && registosPPagina > 0)
         {
            pagina--;
            sqlQuery += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
            parametrosSql.Add(new Connection.ParametrosSql("@pagina", pagina));
            parametrosSql.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));
         }

         // int.Parse expects plain digits from GetValor. The count shares the parameter list, so
         // it runs after all filter parameters are added.
         totalRegistos =
             int.Parse(coneccao.GetValor(sqlContaRegistos, parametrosSql));

         return coneccao.GetRegistos(sqlQuery, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new tbCompras_Cabecalhos_Model(tabela);
         }).ToList();
      }

      #endregion

      #region DevolveRegistosId

      /// <summary>
      /// Fetches one header through the template, filtering only by document type and number and
      /// blanking every other placeholder. Either filter is skipped when its value is empty or not
      /// positive. No ORDER BY or paging is added, so if several rows match, the first row the
      /// database returns is kept.
      /// </summary>
      public tbCompras_Cabecalhos_Model DevolveRegistosId(string documento, int inDocumento_Numero, string ficheiro)
      {
         var criteriosTeDocumentoTipo = "";
         var parametrosSql = new List<Connection.ParametrosSql>();

         var sqlQuery = QueryPrincipal(ficheiro);

         // TE_DOCUMENTO_TIPO
         if (!string.IsNullOrEmpty(documento))
         {
            criteriosTeDocumentoTipo = " AND teDocumento_Tipo=@teDocumentoTipo";
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@teDocumentoTipo", documento));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@teDocumentoTipo", "");
         }

         // Cleared because this method filters only by type and number.
         sqlQuery = sqlQuery.Replace("@teEstados", "");
         sqlQuery = sqlQuery.Replace("@dataExecucaoInicio", "");
         sqlQuery = sqlQuery.Replace("@dataExecucaoFim", "");
         sqlQuery = sqlQuery.Replace("@dataAlteracao", "");

         // DOCUMENTO
         if (inDocumento_Numero > 0)
         {
            criteriosTeDocumentoTipo = " AND inDocumento_Numero = @inDocumento_Numero";
            sqlQuery = sqlQuery.Replace("@inDocumento_Numero", criteriosTeDocumentoTipo);
            parametrosSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
         }
         else
         {
            sqlQuery = sqlQuery.Replace("@inDocumento_Numero", "");
         }

         // Blanked for the same reason as the date placeholders above.
         sqlQuery = sqlQuery.Replace("@teContribuinte", "");
         sqlQuery = sqlQuery.Replace("@teFechoTipo", "");
         sqlQuery = sqlQuery.Replace("@byFilial", "");
         sqlQuery = sqlQuery.Replace("@byOperador", "");
         sqlQuery = sqlQuery.Replace("@teCodigo_Postal", "");

         // FirstOrDefault yields null when the query returns no rows, so callers must check for
         // null.
         return coneccao.GetRegistos(sqlQuery, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new tbCompras_Cabecalhos_Model(tabela);
         }).FirstOrDefault();
      }

      #endregion

      #region DevolveFornecedores

      /// <summary>
      /// Lists the suppliers, as inFornecedor and teNome from the header, of documents of the given
      /// types that contain article inArtigo in any of three line tables. listaDocumentos must hold
      /// at least one type: on an empty list the comma trim below calls Substring with length -1,
      /// which throws ArgumentOutOfRangeException.
      /// </summary>
      public List<tbCompras_Fornecedores> DevolveFornecedores(List<string> listaDocumentos, int inArtigo)
      {
         var criteriosDocs = "";
         var parametrosSql = new List<Connection.ParametrosSql>();
         
         #region Busca Query e Substitui valores
         var indiceDocumento = 0;
         // Each type becomes a numbered parameter, as in DevolveRegistos, and the same names are
         // reused in all three SELECTs.
         foreach (string doc in listaDocumentos)
         {
            criteriosDocs += $"@listaDocumento{indiceDocumento},";
            parametrosSql.Add(new Connection.ParametrosSql($"@listaDocumento{indiceDocumento}", doc));
            indiceDocumento++;
         }

         // Removes the trailing comma from the parameter list built above.
         criteriosDocs = criteriosDocs.Substring(0, criteriosDocs.Length - 1);

         // Three SELECTs, one per line table, each join the header by document type and number
         // under that table's own column names. inArtigo is an int written into the text. UNION
         // removes duplicate supplier pairs, so a supplier found in several tables or documents is
         // listed once. The WHERE on the line table's inArtigo drops headers with no matching
         // line, so each LEFT JOIN returns only matched rows.
         var sqlQuery = " SELECT " +
                        " tbCompras_Cabecalhos.inFornecedor 'inFornecedor', " +
                        " tbCompras_Cabecalhos.teNome 'teNome' " +
                        "FROM tbCompras_Cabecalhos " +
                        " LEFT JOIN tbCompras_Linhas on tbCompras_Cabecalhos.inDocumento_Numero = tbCompras_Linhas.inDocumento_Numero " +
                        " AND tbCompras_Cabecalhos.teDocumento_Tipo = tbCompras_Linhas.teDocumento_Tipo " +
                        $"WHERE tbCompras_Linhas.inArtigo = {inArtigo} and tbCompras_Cabecalhos.teDocumento_Tipo in ({criteriosDocs}) " +
                        "Union " +
                        " SELECT " +
                        " tbCompras_Cabecalhos.inFornecedor 'inFornecedor', " +
                        " tbCompras_Cabecalhos.teNome 'teNome' " +
                        "FROM tbCompras_Cabecalhos " +
                        " LEFT JOIN tbCompras_Guias_Linhas on tbCompras_Cabecalhos.inDocumento_Numero = tbCompras_Guias_Linhas.inGuia_Numero " +
                        " AND tbCompras_Cabecalhos.teDocumento_Tipo = tbCompras_Guias_Linhas.teGuia_Tipo " +
                        $"WHERE tbCompras_Guias_Linhas.inArtigo = {inArtigo} and tbCompras_Cabecalhos.teDocumento_Tipo in ({criteriosDocs}) " +
                        "Union " +
                        " SELECT " +
                        " tbCompras_Cabecalhos.inFornecedor 'inFornecedor', " +
                        " tbCompras_Cabecalhos.teNome 'teNome' " +
                        "FROM tbCompras_Cabecalhos " +
                        " LEFT JOIN tbCompras_Encomendas_Linhas on tbCompras_Cabecalhos.inDocumento_Numero = tbCompras_Encomendas_Linhas.inEncomenda_Numero " +
                        " AND tbCompras_Cabecalhos.teDocumento_Tipo = tbCompras_Encomendas_Linhas.teEncomenda_Tipo " +
                        $"WHERE tbCompras_Encomendas_Linhas.inArtigo = {inArtigo} and tbCompras_Cabecalhos.teDocumento_Tipo in ({criteriosDocs}) ";
         #endregion

         // Each row is mapped by the tbCompras_Fornecedores DataRow constructor; no matching lines
         // gives an empty list.
         return coneccao.GetRegistos(sqlQuery, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new tbCompras_Fornecedores(tabela);
         }).ToList();

      }
      #endregion

      #region public bool AdicionaRegisto(tbCompras_Cabecalhos_Model modelo, bool trataNulos, out string saiMensagem)

      /// <summary>
      /// Inserts one header from modelo, with every column bound as a parameter. Returns true with
      /// "OK" when SetExecuta does not throw; an exception there is caught and returned as false
      /// with "Erro - " plus its message. Exceptions raised while building the parameters, before
      /// the try block, are not caught and reach the caller.
      /// </summary>
      public bool AdicionaRegisto(tbCompras_Cabecalhos_Model modelo, bool trataNulos, out string saiMensagem)
      {
         // Initial message only; both the success and the failure path overwrite it before
         // returning.
         saiMensagem = "tbCompras_Cabecalhos_Dal.AdicionaRegisto - 0";

         StringBuilder queryAdiciona = new StringBuilder();

         // The column list and the VALUES list must keep the same order and length. A column added
         // to one needs its @name in the other and a matching ParametrosSql below. Each fragment
         // is padded with trailing spaces so appended pieces stay separated.
         queryAdiciona.Append("INSERT INTO tbCompras_Cabecalhos             ");
         queryAdiciona.Append("(                                           ");
         queryAdiciona.Append("   teDocumento_Tipo                         ");
         queryAdiciona.Append("   ,inDocumento_Numero                      ");
         queryAdiciona.Append("   ,byTipo                                  ");
         queryAdiciona.Append("   ,dhData_Emissao                          ");
         queryAdiciona.Append("   ,dhData_Vencimento                       ");
         queryAdiciona.Append("   ,teNome                                  ");
         queryAdiciona.Append("   ,teMorada                                ");
         queryAdiciona.Append("   ,teLocalidade                            ");
         queryAdiciona.Append("   ,teCodigo_Postal                         ");
         queryAdiciona.Append("   ,teContribuinte                          ");
         queryAdiciona.Append("   ,byCondicao_Pagamento                    ");
         queryAdiciona.Append("   ,byOperador                              ");
         queryAdiciona.Append("   ,byMoeda                                 ");
         queryAdiciona.Append("   ,nuDesconto_Comercial                    ");
         queryAdiciona.Append("   ,moTotal_Mercadoria                      ");
         queryAdiciona.Append("   ,moTotal_Desconto                        ");
         queryAdiciona.Append("   ,moTotal_Descontado                      ");
         queryAdiciona.Append("   ,moTotal_Iva                             ");
         queryAdiciona.Append("   ,moTotal_Liquido                         ");
         queryAdiciona.Append("   ,moTotal_Portes                          ");
         queryAdiciona.Append("   ,moTotal_Iva_Portes                      ");
         queryAdiciona.Append("   ,moTotal_Servicos_Internos               ");
         queryAdiciona.Append("   ,moTotal_Servicos_Externos               ");
         queryAdiciona.Append("   ,meObservacoes                           ");
         queryAdiciona.Append("   ,byExpedicao                             ");
         queryAdiciona.Append("   ,teLocal_Carga                           ");
         queryAdiciona.Append("   ,dhData_Carga                            ");
         queryAdiciona.Append("   ,dhHora_Carga                            ");
         queryAdiciona.Append("   ,teLocal_Descarga                        ");
         queryAdiciona.Append("   ,dhData_Descarga                         ");
         queryAdiciona.Append("   ,dhHora_Descarga                         ");
         queryAdiciona.Append("   ,meMensagem                              ");
         queryAdiciona.Append("   ,loImprime                               ");
         queryAdiciona.Append("   ,meRosto                                 ");
         queryAdiciona.Append("   ,meGarantia                              ");
         queryAdiciona.Append("   ,byRubrica                               ");
         queryAdiciona.Append("   ,loLiquidado                             ");
         queryAdiciona.Append("   ,dhData_Liquidacao                       ");
         queryAdiciona.Append("   ,inTesouraria_Numero                     ");
         queryAdiciona.Append("   ,teAlteracoes                            ");
         queryAdiciona.Append("   ,byFilial                                ");
         queryAdiciona.Append("   ,teFecho_Tipo                            ");
         queryAdiciona.Append("   ,inFecho_Numero                          ");
         queryAdiciona.Append("   ,byArmazem                               ");
         queryAdiciona.Append("   ,teExpedicao_Descricao                   ");
         queryAdiciona.Append("   ,dhData_Execucao                         ");
         queryAdiciona.Append("   ,loTransporte_Imprime                    ");
         queryAdiciona.Append("   ,moAcerto                                ");
         queryAdiciona.Append("   ,inEstado                                ");
         queryAdiciona.Append("   ,inExportacao                            ");
         queryAdiciona.Append("   ,moAdiantamento                          ");
         queryAdiciona.Append("   ,teAssinatura                            ");
         queryAdiciona.Append("   ,inVersao                                ");
         queryAdiciona.Append("   ,nuCambio                                ");
         queryAdiciona.Append("   ,teAssinatura_Dados                      ");
         queryAdiciona.Append("   ,teCodigo_Identificacao_AT               ");
         queryAdiciona.Append("   ,inPrecos_Imprimiu                       ");
         queryAdiciona.Append("   ,inAutorizador                           ");
         queryAdiciona.Append("   ,inMotivo_Isencao                        ");
         queryAdiciona.Append("   ,teCodigo_Unico                          ");
         queryAdiciona.Append("   ,dhData_Prevista_Entrega                 ");
         queryAdiciona.Append("   ,inRota                                  ");
         queryAdiciona.Append("   ,inFornecedor                            ");
         queryAdiciona.Append("   ,inMotivo                 ");
         queryAdiciona.Append("   ,teSerie                 ");
         queryAdiciona.Append("   ,teDocumento_Fornecedor                 ");
         queryAdiciona.Append(")                                           ");
         queryAdiciona.Append("VALUES                                      ");
         queryAdiciona.Append("(                                           ");
         queryAdiciona.Append("\t@teDocumento_Tipo                         ");
         queryAdiciona.Append("   ,@inDocumento_Numero                     ");
         queryAdiciona.Append("   ,@byTipo                                 ");
         queryAdiciona.Append("   ,@dhData_Emissao                         ");
         queryAdiciona.Append("   ,@dhData_Vencimento                      ");
         queryAdiciona.Append("   ,@teNome                                 ");
         queryAdiciona.Append("   ,@teMorada                               ");
         queryAdiciona.Append("   ,@teLocalidade                           ");
         queryAdiciona.Append("   ,@teCodigo_Postal                        ");
         queryAdiciona.Append("   ,@teContribuinte                         ");
         queryAdiciona.Append("   ,@byCondicao_Pagamento                   ");
         queryAdiciona.Append("   ,@byOperador                             ");
         queryAdiciona.Append("   ,@byMoeda                                ");
         queryAdiciona.Append("   ,@nuDesconto_Comercial                   ");
         queryAdiciona.Append("   ,@moTotal_Mercadoria                     ");
         queryAdiciona.Append("   ,@moTotal_Desconto                       ");
         queryAdiciona.Append("   ,@moTotal_Descontado                     ");
         queryAdiciona.Append("   ,@moTotal_Iva                            ");
         queryAdiciona.Append("   ,@moTotal_Liquido                        ");
         queryAdiciona.Append("   ,@moTotal_Portes                         ");
         queryAdiciona.Append("   ,@moTotal_Iva_Portes                     ");
         queryAdiciona.Append("   ,@moTotal_Servicos_Internos              ");
         queryAdiciona.Append("   ,@moTotal_Servicos_Externos              ");
         queryAdiciona.Append("   ,@meObservacoes                          ");
         queryAdiciona.Append("   ,@byExpedicao                            ");
         queryAdiciona.Append("   ,@teLocal_Carga                          ");
         queryAdiciona.Append("   ,@dhData_Carga                           ");
         queryAdiciona.Append("   ,@dhHora_Carga                           ");
         queryAdiciona.Append("   ,@teLocal_Descarga                       ");
         queryAdiciona.Append("   ,@dhData_Descarga                        ");
         queryAdiciona.Append("   ,@dhHora_Descarga                        ");
         queryAdiciona.Append("   ,@meMensagem                             ");
         queryAdiciona.Append("   ,@loImprime                              ");
         queryAdiciona.Append("   ,@meRosto                                ");
         queryAdiciona.Append("   ,@meGarantia                             ");
         queryAdiciona.Append("   ,@byRubrica                              ");
         queryAdiciona.Append("   ,@loLiquidado                            ");
         queryAdiciona.Append("   ,@dhData_Liquidacao                      ");
         queryAdiciona.Append("   ,@inTesouraria_Numero                    ");
         queryAdiciona.Append("   ,@teAlteracoes                           ");
         queryAdiciona.Append("   ,@byFilial                               ");
         queryAdiciona.Append("   ,@teFecho_Tipo                           ");
         queryAdiciona.Append("   ,@inFecho_Numero                         ");
         queryAdiciona.Append("   ,@byArmazem                              ");
         queryAdiciona.Append("   ,@teExpedicao_Descricao                  ");
         queryAdiciona.Append("   ,@dhData_Execucao                        ");
         queryAdiciona.Append("   ,@loTransporte_Imprime                   ");
         queryAdiciona.Append("   ,@moAcerto                               ");
         queryAdiciona.Append("   ,@inEstado                               ");
         queryAdiciona.Append("   ,@inExportacao                           ");
         queryAdiciona.Append("   ,@moAdiantamento                         ");
         queryAdiciona.Append("   ,@teAssinatura                           ");
         queryAdiciona.Append("   ,@inVersao                               ");
         queryAdiciona.Append("   ,@nuCambio                               ");
         queryAdiciona.Append("   ,@teAssinatura_Dados                     ");
         queryAdiciona.Append("   ,@teCodigo_Identificacao_AT              ");
         queryAdiciona.Append("   ,@inPrecos_Imprimiu                      ");
         queryAdiciona.Append("   ,@inAutorizador                          ");
         queryAdiciona.Append("   ,@inMotivo_Isencao                       ");
         queryAdiciona.Append("   ,@teCodigo_Unico                         ");
         queryAdiciona.Append("   ,@dhData_Prevista_Entrega                ");
         queryAdiciona.Append("   ,@inRota                                 ");
         queryAdiciona.Append("   ,@inFornecedor                           ");
         queryAdiciona.Append("   ,@inMotivo                               ");
         queryAdiciona.Append("   ,@teSerie                               ");
         queryAdiciona.Append("   ,@teDocumento_Fornecedor                 ");
         queryAdiciona.Append(")                                           ");

         // With trataNulos, the stored procedure WebTrataCamposNulls runs in the same batch right
         // after the INSERT, with the table name as its argument; its behaviour is defined in the
         // database.
         if (trataNulos)
         {
            queryAdiciona.Append(" EXEC WebTrataCamposNulls 'tbCompras_Cabecalhos'");
         }

         var sqlCompras_Cabecalhos = new List<Connection.ParametrosSql>();

         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byTipo", modelo.byTipo));
         // Date columns are sent as text in yyyy-MM-dd HH:mm:ss, so fractional seconds are
         // dropped; the other values are passed as the model holds them.
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byMoeda", modelo.byMoeda));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Portes", modelo.moTotal_Portes));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Iva_Portes", modelo.moTotal_Iva_Portes));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Servicos_Internos", modelo.moTotal_Servicos_Internos));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moTotal_Servicos_Externos", modelo.moTotal_Servicos_Externos));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teLocal_Carga", modelo.teLocal_Carga));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Carga", modelo.dhData_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhHora_Carga", modelo.dhHora_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teLocal_Descarga", modelo.teLocal_Descarga));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Descarga", modelo.dhData_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhHora_Descarga", modelo.dhHora_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@meMensagem", modelo.meMensagem));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@loImprime", modelo.loImprime));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@meRosto", modelo.meRosto));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@meGarantia", modelo.meGarantia));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byRubrica", modelo.byRubrica));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inTesouraria_Numero", modelo.inTesouraria_Numero));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teAlteracoes", modelo.teAlteracoes));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teExpedicao_Descricao", modelo.teExpedicao_Descricao));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moAcerto", modelo.moAcerto));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inExportacao", modelo.inExportacao));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@moAdiantamento", modelo.moAdiantamento));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@nuCambio", modelo.nuCambio));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teCodigo_Identificacao_AT", modelo.teCodigo_Identificacao_AT));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inPrecos_Imprimiu", modelo.inPrecos_Imprimiu));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inAutorizador", modelo.inAutorizador));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teCodigo_Unico", modelo.teCodigo_Unico));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega.ToString("yyyy-MM-dd HH:mm:ss")));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inRota", modelo.inRota));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inFornecedor", modelo.inFornecedor));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@inMotivo", modelo.inMotivo));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teSerie", modelo.teSerie));
         sqlCompras_Cabecalhos.Add(new Connection.ParametrosSql("@teDocumento_Fornecedor", modelo.teDocumento_Fornecedor));

         // Only SetExecuta is inside the try, so only errors from running the SQL become a false
         // result.
         try
         {
            coneccao.SetExecuta(queryAdiciona.ToString(), sqlCompras_Cabecalhos);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            // Only this method adds the "Erro - " prefix; the other write methods return the bare
            // exception message.
            saiMensagem = "Erro - " + ex.Message;
            return false;
         }
      }

      #endregion

      #region public AlteraRegisto(tbCompras_Cabecalhos_Model modelo, out string saiMensagem)

      /// <summary>
      /// Updates a fixed subset of columns on one header, found by inDocumento_Numero and
      /// teDocumento_Tipo from modelo; columns not in the SET list keep their values. It also
      /// refreshes the change stamp at the start of teAlteracoes. Returns true and "OK" unless
      /// SetExecuta throws, in which case it returns false and the exception message.
      /// </summary>
      public bool AlteraRegisto(tbCompras_Cabecalhos_Model modelo, out string saiMensagem)
      {
         // Today's stamp in the ddMMyy layout that the dataAlteracao filter in DevolveRegistos
         // compares against, built from local time. Example: day 7 of month 9 begins "0709",
         // followed by the year's last two digits.
         var zensazoDataTime = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString().Substring(2, 2);

         StringBuilder queryInsertTabela = new StringBuilder();

         // Each fragment begins with spaces or tabs because none ends with one; removing that
         // leading whitespace would glue keywords together.
         queryInsertTabela.Append("UPDATE [tbCompras_Cabecalhos]");
         queryInsertTabela.Append("      SET");
         queryInsertTabela.Append("\t\t     [inEstado] = @inEstado");
         queryInsertTabela.Append("          ,[byFilial] = @byFilial");
         queryInsertTabela.Append("          ,[dhData_Emissao] = @dhData_Emissao");
         queryInsertTabela.Append("          ,[dhData_Execucao] = @dhData_Execucao");
         queryInsertTabela.Append("          ,[moTotal_Liquido] = @moTotal_Liquido");
         queryInsertTabela.Append("          ,[teNome] = @teNome");
         queryInsertTabela.Append("          ,[teContribuinte] = @teContribuinte");
         queryInsertTabela.Append("          ,[teMorada] = @teMorada");
         queryInsertTabela.Append("          ,[teCodigo_Postal] = @teCodigo_Postal");
         queryInsertTabela.Append("          ,[teLocalidade] = @teLocalidade");
         queryInsertTabela.Append("          ,[dhData_Prevista_Entrega] = @dhData_Prevista_Entrega");
         queryInsertTabela.Append("          ,[dhData_Liquidacao] = @dhData_Liquidacao");
         queryInsertTabela.Append("          ,[meObservacoes] = @meObservacoes");
         // Replaces the first six characters with the new stamp and keeps the rest, taking
         // SUBSTRING from position 7 to the end. Example: a stamp S over "abcdefXYZ" gives S
         // followed by "XYZ". If the old text has six characters or fewer, SUBSTRING returns an
         // empty string and only the stamp remains.
         queryInsertTabela.Append("          ,[teAlteracoes] = @dataAlteracaoZensazo + SUBSTRING(teAlteracoes, 7, LEN(teAlteracoes))");
         queryInsertTabela.Append("          ,[inFecho_Numero] = @inFecho_Numero");
         queryInsertTabela.Append("          ,[teFecho_Tipo] = @teFecho_Tipo");
         queryInsertTabela.Append("          ,[teAssinatura_Dados] = @teAssinatura_Dados");
         queryInsertTabela.Append("          ,[inVersao] = @inVersao");
         queryInsertTabela.Append("          ,[teAssinatura] = @teAssinatura");
         queryInsertTabela.Append("          ,[moTotal_Iva] = @moTotal_Iva");
         queryInsertTabela.Append("          ,[moTotal_Descontado] = @moTotal_Descontado");
         queryInsertTabela.Append("          ,[moTotal_Mercadoria] = @moTotal_Mercadoria");
         queryInsertTabela.Append("\t\tWHERE inDocumento_Numero = @inDocumento_Numero");
         queryInsertTabela.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");

         // Some values are sent as strings through ToString and the first two dates as yyyy-MM-dd
         // HH:mm:ss text. dhData_Prevista_Entrega and dhData_Liquidacao are passed as the raw
         // model values.
         var sql = new List<Connection.ParametrosSql>();
         sql.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado.ToString()));
         sql.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial.ToString()));
         sql.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
         sql.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
         sql.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
         sql.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
         sql.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
         sql.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
         sql.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
         sql.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
         sql.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
         sql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
         sql.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega));
         sql.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao));
         sql.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
         sql.Add(new Connection.ParametrosSql("@dataAlteracaoZensazo", zensazoDataTime));
         sql.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero.ToString()));
         sql.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
         sql.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
         sql.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao.ToString()));
         sql.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
         sql.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
         sql.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
         sql.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));

         try
         {
            coneccao.SetExecuta(queryInsertTabela.ToString(), sql);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            // The message is returned without a prefix, unlike AdicionaRegisto.
            saiMensagem = ex.Message;
            return false;
         }
      }

      #endregion

      #region public bool ApagaCabecalho(tbCompras_Cabecalhos_Model modelo, out string saiMensagem)

      /// <summary>
      /// Deletes the header row keyed by the document number and type in modelo. Only
      /// tbCompras_Cabecalhos is touched, and line rows in the other tables are left alone. Returns
      /// true and "OK" whenever SetExecuta does not throw; the method does not check how many rows
      /// were removed.
      /// </summary>
      public bool ApagaCabecalho(tbCompras_Cabecalhos_Model modelo, out string saiMensagem)
      {
         var query = "";
         #region Busca Query e Substitui valores

         // Both key parts are matched, so only the row with that exact type and number is deleted.
         query = "DELETE FROM tbCompras_Cabecalhos WHERE inDocumento_Numero=@inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo";

         #endregion

         var sql = new List<Connection.ParametrosSql>();
         sql.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
         sql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));

         try
         {
            coneccao.SetExecuta(query.ToString(), sql);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      #endregion

      #region public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)

      /// <summary>
      /// Sets only teFecho_Tipo and inFecho_Numero on the header with the given type and number.
      /// teFecho_Tipo drives the documentoFaturado filter in DevolveRegistos. Writing an empty
      /// teFecho_Tipo puts the header among the rows that documentoFaturado false selects.
      /// </summary>
      public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
      {
         #region Busca Query e Substitui valores
         StringBuilder queryInsertTabela = new StringBuilder();
         var sql = new List<Connection.ParametrosSql>();

         // Fragments start with whitespace so they do not run together when appended.
         queryInsertTabela.Append("UPDATE [tbCompras_Cabecalhos]");
         queryInsertTabela.Append("      SET");
         queryInsertTabela.Append("\t\t     [teFecho_Tipo] = @teFecho_Tipo");
         queryInsertTabela.Append("\t\t    ,[inFecho_Numero] = @inFecho_Numero");
         queryInsertTabela.Append("\t\tWHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero");


         // ToString is called on teFecho_Tipo and teDocumento_Tipo before the try block. A null
         // value for either therefore throws NullReferenceException to the caller instead of
         // returning false.
         sql.Add(new Connection.ParametrosSql("@teFecho_Tipo", teFecho_Tipo.ToString()));
         sql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo.ToString()));
         sql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
         sql.Add(new Connection.ParametrosSql("@inFecho_Numero", inFecho_Numero.ToString()));

         #endregion

         try
         {
            coneccao.SetExecuta(queryInsertTabela.ToString(), sql);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      #endregion

      #region public List<ComprasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado()

      /// <summary>
      /// Returns the number, type and warehouse of headers with a positive document number,
      /// narrowed by number and type when they are given; with neither, every such header is
      /// returned. The (nolock) hint reads without taking shared locks, so rows from uncommitted
      /// transactions can appear.
      /// </summary>
      public List<ComprasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
      {
         var parametrosSql = new List<Connection.ParametrosSql>();
         var query = "";

         #region Busca Query e Substitui valores

         // Each alias repeats the column name, so the model reads the columns under their table
         // names.
         query += " SELECT ";
         query += "      inDocumento_Numero 'inDocumento_Numero' ";
         query += "      ,teDocumento_Tipo 'teDocumento_Tipo' ";
         query += "      ,byArmazem 'byArmazem' ";
         query += " FROM tbCompras_Cabecalhos (nolock) ";
         query += " WHERE inDocumento_Numero > 0 ";

         if (inDocumentoNumero > 0)
         {
            // The number is an int written straight into the text.
            query += $" AND inDocumento_Numero = {inDocumentoNumero} ";
            parametrosSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumentoNumero.ToString()));
         }

         if (!string.IsNullOrEmpty(teDocumentoTipo))
         {
            // The type is bound as a parameter.
            query += " AND teDocumento_Tipo = @teDocumentoTipo ";
            parametrosSql.Add(new Connection.ParametrosSql("@teDocumentoTipo", teDocumentoTipo.ToString()));
         }
         #endregion

         // One model per row; no match gives an empty list.
         return coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new ComprasCabecalhos_Simplificado_Model(tabela);
         }).ToList();
      }
      #endregion

      #region DevolveDocCompraMaisRecenteIdArtigo

      /// <summary>
      /// Finds the single most recent line for an article in one warehouse across the three line
      /// tables. Returns it with its header's type, number and emission date, or null when no such
      /// line exists.
      /// </summary>
      public ComprasDocMaisRecenteModel DevolveDocCompraMaisRecenteIdArtigo(int idArtigo, int byArmazem)
      {
         #region Busca Query e Substitui valores

         // The CTE stacks the three line sources with UNION ALL, each joined to its header under
         // that table's own column names, and ISNULL turns missing line values into 0. TOP 1 with
         // ORDER BY dhData_Execucao DESC picks the line with the latest execution time of its own,
         // not the header's emission date. In SQL Server, NULLs sort last in descending order, so
         // an undated line is picked only when no dated line exists. Article and warehouse are
         // ints written into the text.
         var sqlQuery = "WITH CombinedResults AS (" +
                        "    SELECT " +
                        "        tbCompras_Cabecalhos.teDocumento_Tipo, " +
                        "        tbCompras_Cabecalhos.inDocumento_Numero, " +
                        "        tbCompras_Cabecalhos.dhData_Emissao, " +
                        "        ISNULL(tbCompras_Linhas.nuQuantidade,0) nuQuantidade, " +
                        "        ISNULL(tbCompras_Linhas.moPreco_Medio,0) moPreco_Medio, " +
                        "        ISNULL(tbCompras_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado, " +
                        "        ISNULL(tbCompras_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor, " +
                        "        ISNULL(tbCompras_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto, " +
                        "        ISNULL(tbCompras_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem, " +
                        "        ISNULL(tbCompras_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado, " +
                        "        tbCompras_Linhas.dhData_Execucao " +
                        "    FROM tbCompras_Linhas (NOLOCK) " +
                        "        INNER JOIN tbCompras_Cabecalhos (NOLOCK) ON tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Linhas.teDocumento_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Linhas.inDocumento_Numero " +
                       $"    WHERE tbCompras_Linhas.inArtigo={idArtigo} AND tbCompras_Linhas.byArmazem={byArmazem} " + 
                        "    UNION ALL " +
                        "        SELECT " +
                        "            tbCompras_Cabecalhos.teDocumento_Tipo, " +
                        "            tbCompras_Cabecalhos.inDocumento_Numero, " +
                        "            tbCompras_Cabecalhos.dhData_Emissao, " +
                        "            ISNULL(tbCompras_Guias_Linhas.nuQuantidade,0) nuQuantidade, " +
                        "            ISNULL(tbCompras_Guias_Linhas.moPreco_Medio,0) moPreco_Medio, " +
                        "            ISNULL(tbCompras_Guias_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado, " +
                        "            ISNULL(tbCompras_Guias_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor, " +
                        "            ISNULL(tbCompras_Guias_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto, " +
                        "            ISNULL(tbCompras_Guias_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem, " +
                        "            ISNULL(tbCompras_Guias_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado, " +
                        "            tbCompras_Guias_Linhas.dhData_Execucao " +
                        "        FROM tbCompras_Guias_Linhas (NOLOCK) " +
                        "            INNER JOIN tbCompras_Cabecalhos (NOLOCK) ON tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Guias_Linhas.teGuia_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Guias_Linhas.inGuia_Numero " +
                       $"        WHERE tbCompras_Guias_Linhas.inArtigo={idArtigo} AND tbCompras_Guias_Linhas.byArmazem={byArmazem} " + 
                        "    UNION ALL " +
                        "        SELECT " +
                        "            tbCompras_Cabecalhos.teDocumento_Tipo, " +
                        "            tbCompras_Cabecalhos.inDocumento_Numero, " +
                        "            tbCompras_Cabecalhos.dhData_Emissao, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.nuQuantidade,0) nuQuantidade, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.moPreco_Medio,0) moPreco_Medio, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem, " +
                        "            ISNULL(tbCompras_Encomendas_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado, " +
                        "            tbCompras_Encomendas_Linhas.dhData_Execucao " +
                        "        FROM tbCompras_Encomendas_Linhas (NOLOCK) " +
                        "            INNER JOIN tbCompras_Cabecalhos (NOLOCK) ON tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Encomendas_Linhas.teEncomenda_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Encomendas_Linhas.inEncomenda_Numero " +
                       $"        WHERE tbCompras_Encomendas_Linhas.inArtigo={idArtigo} AND tbCompras_Encomendas_Linhas.byArmazem={byArmazem} " + 
                        ") " +
                        "SELECT TOP 1 " +
                        "    teDocumento_Tipo, " +
                        "    inDocumento_Numero, " +
                        "    dhData_Emissao, " +
                        "    nuQuantidade, " +
                        "    moPreco_Medio, " +
                        "    moPreco_Unitario_Descontado, " +
                        "    moIva_Unitario_Valor, " +
                        "    moPreco_Unitario_Bruto, " +
                        "    nuDesconto_Linha_Primeiro_Percentagem, " +
                        "    moPreco_Total_Descontado " +
                        "FROM CombinedResults " +
                        "ORDER BY dhData_Execucao DESC";


         #endregion

         // This query takes no parameters, so the one-argument GetRegistos overload is used.
         return coneccao.GetRegistos(sqlQuery).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new ComprasDocMaisRecenteModel(tabela);
         }).FirstOrDefault();
      }

      #endregion

      #region GuardaUrlEncomendaTornevan

      /// <summary>
      /// Stores url in teAssinatura_Dados of the header with the given type and number.
      /// AlteraRegisto also writes that column from its model, so a later AlteraRegisto call
      /// replaces the url with the model's value. Returns true and "OK" unless SetExecuta throws.
      /// </summary>
      public bool GuardaUrlEncomendaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
      {
         #region Busca Query e Substitui valores
         var sqlQuery = "UPDATE tbCompras_Cabecalhos " +
                        "SET " +
                        " teAssinatura_Dados=@url " +
                        "WHERE teDocumento_Tipo=@docTipo AND inDocumento_Numero=@nrDoc ";
                        

         // The document number is bound in its string form.
         var parametrosSql = new List<Connection.ParametrosSql>
         {
            new Connection.ParametrosSql("@url", url),
            new Connection.ParametrosSql("@docTipo", teDocTipo),
            new Connection.ParametrosSql("@nrDoc", inDocNumero.ToString())
         };

         #endregion

         try
         {
            coneccao.SetExecuta(sqlQuery.ToString(), parametrosSql);
            saiMensagem = "OK";
            return true;
         }
         catch (Exception ex)
         {
            saiMensagem = ex.Message;
            return false;
         }
      }

      #endregion

      #region DevolveNrEncomendasGiaf

      /// <summary>
      /// For each (type, number) pair in docs, returns one row per line of that document across the
      /// three line tables. Each row repeats the header's type, number, teDocumento_Fornecedor,
      /// emission date and name. Null values become '' or 0, and a null emission date becomes
      /// GETDATE().
      /// </summary>
      public List<ComprasCabecalhosNrGiafModel> DevolveNrEncomendasGiaf(List<Tuple<string, int>> docs)
      {
         // An empty list returns early, which also keeps the trim below from running on an empty
         // string.
         if (!docs.Any())
         {
            return new List<ComprasCabecalhosNrGiafModel>();
         }
         var docsTy = "";
         var parametrosSql = new List<Connection.ParametrosSql>();

         // The index gives each type parameter a unique name within the one shared list.
         var indiceDocumento = 0;
         foreach (var item in docs)
         {
            // Each pair becomes one parenthesised test, with the type as a numbered parameter and
            // the int number written into the text. Example with two pairs, before the trim:
            // "(...Tipo=@listaDocumento0 AND ...Numero=12) OR (...Tipo=@listaDocumento1 AND
            // ...Numero=7) OR ".
            docsTy += $"(tbCompras_Cabecalhos.teDocumento_Tipo=@listaDocumento{indiceDocumento} AND tbCompras_Cabecalhos.inDocumento_Numero={item.Item2}) OR ";
            parametrosSql.Add(new Connection.ParametrosSql($"@listaDocumento{indiceDocumento}", item.Item1));
            indiceDocumento++;
         }

         // Removes the final " OR ", which is four characters long.
         docsTy = docsTy.Substring(0, docsTy.Length - 4);

         #region Busca Query e Substitui valores

         // The same condition text and parameters are reused in all three SELECTs. UNION ALL keeps
         // every line, so a document with lines in several tables yields rows from each.
         var sqlQuery = "SELECT " +
                        "    ISNULL(tbCompras_Cabecalhos.teDocumento_Tipo,'') teDocumento_Tipo, " +
                        "    ISNULL(tbCompras_Cabecalhos.inDocumento_Numero,0) inDocumento_Numero, " +
                        "    ISNULL(tbCompras_Cabecalhos.teDocumento_Fornecedor,'') teDocumento_Fornecedor, " +
                        "    ISNULL(tbCompras_Cabecalhos.dhData_Emissao,GETDATE()) dhData_Emissao, " +
                        "    ISNULL(tbCompras_Cabecalhos.teNome,'') teNome, " +
                        "    ISNULL(tbCompras_Linhas.inNumero_Linha,0) inNumero_Linha, " +
                        "    ISNULL(tbCompras_Linhas.inArtigo,0) inArtigo " +
                        "FROM tbCompras_Linhas (NOLOCK) " +
                        "    INNER JOIN tbCompras_Cabecalhos(NOLOCK) ON tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Linhas.inDocumento_Numero AND tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Linhas.teDocumento_Tipo" +
                        $" WHERE ({docsTy}) " +
                        "UNION ALL " +
                        "    SELECT " +
                        "        ISNULL(tbCompras_Cabecalhos.teDocumento_Tipo,'') teDocumento_Tipo, " +
                        "        ISNULL(tbCompras_Cabecalhos.inDocumento_Numero,0) inDocumento_Numero, " +
                        "        ISNULL(tbCompras_Cabecalhos.teDocumento_Fornecedor,'') teDocumento_Fornecedor, " +
                        "        ISNULL(tbCompras_Cabecalhos.dhData_Emissao,GETDATE()) dhData_Emissao, " +
                        "        ISNULL(tbCompras_Cabecalhos.teNome,'') teNome, " +
                        "        ISNULL(tbCompras_Guias_Linhas.inNumero_Linha,0) inNumero_Linha, " +
                        "        ISNULL(tbCompras_Guias_Linhas.inArtigo,0) inArtigo " +
                        "    FROM tbCompras_Guias_Linhas (NOLOCK) " +
                        "        INNER JOIN tbCompras_Cabecalhos (NOLOCK) ON tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Guias_Linhas.inGuia_Numero AND tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Guias_Linhas.teGuia_Tipo" +
                        $"    WHERE ({docsTy}) " +
                        "UNION ALL " +
                        "    SELECT " +
                        "        ISNULL(tbCompras_Cabecalhos.teDocumento_Tipo,'') teDocumento_Tipo, " +
                        "         ISNULL(tbCompras_Cabecalhos.inDocumento_Numero,0) inDocumento_Numero, " +
                        "         ISNULL(tbCompras_Cabecalhos.teDocumento_Fornecedor,'') teDocumento_Fornecedor, " +
                        "        ISNULL(tbCompras_Cabecalhos.dhData_Emissao,GETDATE()) dhData_Emissao, " +
                        "        ISNULL(tbCompras_Cabecalhos.teNome,'') teNome, " +
                        "        ISNULL(tbCompras_Encomendas_Linhas.inNumero_Linha,0) inNumero_Linha, " +
                        "        ISNULL(tbCompras_Encomendas_Linhas.inArtigo,0) inArtigo " +
                        "    FROM tbCompras_Encomendas_Linhas (NOLOCK) " +
                        "        INNER JOIN tbCompras_Cabecalhos (NOLOCK) ON tbCompras_Cabecalhos.inDocumento_Numero=tbCompras_Encomendas_Linhas.inEncomenda_Numero and tbCompras_Cabecalhos.teDocumento_Tipo=tbCompras_Encomendas_Linhas.teEncomenda_Tipo" +
                        $"    WHERE ({docsTy})";


         #endregion

         // One model per returned row, so several rows may belong to the same document.
         return coneccao.GetRegistos(sqlQuery, parametrosSql).Tables[0].AsEnumerable().Select(tabela =>
         {
            return new ComprasCabecalhosNrGiafModel(tabela);
         }).ToList();
      }
      #endregion


   }
}
