/*
 * Reads and writes sales document headers in tbVendas_Cabecalhos: filtered and paged lists,
 * single-record lookups, counts, inserts, updates and a delete, all sent through the one
 * Connection built from the database name given to the constructor. The template-driven list
 * methods load SQL text from a file with QueryPrincipal. They replace each @token in it with a
 * filter fragment or with an empty string, and add the matching parameters to one shared list. In
 * the paged ones the same fragment also goes onto a separate COUNT(*) query, so the total reflects
 * the same filters. Price bounds, ORDER BY and OFFSET/FETCH are appended after the template text,
 * so a template has to end where more conditions and clauses can follow. Writes build a fixed
 * statement, bind the model's values as parameters, and turn an exception from SetExecuta into a
 * false return with a message in saiMensagem. Three updates also overwrite the first six
 * characters of teAlteracoes with today's day as ddMMyy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;
using Model;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Text;
using Model.OfiMaster;

namespace Dal.Zensazo
{
    /// <summary>
    /// Keeps no state but the connection; every method builds its own query text and parameter list
    /// per call, so calls do not affect each other through this object.
    /// </summary>
    public class tbVendas_Cabecalhos_Dal
    {
        #region VARIAVEIS PRIVADAS

        /// <summary>
        /// Assigned only in the constructor and used by every method for GetValor, GetRegistos,
        /// SetExecuta and QueryBuilder.
        /// </summary>
        Connection coneccao;

        #endregion

        #region CONSTRUTORES

        public tbVendas_Cabecalhos_Dal(string bd)
        {
            // bd is passed unchanged to the Connection constructor.
            coneccao = new Connection(bd);
        }

        #endregion

        #region AUXILIARES

        /// <summary>
        /// Acrescenta um parâmetro por cada valor e devolve os nomes separados por vírgula
        /// </summary>
        /// <param name="prefixo">prefixo dos nomes dos parâmetros</param>
        /// <param name="valores">valores</param>
        /// <param name="list">lista de parâmetros</param>
        /// <returns></returns>
        private string ListaParametros(string prefixo, List<string> valores, List<Connection.ParametrosSql> list)
        {
            // Turns a list of strings into one numbered parameter per value, so an IN list is
            // bound rather than written into the SQL text. With prefix @listaDocumento and values
            // FT and NC it adds @listaDocumento0 = FT and @listaDocumento1 = NC to list and
            // returns "@listaDocumento0,@listaDocumento1". An empty values list adds nothing and
            // returns an empty string, which is why most callers test Any() before building their
            // IN clause.
            List<string> nomes = new List<string>();

            for (int i = 0; i < valores.Count; i++)
            {
                // The index only keeps names unique within one call; two calls with the same
                // prefix on the same list would add the same names twice, so each IN list in a
                // query needs its own prefix.
                string nome = prefixo + i;
                nomes.Add(nome);
                list.Add(new Connection.ParametrosSql(nome, valores[i]));
            }

            // The names come back in the same order as the values they were bound to.
            return string.Join(",", nomes);
        }

        /// <summary>
        /// Verifica se o campo e a direção de ordenação são seguros
        /// </summary>
        /// <param name="campo">campo de ordenação</param>
        /// <param name="direcao">ASC ou DESC</param>
        /// <returns></returns>
        private bool OrdenacaoValida(string campo, string direcao)
        {
            // Checks the two strings that DevolveRegistos and DevolveRegistosTotalRegistos put
            // straight into ORDER BY. Both must be non-null: Trim on a null direcao throws, so
            // callers test IsNullOrEmpty before calling.
            string direcaoLimpa = direcao.Trim();

            // campo may contain only letters, digits and underscores (char.IsLetterOrDigit also
            // accepts non-Latin letters), so dhData_Emissao passes while a name with a space, dot
            // or semicolon fails. An empty campo would pass, since All is true on an empty
            // sequence, but callers reject empty strings first. direcao must be ASC or DESC
            // ignoring case and surrounding spaces, so " desc " passes.
            return campo.All(c => char.IsLetterOrDigit(c) || c == '_')
                && (direcaoLimpa.Equals("ASC", StringComparison.OrdinalIgnoreCase) || direcaoLimpa.Equals("DESC", StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region V1

        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StreamReader sr = new System.IO.StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());
            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// devolve todos os registos que obecedeçam aos parãmentros passados
        /// </summary>
        /// <param name="estados">Lista dos estados</param>
        /// <param name="incluiEstados">Search if include or not include estados passados</param>
        /// <param name="documentos">Lista documentos</param>
        /// <param name="dataExecucaoInicio">Data minimo execução</param>
        /// <param name="dataExecucaoFim">Data maximo execução</param>
        /// <param name="dataAlteracao">Data alteração(1ª posição sigla utilizador)</param>
        /// <param name="dataInicio">Data Inicio prestação do serviço</param>
        /// <param name="dataFim">Data Fim prestação do serviço</param>
        /// <param name="inDocumento_Numero">Número do documento</param>
        /// <param name="matricula">Matricula do documento</param>
        /// <param name="ficheiro">Nome do ficheiro que contem a query que vamos usar</param>
        /// <param name="pagina">numero da página</param>
        /// <param name="registosPPagina">Número de registo por página</param>
        /// <param name="totalPaginas">Numero total de páginas</param>
        /// <param name="nif"></param>
        /// <param name="contacto"></param>
        /// <param name="idEntidade"></param>
        /// <param name="idCliente"></param>
        /// <param name="documentoFaturado"></param>
        /// <param name="byFilial"></param>
        /// <param name="ordemAscendente"></param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim, DateTime dataAlteracao, DateTime dataInicio, DateTime dataFim, int inDocumento_Numero, string matricula, string ficheiro, int pagina, int registosPPagina, out int totalPaginas, string nif, string contacto, int idEntidade, int idCliente, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, string meTrabalhos_Efectuar, int? byOperador, string teCodigo_Postal, string teEmail, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            #region PROJECTO

            // Builds two statements in step: query from the template and queryNumeroTotalRegistos,
            // a COUNT(*) that receives every same fragment so the page count reflects the same
            // filters. Each token this method knows is replaced exactly once, either by a fragment
            // or by an empty string; a token left in place would reach the server as an undeclared
            // variable. Many fragments reuse the token name as their parameter name, so a second
            // Replace of the same token would find the parameter inside the inserted fragment and
            // nest it.
            string whereQuery = string.Empty;
            string query = string.Empty;
            // One parameter list serves both statements, so the count query also carries the
            // paging parameters added near the end.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            // Every Replace below works on this text; the template's tokens must be spelled
            // exactly as in these calls, as Replace is case-sensitive.
            query = QueryPrincipal(ficheiro);
            // Has no ORDER BY or OFFSET, so it counts every matching row. The LEFT JOIN keeps
            // headers without a matching vehicle; the count agrees with the pages only if the
            // template joins and filters the same way.
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos LEFT JOIN tbViaturas ON teProcesso = tbViaturas.teMatricula WHERE inDocumento_Numero > 0 ";

            #region TIPOS DOCUMENTO

            // Types go in as @listaDocumento0..n parameters; an empty list blanks the token and
            // applies no type filter.
            if (documentos.Any())
            {
                // whereQuery is overwritten by each section before use, so it only ever holds the
                // fragment just built.
                whereQuery = " AND teDocumento_Tipo IN (" + ListaParametros("@listaDocumento", documentos, list) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teDocumentoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion

            #region ESTADOS DOCUMENTOS

            // State codes are ints, so they are written into the text directly. incluiEstados
            // chooses IN or NOT IN: estados 1 and 3 give " AND tbVendas_Cabecalhos.inEstado IN
            // (1,3) ", or NOT IN (1,3) when incluiEstados is false.
            if (estados.Any())
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEstado ";
                whereQuery += incluiEstados == true ? "IN (" : "NOT IN (";

                foreach (int state in estados)
                {
                    whereQuery += string.Format("{0},", state);
                }

                // Removes the trailing comma left by the loop before closing the list; estados is
                // non-empty in this branch, so there is always one to remove.
                whereQuery = whereQuery.Substring(0, whereQuery.Length - 1) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teEstados", whereQuery);
            }
            else
            {
                query = query.Replace("@teEstados", "");
            }

            #endregion

            #region DATAS

            string alteracoesAux = "";
            // Three cases, with DateTime.MinValue meaning unset: execution range plus change date,
            // execution range alone, or no execution filter. With both execution dates and a
            // change date, a row matches when its change stamp starts with that day OR its
            // execution date lies in the range.
            if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue && dataAlteracao > DateTime.MinValue)
            {
                // Builds the ddMMyy text that the update methods write at the start of
                // teAlteracoes: day 5 and month 3 give "0503", followed by the last two digits of
                // a four-digit year.
                alteracoesAux = dataAlteracao.Day.ToString("00") + dataAlteracao.Month.ToString("00") + dataAlteracao.Year.ToString().Substring(2, 2);

                // In SQL Server, SUBSTRING from position 0 with length 7 returns the first six
                // characters, the length of the ddMMyy stamp; LIKE without wildcards then works as
                // an equality test. The parenthesis opened here is closed by the "))" of the
                // @dataExecucaoFim fragment, so the SQL parses only when the template holds the
                // three tokens in this order, and the count query receives them in that order.
                whereQuery = "   AND ( substring(teAlteracoes, 0, 7) like @dataAlteracao ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataAlteracao", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataAlteracao", alteracoesAux));

                // OR joins the change-stamp test to the execution range; in this branch both dates
                // are bound as formatted text.
                whereQuery = "   OR ( tbVendas_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio.ToString("yyyy-MM-dd HH:mm:ss")));

                // Closes both the inner range parenthesis and the outer one opened in the
                // @dataAlteracao fragment.
                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim )) ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim.ToString("yyyy-MM-dd HH:mm:ss")));

            }
            else if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue)
            {
                whereQuery = "   AND  tbVendas_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim));

                // The change-stamp token is cleared here, because this branch adds no change-date
                // condition.
                query = query.Replace("@dataAlteracao", "");
            }
            else
            {
                // If either execution date is missing, all three tokens are cleared even when
                // dataAlteracao is set: the change-date search only runs together with a full
                // execution range.
                query = query.Replace("@dataExecucaoInicio", "");
                query = query.Replace("@dataExecucaoFim", "");
                query = query.Replace("@dataAlteracao", "");
            }

            // Both ends test the start column dhData_Inicio, so a row matches when its start lies
            // between dataInicio and dataFim inclusive; if either end is unset, neither bound
            // applies.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);
            }

            #endregion

            #region DOCUMENTO

            // Zero or a negative number means no filter; the number is bound as its string form.
            if (inDocumento_Numero > 0)
            {
                whereQuery = " AND inDocumento_Numero = @inDocumento_Numero";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inDocumento_Numero", whereQuery);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }

            #endregion

            #region MATRÍCULA
            // Hyphens are removed from both the stored plate and the value, so "AA-12-BB" and
            // "AA12BB" find the same header however it was saved.
            if (!string.IsNullOrEmpty(matricula))
            {
                whereQuery = " AND  Replace(teProcesso, '-', '') = @teProcesso";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teProcesso", whereQuery);
                list.Add(new Connection.ParametrosSql("@teProcesso", matricula.Replace("-", "")));
            }
            else
            {
                query = query.Replace("@teProcesso", "");
            }

            #endregion

            #region NIF
            // The NIF must match exactly; contacto below matches anywhere in the field.
            if (!string.IsNullOrEmpty(nif))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teContribuinte = @teContribuinte";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContribuinte", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContribuinte", nif));
            }
            else
            {
                query = query.Replace("@teContribuinte", "");
            }

            #endregion

            #region CONTACTO
            // The pattern is built on the server from the bound value, so the text is matched
            // anywhere in teContacto; a % or _ inside contacto still acts as a LIKE wildcard.
            if (!string.IsNullOrEmpty(contacto))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teContacto LIKE '%'+@teContacto+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContacto", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContacto", contacto));
            }
            else
            {
                query = query.Replace("@teContacto", "");
            }
            #endregion

            #region ENTIDADE
            // For idEntidade and idCliente, 0 or less means no filter.
            if (idEntidade > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEntidade = @inEntidade";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inEntidade", whereQuery);
                list.Add(new Connection.ParametrosSql("@inEntidade", idEntidade));
            }
            else
            {
                query = query.Replace("@inEntidade", "");
            }
            #endregion

            #region CLIENTE

            if (idCliente > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inCliente = @inCliente";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inCliente", whereQuery);
                list.Add(new Connection.ParametrosSql("@inCliente", idCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }
            #endregion

            #region DOCUMENTO FATURADO
            // Three-state filter with no parameter: true keeps headers with a non-empty
            // teFecho_Tipo, false keeps those with an empty one, and null clears the token. Rows
            // where teFecho_Tipo is NULL match neither true nor false, as SQL comparisons with
            // NULL are never true.
            if (documentoFaturado != null)
            {
                if (documentoFaturado.Value)
                {
                    whereQuery = " AND tbVendas_Cabecalhos.teFecho_Tipo != ''";
                    queryNumeroTotalRegistos += whereQuery;
                }
                else
                {
                    whereQuery = " AND tbVendas_Cabecalhos.teFecho_Tipo = ''";
                    queryNumeroTotalRegistos += whereQuery;
                }
                query = query.Replace("@teFechoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teFechoTipo", "");
            }
            #endregion

            #region FILIAL
            // byFilial is bound as text; null or a value of 0 or less disables the filter.
            if (byFilial != null && byFilial > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.byFilial = @byFilial";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byFilial", whereQuery);
                list.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }
            #endregion

            #region TRABALHOS EFECTUADOS OU RESUMO PROJETO
            // teResumo and meTrabalhos_Efectuar are searched as one concatenated text, with both
            // sides upper-cased (UPPER on the column, ToUpper on the value) so case does not
            // matter even under a case-sensitive collation. CONCAT treats a NULL part as empty, so
            // a NULL teResumo does not hide a match in the other column, and a match can span the
            // join between the two fields.
            if (!string.IsNullOrEmpty(meTrabalhos_Efectuar))
            {
                whereQuery = " AND UPPER(CONCAT(tbVendas_Cabecalhos.teResumo, tbVendas_Cabecalhos.meTrabalhos_Efectuar)) LIKE '%'+@meTrabalhos_Efectuar+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@meTrabalhos_Efectuar", whereQuery);
                list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", meTrabalhos_Efectuar.ToUpper()));
            }
            else
            {
                query = query.Replace("@meTrabalhos_Efectuar", "");
            }

            #endregion

            #region Operador
            // byOperador is int?; a null compares false with > 0, so null and values of 0 or less
            // both skip the filter.
            if (byOperador > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.byOperador = @byOperador";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byOperador", whereQuery);
                list.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }
            else
            {
                query = query.Replace("@byOperador", "");
            }
            #endregion

            #region Codigo Postal
            // Postal code is matched anywhere in teCodigo_Postal; the same pattern is used for the
            // mail below.
            if (!string.IsNullOrEmpty(teCodigo_Postal))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teCodigo_Postal LIKE '%'+@teCodigo_Postal+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teCodigo_Postal", whereQuery);
                list.Add(new Connection.ParametrosSql("@teCodigo_Postal", teCodigo_Postal));
            }
            else
            {
                query = query.Replace("@teCodigo_Postal", "");
            }
            #endregion

            #region Mail
            // The parameter @teEmail is compared against the teMail column.
            if (!string.IsNullOrEmpty(teEmail))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teMail LIKE '%'+@teEmail+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teEmail", whereQuery);
                list.Add(new Connection.ParametrosSql("@teEmail", teEmail));
            }
            else
            {
                query = query.Replace("@teEmail", "");
            }
            #endregion

            #region Preco Min e Max
            // Price bounds do not use a token; they are appended to the end of the template text,
            // which places them after its last condition and before the ORDER BY added below.
            // precoMin and precoMax are int?, so null makes >= 0 false and skips the bound, while
            // 0 is a real bound. The int is written into the text.
            if (precoMin >= 0)
            {
                query += $" AND tbVendas_Cabecalhos.moTotal_Liquido >={precoMin} ";
                queryNumeroTotalRegistos += $" AND tbVendas_Cabecalhos.moTotal_Liquido >={precoMin}  ";
            }
            if (precoMax >= 0)
            {
                query += $" AND tbVendas_Cabecalhos.moTotal_Liquido <={precoMax} ";
                queryNumeroTotalRegistos += $" AND tbVendas_Cabecalhos.moTotal_Liquido <={precoMax}  ";
            }
            #endregion

            #region VARIAS

            // ordemAscendente true takes precedence over campoOrdenacao and sorts by emission date
            // ascending. Otherwise a field and direction that pass OrdenacaoValida are used, and
            // anything else falls back to newest emission date first.
            if (ordemAscendente != null && ordemAscendente == true)
            {
                query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao ASC";
            }
            else
            {
                if (!string.IsNullOrEmpty(campoOrdenacao) && !string.IsNullOrEmpty(ordenacao) && OrdenacaoValida(campoOrdenacao, ordenacao))
                {
                    // The field is prefixed with tbVendas_Cabecalhos., so it must name a column of
                    // that table. The direction is appended as the caller passed it, not the
                    // trimmed copy that was checked; extra spaces do not change the SQL.
                    query += " ORDER BY tbVendas_Cabecalhos." + campoOrdenacao + " " + ordenacao + " ";
                }
                else
                {
                    query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao DESC ";
                }
            }

            #endregion

            #region PAGINAÇÃO
            // pagina is 1-based for callers and becomes 0-based before binding: page 3 with 20 per
            // page gives OFFSET 2*20 = 40 rows and FETCH 20. OFFSET/FETCH relies on the ORDER BY
            // appended just above. Unless both values are positive, every matching row is returned
            // and totalPaginas is 1 without running the count.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina -= 1;
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                list.Add(new Connection.ParametrosSql("@pagina", pagina));
                list.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));

                // The count runs only when paging. Decimal division keeps the fraction so Ceiling
                // rounds up: 45 rows at 20 per page give 2.25, so 3 pages, and 0 rows give 0
                // pages.
                decimal numeroTotalRegistos = decimal.Parse(coneccao.GetValor(queryNumeroTotalRegistos, list));
                totalPaginas = (int)Math.Ceiling(numeroTotalRegistos / registosPPagina);
            }
            else
            {
                totalPaginas = 1;
            }

            #endregion

            #endregion

            // Each row of the first result table is passed to the tbVendas_Cabecalhos_Model
            // constructor, so the template's SELECT must supply the columns that constructor
            // reads.
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }


        #endregion
        #region DevolveRegistosEncomendasSites
        /// <summary>
        /// Método que devolve a lista de devolveRegistosEncomendasSites
        /// </summary>
        /// <param name="idEntidade"></param>
        /// <param name="idCliente"></param>
        /// <param name="byFilial"></param>
        /// <param name="documentos"></param>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <param name="inDocumento_Numero"></param>
        /// <param name="pagina"></param>
        /// <param name="registosPPagina"></param>
        /// <param name="totalPaginas"></param>
        /// <param name="ordenacao"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosEncomendasSites(int idEntidade, int? idCliente, int? byFilial, List<string> documentos, DateTime? dataInicio, DateTime? dataFim, int? inDocumento_Numero, int? pagina, int? registosPPagina, out int totalPaginas, string ordenacao, string ficheiro)
        {
            #region PROJETO

            // Fills the same template with fewer filters: document types, service start dates,
            // number, entity, client and branch. Every other token it knows is cleared so none
            // reaches the server. Its count query has no tbViaturas join.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);

            // The count query receives the same fragments as the page query, section by section.
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE inDocumento_Numero > 0 ";

            #region TIPODOCUMENTO
            if (documentos.Any())
            {
                whereQuery = " AND teDocumento_Tipo IN (" + ListaParametros("@listaDocumento", documentos, list) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teDocumentoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            // These four tokens never get a filter in this method and are cleared right after the
            // type filter.
            query = query.Replace("@teEstados", "");
            query = query.Replace("@dataExecucaoInicio", "");
            query = query.Replace("@dataExecucaoFim", "");
            query = query.Replace("@dataAlteracao", "");
            #endregion
            #region DATAS
            // Both nullable dates must be present and different from DateTime.MinValue; they are
            // then bound as they are, with no formatting.
            if (dataInicio != null && dataInicio != DateTime.MinValue && dataFim != null && dataFim != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);
            }
            #endregion
            #region NUMERO
            // inDocumento_Numero is int?; null compares false with > 0 and skips the filter.
            if (inDocumento_Numero > 0)
            {
                whereQuery = " AND inDocumento_Numero = @inDocumento_Numero";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inDocumento_Numero", whereQuery);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }
            #endregion
            // Plate, NIF and contact are not filtered here, so their tokens are emptied.
            query = query.Replace("@teProcesso", "");
            query = query.Replace("@teContribuinte", "");
            query = query.Replace("@teContacto", "");
            #region ENTIDADE
            if (idEntidade > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEntidade = @inEntidade";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inEntidade", whereQuery);
                list.Add(new Connection.ParametrosSql("@inEntidade", idEntidade));
            }
            else
            {
                query = query.Replace("@inEntidade", "");
            }
            #endregion
            #region CLIENTE
            // idCliente is int?, so null skips the filter just as 0 does; idEntidade above is a
            // plain int.
            if (idCliente > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inCliente = @inCliente";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inCliente", whereQuery);
                list.Add(new Connection.ParametrosSql("@inCliente", idCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }
            #endregion
            // No invoiced or not-invoiced filter in this method.
            query = query.Replace("@teFechoTipo", "");
            #region FILIAL
            if (byFilial != null && byFilial > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.byFilial = @byFilial";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byFilial", whereQuery);
                list.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }
            #endregion
            // Work text, operator, postal code and mail tokens are cleared, leaving no token of
            // the shared template set in the SQL.
            query = query.Replace("@meTrabalhos_Efectuar", "");
            query = query.Replace("@byOperador", "");
            query = query.Replace("@teCodigo_Postal", "");
            query = query.Replace("@teEmail", "");
            #region VARIAS
            // Only the exact, case-sensitive string "ASC" sorts oldest first; null, "asc" or any
            // other text sorts by emission date descending.
            if (ordenacao != null && ordenacao == "ASC")
            {
                query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao ASC";
            }
            else
            {
                query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao DESC ";
            }
            #endregion
            #region PAGINAÇÃO
            // pagina and registosPPagina are int?; the > 0 tests are false for null, and pagina -=
            // 1 keeps the value nullable. Page 2 with 10 per page gives OFFSET 10 and FETCH 10.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina -= 1;
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                list.Add(new Connection.ParametrosSql("@pagina", pagina));
                list.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));

                decimal numeroTotalRegistos = decimal.Parse(coneccao.GetValor(queryNumeroTotalRegistos, list));
                // The cast unwraps registosPPagina, which is known to be positive here; the
                // decimal division then rounds up as in DevolveRegistos.
                totalPaginas = (int)Math.Ceiling(numeroTotalRegistos / (int)registosPPagina);
            }
            else
            {
                totalPaginas = 1;
            }

            #endregion
            #endregion

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }
        #endregion
        #region DevolveRegistosTotalRegistos
        /// <summary>
        /// devolve todos os registos que obecedeçam aos parãmentros passados
        /// </summary>
        /// <param name="estados">Lista dos estados</param>
        /// <param name="incluiEstados">Search if include or not include estados passados</param>
        /// <param name="documentos">Lista documentos</param>
        /// <param name="dataExecucaoInicio">Data minimo execução</param>
        /// <param name="dataExecucaoFim">Data maximo execução</param>
        /// <param name="dataAlteracao">Data alteração(1ª posição sigla utilizador)</param>
        /// <param name="dataInicio">Data Inicio prestação do serviço</param>
        /// <param name="dataFim">Data Fim prestação do serviço</param>
        /// <param name="inDocumento_Numero">Número do documento</param>
        /// <param name="matricula">Matricula do documento</param>
        /// <param name="ficheiro">Nome do ficheiro que contem a query que vamos usar</param>
        /// <param name="pagina">numero da página</param>
        /// <param name="registosPPagina">Número de registo por página</param>
        /// <param name="totalRegistos">Numero total de registos</param>
        /// <param name="nif"></param>
        /// <param name="contacto"></param>
        /// <param name="idEntidade"></param>
        /// <param name="idCliente"></param>
        /// <param name="documentoFaturado"></param>
        /// <param name="byFilial"></param>
        /// <param name="ordemAscendente"></param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosTotalRegistos(List<int> estados, bool incluiEstados, List<string> documentos, DateTime dataExecucaoInicio, DateTime dataExecucaoFim, DateTime dataAlteracao, DateTime dataInicio, DateTime dataFim, int inDocumento_Numero, string matricula, string ficheiro, int pagina, int registosPPagina, out int totalRegistos, string nif, string contacto, int idEntidade, int idCliente, bool? documentoFaturado, int? byFilial, bool? ordemAscendente, string meTrabalhos_Efectuar, int? byOperador, string teCodigo_Postal, string teEmail, int? precoMin, int? precoMax, string campoOrdenacao, string ordenacao)
        {
            #region PROJECTO

            // Same filters, ordering and paging as DevolveRegistos; only the out value differs,
            // holding the number of matching rows instead of a number of pages.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos LEFT JOIN tbViaturas ON teProcesso = tbViaturas.teMatricula WHERE inDocumento_Numero > 0 ";

            #region TIPOS DOCUMENTO

            // Types are bound as @listaDocumento0..n exactly as in DevolveRegistos.
            if (documentos.Any())
            {
                whereQuery = " AND teDocumento_Tipo IN (" + ListaParametros("@listaDocumento", documentos, list) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teDocumentoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion

            #region ESTADOS DOCUMENTOS

            // incluiEstados picks IN or NOT IN; the codes are written into the text.
            if (estados.Any())
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEstado ";
                whereQuery += incluiEstados == true ? "IN (" : "NOT IN (";

                foreach (int state in estados)
                {
                    whereQuery += string.Format("{0},", state);
                }

                whereQuery = whereQuery.Substring(0, whereQuery.Length - 1) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teEstados", whereQuery);
            }
            else
            {
                query = query.Replace("@teEstados", "");
            }

            #endregion

            #region DATAS

            string alteracoesAux = "";
            // Same three date cases as DevolveRegistos: change date OR execution range, execution
            // range alone, or nothing.
            if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue && dataAlteracao > DateTime.MinValue)
            {
                alteracoesAux = dataAlteracao.Day.ToString("00") + dataAlteracao.Month.ToString("00") + dataAlteracao.Year.ToString().Substring(2, 2);

                // The opening parenthesis here is closed by the "))" of the @dataExecucaoFim
                // fragment two steps below.
                whereQuery = "   AND ( substring(teAlteracoes, 0, 7) like @dataAlteracao ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataAlteracao", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataAlteracao", alteracoesAux));

                whereQuery = "   OR ( tbVendas_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio.ToString("yyyy-MM-dd HH:mm:ss")));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim )) ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim.ToString("yyyy-MM-dd HH:mm:ss")));

            }
            else if (dataExecucaoInicio > DateTime.MinValue && dataExecucaoFim > DateTime.MinValue)
            {
                whereQuery = "   AND  tbVendas_Cabecalhos.dhdata_Execucao>= @dataExecucaoInicio ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoInicio", dataExecucaoInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Execucao<= @dataExecucaoFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataExecucaoFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataExecucaoFim", dataExecucaoFim));

                query = query.Replace("@dataAlteracao", "");
            }
            else
            {
                query = query.Replace("@dataExecucaoInicio", "");
                query = query.Replace("@dataExecucaoFim", "");
                query = query.Replace("@dataAlteracao", "");
            }

            // Both bounds test dhData_Inicio, as in DevolveRegistos.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);
            }

            #endregion

            #region DOCUMENTO

            if (inDocumento_Numero > 0)
            {
                whereQuery = " AND inDocumento_Numero = @inDocumento_Numero";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inDocumento_Numero", whereQuery);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }

            #endregion

            #region MATRÍCULA
            if (!string.IsNullOrEmpty(matricula))
            {
                whereQuery = " AND  Replace(teProcesso, '-', '') = @teProcesso";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teProcesso", whereQuery);
                list.Add(new Connection.ParametrosSql("@teProcesso", matricula.Replace("-", "")));
            }
            else
            {
                query = query.Replace("@teProcesso", "");
            }

            #endregion

            #region NIF
            if (!string.IsNullOrEmpty(nif))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teContribuinte = @teContribuinte";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContribuinte", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContribuinte", nif));
            }
            else
            {
                query = query.Replace("@teContribuinte", "");
            }

            #endregion

            #region CONTACTO
            if (!string.IsNullOrEmpty(contacto))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teContacto LIKE '%'+@teContacto+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContacto", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContacto", contacto));
            }
            else
            {
                query = query.Replace("@teContacto", "");
            }
            #endregion

            #region ENTIDADE
            if (idEntidade > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEntidade = @inEntidade";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inEntidade", whereQuery);
                list.Add(new Connection.ParametrosSql("@inEntidade", idEntidade));
            }
            else
            {
                query = query.Replace("@inEntidade", "");
            }
            #endregion

            #region CLIENTE

            if (idCliente > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.inCliente = @inCliente";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inCliente", whereQuery);
                list.Add(new Connection.ParametrosSql("@inCliente", idCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }
            #endregion

            #region DOCUMENTO FATURADO
            // true keeps headers with a non-empty teFecho_Tipo, false those with an empty one;
            // NULL values match neither.
            if (documentoFaturado != null)
            {
                if (documentoFaturado.Value)
                {
                    whereQuery = " AND tbVendas_Cabecalhos.teFecho_Tipo != ''";
                    queryNumeroTotalRegistos += whereQuery;
                }
                else
                {
                    whereQuery = " AND tbVendas_Cabecalhos.teFecho_Tipo = ''";
                    queryNumeroTotalRegistos += whereQuery;
                }
                query = query.Replace("@teFechoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teFechoTipo", "");
            }
            #endregion

            #region FILIAL
            if (byFilial != null && byFilial > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.byFilial = @byFilial";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byFilial", whereQuery);
                list.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }
            #endregion

            #region TRABALHOS EFECTUADOS OU RESUMO PROJETO
            // The search text is upper-cased on both sides and matched against teResumo and
            // meTrabalhos_Efectuar concatenated.
            if (!string.IsNullOrEmpty(meTrabalhos_Efectuar))
            {
                whereQuery = " AND UPPER(CONCAT(tbVendas_Cabecalhos.teResumo, tbVendas_Cabecalhos.meTrabalhos_Efectuar)) LIKE '%'+@meTrabalhos_Efectuar+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@meTrabalhos_Efectuar", whereQuery);
                list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", meTrabalhos_Efectuar.ToUpper()));
            }
            else
            {
                query = query.Replace("@meTrabalhos_Efectuar", "");
            }

            #endregion

            #region Operador
            if (byOperador > 0)
            {
                whereQuery = " AND tbVendas_Cabecalhos.byOperador = @byOperador";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byOperador", whereQuery);
                list.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }
            else
            {
                query = query.Replace("@byOperador", "");
            }
            #endregion

            #region Codigo Postal
            if (!string.IsNullOrEmpty(teCodigo_Postal))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teCodigo_Postal LIKE '%'+@teCodigo_Postal+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teCodigo_Postal", whereQuery);
                list.Add(new Connection.ParametrosSql("@teCodigo_Postal", teCodigo_Postal));
            }
            else
            {
                query = query.Replace("@teCodigo_Postal", "");
            }
            #endregion

            #region Mail
            if (!string.IsNullOrEmpty(teEmail))
            {
                whereQuery = " AND tbVendas_Cabecalhos.teMail LIKE '%'+@teEmail+'%'";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teEmail", whereQuery);
                list.Add(new Connection.ParametrosSql("@teEmail", teEmail));
            }
            else
            {
                query = query.Replace("@teEmail", "");
            }
            #endregion

            #region Preco Min e Max
            // Appended after the template like in DevolveRegistos; null bounds are skipped and 0
            // counts as a bound.
            if (precoMin >= 0)
            {
                query += $" AND tbVendas_Cabecalhos.moTotal_Liquido >={precoMin} ";
                queryNumeroTotalRegistos += $" AND tbVendas_Cabecalhos.moTotal_Liquido >={precoMin}  ";
            }
            if (precoMax >= 0)
            {
                query += $" AND tbVendas_Cabecalhos.moTotal_Liquido <={precoMax} ";
                queryNumeroTotalRegistos += $" AND tbVendas_Cabecalhos.moTotal_Liquido <={precoMax}  ";
            }
            #endregion

            #region VARIAS

            // ordemAscendente true takes precedence; otherwise a validated field and direction,
            // else newest emission first.
            if (ordemAscendente != null && ordemAscendente == true)
            {
                query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao ASC";
            }
            else
            {
                if (!string.IsNullOrEmpty(campoOrdenacao) && !string.IsNullOrEmpty(ordenacao) && OrdenacaoValida(campoOrdenacao, ordenacao))
                {
                    query += " ORDER BY tbVendas_Cabecalhos." + campoOrdenacao + " " + ordenacao + " ";
                }
                else
                {
                    query += " ORDER BY tbVendas_Cabecalhos.dhData_Emissao DESC ";
                }
            }

            #endregion

            #region PAGINAÇÃO
            // The 1-based page becomes a 0-based OFFSET multiplier, as in DevolveRegistos.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina -= 1;
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                list.Add(new Connection.ParametrosSql("@pagina", pagina));
                list.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));

                // Parsed as int and returned as is: 45 matching rows give 45 whatever the page
                // size.
                totalRegistos = int.Parse(coneccao.GetValor(queryNumeroTotalRegistos, list));

            }
            else
            {
                // Without paging no count runs, and totalRegistos is set to 1 whatever the number
                // of rows returned.
                totalRegistos = 1;
            }

            #endregion

            #endregion

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }
        #endregion
        #region DevolveRegistosV2
        /// <summary>
        /// devolve todos os registos que obecedeçam aos parãmentros passados V2 - retirar parametros com lg desnecessário para poder ser reutilizadoo com maior consistencia no módulo de ofimáticas
        /// </summary>
        /// <param name="documento">Tipo de documento</param>
        /// <param name="dataEmissaoInicio">Data minima de emissão</param>
        /// <param name="dataEmissaoFim">Data maxima de emissão</param>
        /// <param name="matricula">Matricula do documento</param>
        /// <param name="ficheiro">Nome do ficheiro que contem a query que vamos usar</param>
        /// <param name="pagina">numero da página</param>
        /// <param name="registosPPagina">Número de registo por página</param>
        /// <param name="totalRegistos">Numero total de registos</param>
        /// <param name="byFilial"></param>
        /// <param name="cliente">nif ou nome do cliente</param>
        /// <param name="idEstado"></param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosV2(string documento, DateTime dataEmissaoInicio, DateTime dataEmissaoFim, string matricula, string ficheiro, int pagina, int registosPPagina, out int totalRegistos, int? byFilial, string cliente, int? idEstado)
        {
            #region PROJECTO

            // Fills the shared template with a smaller filter set: one document type, an
            // emission-date range, plate, branch, client text and one state; every other token is
            // cleared. Unlike DevolveRegistos, the count runs whether or not a page is requested.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos LEFT JOIN tbViaturas ON teProcesso = tbViaturas.teMatricula WHERE inDocumento_Numero > 0 ";

            #region TIPOS DOCUMENTO

            if (!string.IsNullOrEmpty(documento))
            {
                // Here @teDocumentoTipo is both the token and the parameter name: after Replace,
                // the template holds the fragment, whose @teDocumentoTipo is the bound value. The
                // same token-as-parameter pattern holds for @teProcesso, @byFilial,
                // @teContribuinte and @teEstados below.
                whereQuery = " AND teDocumento_Tipo=@teDocumentoTipo";

                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teDocumentoTipo", whereQuery);
                list.Add(new Connection.ParametrosSql("@teDocumentoTipo", documento));
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion
            #region DATAS
            // Emission dates are widened to whole days whatever times were passed: the start
            // becomes its date at 00:00:00 and the end its date at 23:59:59, so a one-day range
            // covers that day up to its last whole second. These fragments fill the template's
            // @dataInicio and @dataFim slots, although they test dhData_Emissao.
            if (dataEmissaoInicio != DateTime.MinValue && dataEmissaoFim != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Emissao >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataEmissaoInicio.ToString("yyyy-MM-dd") + " 00:00:00"));

                whereQuery = "   AND tbVendas_Cabecalhos.dhData_Emissao <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataEmissaoFim.ToString("yyyy-MM-dd") + " 23:59:59"));
            }
            else
            {
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);
            }
            #endregion

            #region MATRÍCULA
            if (!string.IsNullOrEmpty(matricula))
            {
                whereQuery = " AND  Replace(teProcesso, '-', '') = @teProcesso";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teProcesso", whereQuery);
                list.Add(new Connection.ParametrosSql("@teProcesso", matricula.Replace("-", "")));
            }
            else
            {
                query = query.Replace("@teProcesso", "");
            }

            #endregion

            #region FILIAL

            // byFilial is bound as an int? here, not as text as in the other list methods.
            if (byFilial != null && byFilial > 0)

            {
                whereQuery = " AND  tbVendas_Cabecalhos.byFilial = @byFilial";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byFilial", whereQuery);
                list.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }
            #endregion

            #region NIF
            // One bound value is compared with the NIF exactly and searched anywhere in the name.
            if (!string.IsNullOrEmpty(cliente))
            {
                whereQuery = " AND  (tbVendas_Cabecalhos.teContribuinte = @teContribuinte OR tbVendas_Cabecalhos.teNome LIKE '%'+@teContribuinte+'%')";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContribuinte", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContribuinte", cliente));
            }
            else
            {
                query = query.Replace("@teContribuinte", "");
            }

            #endregion

            #region Estado
            // Filters on a single state bound as a parameter; null or 0 means any state.
            if (idEstado != null && idEstado > 0)
            {
                whereQuery = " AND  tbVendas_Cabecalhos.inEstado = @teEstados";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teEstados", whereQuery);
                list.Add(new Connection.ParametrosSql("@teEstados", idEstado));
            }
            else
            {
                query = query.Replace("@teEstados", "");
            }
            #endregion

            // Tokens this method does not filter on are cleared so no placeholder of the template
            // is left in the SQL.
            query = query.Replace("@dataAlteracao", "");
            query = query.Replace("@inDocumento_Numero", "");
            query = query.Replace("@teContacto", "");
            query = query.Replace("@dataExecucaoInicio", "");
            query = query.Replace("@dataExecucaoFim", "");
            query = query.Replace("@inEntidade", "");
            query = query.Replace("@inCliente", "");
            query = query.Replace("@teFechoTipo", "");
            query = query.Replace("@meTrabalhos_Efectuar", "");
            query = query.Replace("@byOperador", "");
            query = query.Replace("@teCodigo_Postal", "");
            query = query.Replace("@teEmail", "");
            #region VARIAS
            // Highest document number first, with emission date as tie-breaker; callers cannot
            // choose the order here.
            query += " ORDER BY tbVendas_Cabecalhos.inDocumento_Numero DESC,tbVendas_Cabecalhos.dhData_Emissao DESC";
            #endregion

            #region PAGINAÇÃO
            // Paging only adds OFFSET/FETCH; unlike DevolveRegistos, the count is not tied to this
            // branch.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina -= 1;
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                list.Add(new Connection.ParametrosSql("@pagina", pagina));
                list.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));

            }

            #endregion

            #endregion
            // Runs for every call, paged or not, and returns the raw number of matching rows.
            totalRegistos = int.Parse(coneccao.GetValor(queryNumeroTotalRegistos, list));
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }
        #endregion
        #region DevolveRegistosOrs
        /// <summary>
        /// devolve todos os registos que obecedeçam aos parãmentros passados V2 - retirar parametros com lg desnecessário para poder ser reutilizadoo com maior consistencia no módulo de ofimáticas
        /// </summary>
        /// <param name="documentos">Lista documentos</param>
        /// <param name="dataEntradaInicio">Data minima de entrada</param>
        /// <param name="dataEntradaFim">Data maxima de entrada</param>
        /// <param name="inDocumento_Numero">Número do documento</param>
        /// <param name="matricula">Matricula do documento</param>
        /// <param name="cliente">nif, telefone ou nome do cliente</param>
        /// <param name="ficheiro">Nome do ficheiro que contem a query que vamos usar</param>
        /// <param name="pagina">numero da página</param>
        /// <param name="registosPPagina">Número de registo por página</param>
        /// <param name="byFilial"></param>
        /// <param name="totalRegistos">Numero total de registos</param>
        /// <param name="trabalhosEfetuar">resumo ou trabalhos a efetuar</param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistosOrs(List<string> documentos, DateTime dataEntradaInicio, DateTime dataEntradaFim, int inDocumento_Numero, string matricula, string cliente, string ficheiro, int pagina, int registosPPagina, int? byFilial, out int totalRegistos, string trabalhosEfetuar)
        {
            #region PROJECTO

            // Fills the shared template for entry-date searches: start-date range, document
            // number, plate, client by NIF, phone or name, work text and branch. Tokens it never
            // filters on are cleared first, before any filter is built.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos LEFT JOIN tbViaturas ON teProcesso = tbViaturas.teMatricula WHERE inDocumento_Numero > 0 ";

            #region TIPOS DOCUMENTO

            // Types are bound as @listaDocumento0..n; an empty list removes the type filter.
            if (documentos.Any())
            {
                whereQuery = " AND teDocumento_Tipo IN (" + ListaParametros("@listaDocumento", documentos, list) + ") ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teDocumentoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion

            query = query.Replace("@teEstados", "");
            query = query.Replace("@dataExecucaoInicio", "");
            query = query.Replace("@dataExecucaoFim", "");
            query = query.Replace("@dataAlteracao", "");
            query = query.Replace("@teContacto", "");
            query = query.Replace("@inEntidade", "");
            query = query.Replace("@inCliente", "");
            query = query.Replace("@teFechoTipo", "");
            query = query.Replace("@byOperador", "");
            query = query.Replace("@teCodigo_Postal", "");
            query = query.Replace("@teEmail", "");
            #region DATAS
            // Four cases: both ends give a closed range on dhData_Inicio, only a start leaves the
            // upper end open, only an end leaves the lower end open, and neither gives no date
            // filter. In each case both @dataInicio and @dataFim are consumed exactly once.
            if (dataEntradaInicio != DateTime.MinValue && dataEntradaFim != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataEntradaInicio));

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataEntradaFim));
            }
            else if (dataEntradaInicio != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio >= @dataInicio";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataInicio", dataEntradaInicio));

                query = query.Replace("@dataFim", string.Empty);
            }
            else if (dataEntradaFim != DateTime.MinValue)
            {
                query = query.Replace("@dataInicio", string.Empty);

                whereQuery = "   AND tbVendas_Cabecalhos.dhdata_Inicio <= @dataFim  ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataFim", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataFim", dataEntradaFim));
            }
            else
            {
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);
            }
            #endregion

            #region DOCUMENTO

            // Zero or less means no number filter.
            if (inDocumento_Numero > 0)
            {
                whereQuery = " AND inDocumento_Numero = @inDocumento_Numero";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@inDocumento_Numero", whereQuery);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }

            #endregion

            #region MATRÍCULA
            if (!string.IsNullOrEmpty(matricula))
            {
                whereQuery = " AND  Replace(teProcesso, '-', '') = @teProcesso";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teProcesso", whereQuery);
                list.Add(new Connection.ParametrosSql("@teProcesso", matricula.Replace("-", "")));
            }
            else
            {
                query = query.Replace("@teProcesso", "");
            }

            #endregion

            #region NIF & telefone
            if (!string.IsNullOrEmpty(cliente))
            {
                // One bound value is compared with the NIF and with teTelefone exactly, and
                // searched anywhere in the name.
                whereQuery = " AND (tbVendas_Cabecalhos.teContribuinte = @teContribuinte OR tbVendas_Cabecalhos.teTelefone = @teContribuinte OR tbVendas_Cabecalhos.teNome LIKE '%'+@teContribuinte+'%')";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@teContribuinte", whereQuery);
                list.Add(new Connection.ParametrosSql("@teContribuinte", cliente));
            }
            else
            {
                query = query.Replace("@teContribuinte", "");
            }

            #endregion

            #region trabalhoEfetuar
            if (!string.IsNullOrEmpty(trabalhosEfetuar))
            {
                // Each column is searched on its own, with no upper-casing, so whether case
                // matters depends on the column collation, unlike the UPPER search in
                // DevolveRegistos.
                whereQuery = " AND (tbVendas_Cabecalhos.teResumo LIKE '%'+@meTrabalhos_Efectuar+'%' OR tbVendas_Cabecalhos.meTrabalhos_Efectuar LIKE '%'+@meTrabalhos_Efectuar+'%') ";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@meTrabalhos_Efectuar", whereQuery);
                list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", trabalhosEfetuar));
            }
            else
            {
                query = query.Replace("@meTrabalhos_Efectuar", "");
            }
            #endregion

            #region FILIAL

            // byFilial is bound as text; null or 0 disables it.
            if (byFilial != null && byFilial > 0)
            {
                whereQuery = " AND  tbVendas_Cabecalhos.byFilial = @byFilial";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@byFilial", whereQuery);
                list.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }
            #endregion

            #region VARIAS
            // Most recent start date first; there is no caller-chosen order.
            query += " ORDER BY tbVendas_Cabecalhos.dhData_Inicio DESC";
            #endregion

            #region PAGINAÇÃO
            // The 1-based page is turned into an OFFSET multiplier as in the other list methods.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina -= 1;
                query += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                list.Add(new Connection.ParametrosSql("@pagina", pagina));
                list.Add(new Connection.ParametrosSql("@numeroRegistos", registosPPagina));
            }

            #endregion

            #endregion

            // The count runs for every call and returns the raw number of matching rows.
            totalRegistos = int.Parse(coneccao.GetValor(queryNumeroTotalRegistos, list));

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }

        #endregion
        #region DevolveRegistoTipoNrDoc
        /// <summary>
        /// Devolve o registo por tipo e número
        /// </summary>
        /// <param name="documento">Tipo Documento</param>
        /// <param name="inDocumento_Numero">nr documento</param>
        /// <param name="ficheiro">caminho do ficheiro</param>
        /// <returns></returns>
        public tbVendas_Cabecalhos_Model DevolveRegistoTipoNrDoc(string documento, int inDocumento_Numero, string ficheiro)
        {
            #region PROJETO

            // Looks up one header by type and number through the shared template. Both filters are
            // optional, every other token is cleared, and no ORDER BY or paging is added. The
            // first mapped row is returned, or null when nothing matches; if a key is left out,
            // several rows may match and the first comes back in whatever order the template
            // gives.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);

            #region TIPOS DOCUMENTO

            // The token doubles as the parameter name, as in DevolveRegistosV2.
            if (!string.IsNullOrEmpty(documento))
            {
                whereQuery = " AND teDocumento_Tipo=@teDocumentoTipo";

                query = query.Replace("@teDocumentoTipo", whereQuery);
                list.Add(new Connection.ParametrosSql("@teDocumentoTipo", documento));
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion

            #region DOCUMENTO

            if (inDocumento_Numero > 0)
            {
                whereQuery = " AND inDocumento_Numero = @inDocumento_Numero";
                query = query.Replace("@inDocumento_Numero", whereQuery);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }

            #endregion

            #region DATAS

                // No date filter for a single lookup; both date tokens are emptied.
                query = query.Replace("@dataInicio", string.Empty);
                query = query.Replace("@dataFim", string.Empty);

            #endregion
            // All remaining tokens are cleared so no placeholder reaches the server.
            query = query.Replace("@teEstados", "");
            query = query.Replace("@dataAlteracao", "");
            query = query.Replace("@teProcesso", "");
            query = query.Replace("@teContribuinte", "");
            query = query.Replace("@teContacto", "");
            query = query.Replace("@dataExecucaoInicio", "");
            query = query.Replace("@dataExecucaoFim", "");
            query = query.Replace("@inEntidade", "");
            query = query.Replace("@inCliente", "");
            query = query.Replace("@teFechoTipo", "");
            query = query.Replace("@byFilial", "");
            query = query.Replace("@meTrabalhos_Efectuar", "");
            query = query.Replace("@byOperador", "");
            query = query.Replace("@teCodigo_Postal", "");
            query = query.Replace("@teEmail", "");
            
            #endregion

            // FirstOrDefault on a reference type gives null for an empty result.
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).FirstOrDefault();
        }

        #endregion
        #region VerificaExisteDocumentoFecho
        /// <summary>
        /// verifica se existe o documento fecho
        /// </summary>
        /// <param name="tipoDoc">tipo documento</param>
        /// <param name="tipoDocFecho">tipo documento a pesquisar</param>
        /// <param name="nrDocFecho">nr documenot a pesquisar</param>
        /// <returns></returns>
        public bool VerificaExisteDocumentoFecho(string tipoDoc, string tipoDocFecho, int nrDocFecho)
        {
            // Counts headers of type tipoDoc that point to the given closing document through
            // teFecho_Tipo and inFecho_Numero; more than zero means the link exists.
            string query = "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo=@teDocumentoTipo AND teFecho_Tipo=@teFechoTipo AND inFecho_Numero=@inFechoNumero";
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@teDocumentoTipo", tipoDoc),
                new Connection.ParametrosSql("@teFechoTipo", tipoDocFecho),
                new Connection.ParametrosSql("@inFechoNumero", nrDocFecho.ToString())
            };

            // Reads the COUNT(*) value from the first cell of the first row of GetRegistos' result
            // rather than through GetValor.
            return int.Parse(coneccao.GetRegistos(query, list).Tables[0].Rows[0].ItemArray[0].ToString()) > 0;
        }

        #endregion
        #region AdicionaRegisto
        /// <summary>
        /// Adiciona um registo a tabela tbVendas_Cabecalhos
        /// </summary>
        /// <param name="modelo">Modelo tbVendas_Cabecalhos</param>
        /// <param name="trataNulos">trata nulls, default true</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool AdicionaRegisto(tbVendas_Cabecalhos_Model modelo, bool trataNulos, out string saiMensagem)
        {
            // Writes one full header row. The column list and the VALUES list are positional: the
            // column at position n gets the value at position n. A new field therefore needs a
            // column entry, a VALUES entry at the same position and a parameter below; a different
            // count makes the INSERT fail, and a different order stores values in the wrong
            // columns.
            saiMensagem = "tbVendas_Cabecalhos_Dal.AdicionaRegisto - 0";
            #region PROJETO

            StringBuilder query = new StringBuilder();

            // The padding spaces inside each literal keep words apart, because StringBuilder adds
            // no separators between appends.
            query.Append("INSERT INTO tbVendas_Cabecalhos             ");
            query.Append("(                                           ");
            query.Append("   teDocumento_Tipo                         ");
            query.Append("   ,inDocumento_Numero                      ");
            query.Append("   ,byTipo                                  ");
            query.Append("   ,dhData_Emissao                          ");
            query.Append("   ,dhData_Vencimento                       ");
            query.Append("   ,inEntidade                              ");
            query.Append("   ,teNome                                  ");
            query.Append("   ,teMorada                                ");
            query.Append("   ,teLocalidade                            ");
            query.Append("   ,teCodigo_Postal                         ");
            query.Append("   ,teContribuinte                          ");
            query.Append("   ,inCliente                               ");
            query.Append("   ,byVendedor                              ");
            query.Append("   ,byCondicao_Pagamento                    ");
            query.Append("   ,byOperador                              ");
            query.Append("   ,byMoeda                                 ");
            query.Append("   ,teEncomenda                             ");
            query.Append("   ,teRequisicao                            ");
            query.Append("   ,nuDesconto_Comercial                    ");
            query.Append("   ,moTotal_Mercadoria                      ");
            query.Append("   ,moTotal_Desconto                        ");
            query.Append("   ,moTotal_Descontado                      ");
            query.Append("   ,moTotal_Iva                             ");
            query.Append("   ,moTotal_Liquido                         ");
            query.Append("   ,moTotal_Portes                          ");
            query.Append("   ,moTotal_Iva_Portes                      ");
            query.Append("   ,moTotal_Servicos_Internos               ");
            query.Append("   ,moTotal_Servicos_Externos               ");
            query.Append("   ,meObservacoes                           ");
            query.Append("   ,byExpedicao                             ");
            query.Append("   ,teLocal_Carga                           ");
            query.Append("   ,dhData_Carga                            ");
            query.Append("   ,dhHora_Carga                            ");
            query.Append("   ,teLocal_Descarga                        ");
            query.Append("   ,dhData_Descarga                         ");
            query.Append("   ,dhHora_Descarga                         ");
            query.Append("   ,meMensagem                              ");
            query.Append("   ,loImprime                               ");
            query.Append("   ,meRosto                                 ");
            query.Append("   ,meGarantia                              ");
            query.Append("   ,byRubrica                               ");
            query.Append("   ,loLiquidado                             ");
            query.Append("   ,dhData_Liquidacao                       ");
            query.Append("   ,inTesouraria_Numero                     ");
            query.Append("   ,teAlteracoes                            ");
            query.Append("   ,byFilial                                ");
            query.Append("   ,meTrabalhos_Efectuar                    ");
            query.Append("   ,teProcesso                              ");
            query.Append("   ,teQuilometros                           ");
            query.Append("   ,dhData_Inicio                           ");
            query.Append("   ,dhData_Fim                              ");
            query.Append("   ,teContacto                              ");
            query.Append("   ,teFecho_Tipo                            ");
            query.Append("   ,inFecho_Numero                          ");
            query.Append("   ,byArmazem                               ");
            query.Append("   ,teExpedicao_Descricao                   ");
            query.Append("   ,loStock_Confirmado                      ");
            query.Append("   ,dhData_Execucao                         ");
            query.Append("   ,inProduzido                             ");
            query.Append("   ,loProducao_Terminada                    ");
            query.Append("   ,loTransporte_Imprime                    ");
            query.Append("   ,moRetencao                              ");
            query.Append("   ,moAcerto                                ");
            query.Append("   ,inEstado                                ");
            query.Append("   ,inExportacao                            ");
            query.Append("   ,teParametros_Sinistro                   ");
            query.Append("   ,dhData_Sinistro                         ");
            query.Append("   ,dhHora_Sinistro                         ");
            query.Append("   ,teCausa_Sinistro                        ");
            query.Append("   ,meLocal_Sinistro                        ");
            query.Append("   ,meDescricao_Sinistro                    ");
            query.Append("   ,teLocal_Reparacao                       ");
            query.Append("   ,dhData_Prevista_Reparacao               ");
            query.Append("   ,dhHora_Prevista_Reparacao               ");
            query.Append("   ,teReferencia_Vidro                      ");
            query.Append("   ,moReferencia_Vidro_Valor                ");
            query.Append("   ,moMontagem_Friso_Valor                  ");
            query.Append("   ,moVidro_Origem_Valor                    ");
            query.Append("   ,moAdiantamento                          ");
            query.Append("   ,inCentro                                ");
            query.Append("   ,teResumo                                ");
            query.Append("   ,dhComissoes                             ");
            query.Append("   ,teTelefone                              ");
            query.Append("   ,teTelemovel                             ");
            query.Append("   ,teMail                                  ");
            query.Append("   ,teAssinatura                            ");
            query.Append("   ,inVersao                                ");
            query.Append("   ,teEntidade_Facturacao                   ");
            query.Append("   ,nuCambio                                ");
            query.Append("   ,loMostrar_Mensagem_Outras_Isencoes      ");
            query.Append("   ,teAssinatura_Dados                      ");
            query.Append("   ,teCodigo_Identificacao_AT               ");
            query.Append("   ,inPrecos_Imprimiu                       ");
            query.Append("   ,inAutorizador                           ");
            query.Append("   ,teFuncionarios                          ");
            query.Append("   ,teExportacao_Pagamentos                 ");
            query.Append("   ,loRecepcao                              ");
            query.Append("   ,loEnviado                               ");
            query.Append("   ,inTipo_Servico                          ");
            query.Append("   ,inCanal_Venda                           ");
            query.Append("   ,teReboque_Matricula                     ");
            query.Append("   ,teReboque_Quilometros_Inicial           ");
            query.Append("   ,teReboque_Quilometros_Final             ");
            query.Append("   ,inMotivo_Isencao                        ");
            query.Append("   ,teCodigo_Unico                          ");
            query.Append("   ,inEquipamento                           ");
            query.Append("   ,dhData_Prevista_Entrega                 ");
            query.Append("   ,inRota                                  ");
            #region MOTIVOCLIENTE_v1019
            // The last three columns follow inRota and must stay in the same order as their VALUES
            // entries further down.
            query.Append("   ,inMotivo                 ");
            #endregion
            #region teserie
            query.Append("   ,teSerie                 ");
            #endregion
            #region teQuilometros_Finais
            query.Append("   ,teQuilometros_Finais    ");
            #endregion
            // Closes the column list; the VALUES list that follows must mirror it entry for entry.
            query.Append(")                                           ");
            query.Append("VALUES                                      ");
            query.Append("(                                           ");
            query.Append("	@teDocumento_Tipo                         ");
            query.Append("   ,@inDocumento_Numero                     ");
            query.Append("   ,@byTipo                                 ");
            query.Append("   ,@dhData_Emissao                         ");
            query.Append("   ,@dhData_Vencimento                      ");
            query.Append("   ,@inEntidade                             ");
            query.Append("   ,@teNome                                 ");
            query.Append("   ,@teMorada                               ");
            query.Append("   ,@teLocalidade                           ");
            query.Append("   ,@teCodigo_Postal                        ");
            query.Append("   ,@teContribuinte                         ");
            query.Append("   ,@inCliente                              ");
            query.Append("   ,@byVendedor                             ");
            query.Append("   ,@byCondicao_Pagamento                   ");
            query.Append("   ,@byOperador                             ");
            query.Append("   ,@byMoeda                                ");
            query.Append("   ,@teEncomenda                            ");
            query.Append("   ,@teRequisicao                           ");
            query.Append("   ,@nuDesconto_Comercial                   ");
            query.Append("   ,@moTotal_Mercadoria                     ");
            query.Append("   ,@moTotal_Desconto                       ");
            query.Append("   ,@moTotal_Descontado                     ");
            query.Append("   ,@moTotal_Iva                            ");
            query.Append("   ,@moTotal_Liquido                        ");
            query.Append("   ,@moTotal_Portes                         ");
            query.Append("   ,@moTotal_Iva_Portes                     ");
            query.Append("   ,@moTotal_Servicos_Internos              ");
            query.Append("   ,@moTotal_Servicos_Externos              ");
            query.Append("   ,@meObservacoes                          ");
            query.Append("   ,@byExpedicao                            ");
            query.Append("   ,@teLocal_Carga                          ");
            query.Append("   ,@dhData_Carga                           ");
            query.Append("   ,@dhHora_Carga                           ");
            query.Append("   ,@teLocal_Descarga                       ");
            query.Append("   ,@dhData_Descarga                        ");
            query.Append("   ,@dhHora_Descarga                        ");
            query.Append("   ,@meMensagem                             ");
            query.Append("   ,@loImprime                              ");
            query.Append("   ,@meRosto                                ");
            query.Append("   ,@meGarantia                             ");
            query.Append("   ,@byRubrica                              ");
            query.Append("   ,@loLiquidado                            ");
            query.Append("   ,@dhData_Liquidacao                      ");
            query.Append("   ,@inTesouraria_Numero                    ");
            query.Append("   ,@teAlteracoes                           ");
            query.Append("   ,@byFilial                               ");
            query.Append("   ,@meTrabalhos_Efectuar                   ");
            query.Append("   ,@teProcesso                             ");
            query.Append("   ,@teQuilometros                          ");
            query.Append("   ,@dhData_Inicio                          ");
            query.Append("   ,@dhData_Fim                             ");
            query.Append("   ,@teContacto                             ");
            query.Append("   ,@teFecho_Tipo                           ");
            query.Append("   ,@inFecho_Numero                         ");
            query.Append("   ,@byArmazem                              ");
            query.Append("   ,@teExpedicao_Descricao                  ");
            query.Append("   ,@loStock_Confirmado                     ");
            query.Append("   ,@dhData_Execucao                        ");
            query.Append("   ,@inProduzido                            ");
            query.Append("   ,@loProducao_Terminada                   ");
            query.Append("   ,@loTransporte_Imprime                   ");
            query.Append("   ,@moRetencao                             ");
            query.Append("   ,@moAcerto                               ");
            query.Append("   ,@inEstado                               ");
            query.Append("   ,@inExportacao                           ");
            query.Append("   ,@teParametros_Sinistro                  ");
            query.Append("   ,@dhData_Sinistro                        ");
            query.Append("   ,@dhHora_Sinistro                        ");
            query.Append("   ,@teCausa_Sinistro                       ");
            query.Append("   ,@meLocal_Sinistro                       ");
            query.Append("   ,@meDescricao_Sinistro                   ");
            query.Append("   ,@teLocal_Reparacao                      ");
            query.Append("   ,@dhData_Prevista_Reparacao              ");
            query.Append("   ,@dhHora_Prevista_Reparacao              ");
            query.Append("   ,@teReferencia_Vidro                     ");
            query.Append("   ,@moReferencia_Vidro_Valor               ");
            query.Append("   ,@moMontagem_Friso_Valor                 ");
            query.Append("   ,@moVidro_Origem_Valor                   ");
            query.Append("   ,@moAdiantamento                         ");
            query.Append("   ,@inCentro                               ");
            query.Append("   ,@teResumo                               ");
            query.Append("   ,@dhComissoes                            ");
            query.Append("   ,@teTelefone                             ");
            query.Append("   ,@teTelemovel                            ");
            query.Append("   ,@teMail                                 ");
            query.Append("   ,@teAssinatura                           ");
            query.Append("   ,@inVersao                               ");
            query.Append("   ,@teEntidade_Facturacao                  ");
            query.Append("   ,@nuCambio                               ");
            query.Append("   ,@loMostrar_Mensagem_Outras_Isencoes     ");
            query.Append("   ,@teAssinatura_Dados                     ");
            query.Append("   ,@teCodigo_Identificacao_AT              ");
            query.Append("   ,@inPrecos_Imprimiu                      ");
            query.Append("   ,@inAutorizador                          ");
            query.Append("   ,@teFuncionarios                         ");
            query.Append("   ,@teExportacao_Pagamentos                ");
            query.Append("   ,@loRecepcao                             ");
            query.Append("   ,@loEnviado                              ");
            query.Append("   ,@inTipo_Servico                         ");
            query.Append("   ,@inCanal_Venda                          ");
            query.Append("   ,@teReboque_Matricula                    ");
            query.Append("   ,@teReboque_Quilometros_Inicial          ");
            query.Append("   ,@teReboque_Quilometros_Final            ");
            query.Append("   ,@inMotivo_Isencao                       ");
            query.Append("   ,@teCodigo_Unico                         ");
            query.Append("   ,@inEquipamento                          ");
            query.Append("   ,@dhData_Prevista_Entrega                ");
            query.Append("   ,@inRota                                 ");
            #region MOTIVOCLIENTE_v1019
            query.Append("   ,@inMotivo                               ");
            #endregion
            #region teserie
            query.Append("   ,@teSerie                               ");
            #endregion
            #region teQuilometros_Finais
            query.Append("   ,@teQuilometros_Finais    ");
            #endregion
            query.Append(")                                           ");
           
            // With trataNulos, the same batch then runs the stored procedure WebTrataCamposNulls
            // with the table name, after the INSERT. Both statements go to SetExecuta as one text,
            // so an exception raised for either ends in the same catch.
            if (trataNulos == true)
            {
                query.Append(" EXEC WebTrataCamposNulls 'tbVendas_Cabecalhos'");
            }

            // Parameters are matched by name, so their order here need not follow the column list;
            // each @name used in VALUES needs exactly one entry.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            list.Add(new Connection.ParametrosSql("@byTipo", modelo.byTipo));
            // Dates are bound as "yyyy-MM-dd HH:mm:ss" text and converted by the server; an unset
            // DateTime becomes "0001-01-01 00:00:00".
            list.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
            list.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            list.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            list.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            list.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            list.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            list.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente));
            list.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
            list.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento));
            list.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
            list.Add(new Connection.ParametrosSql("@byMoeda", modelo.byMoeda));
            list.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            list.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            list.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
            list.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            list.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
            list.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
            list.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            list.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            list.Add(new Connection.ParametrosSql("@moTotal_Portes", modelo.moTotal_Portes));
            list.Add(new Connection.ParametrosSql("@moTotal_Iva_Portes", modelo.moTotal_Iva_Portes));
            list.Add(new Connection.ParametrosSql("@moTotal_Servicos_Internos", modelo.moTotal_Servicos_Internos));
            list.Add(new Connection.ParametrosSql("@moTotal_Servicos_Externos", modelo.moTotal_Servicos_Externos));
            list.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            list.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao));
            list.Add(new Connection.ParametrosSql("@teLocal_Carga", modelo.teLocal_Carga));
            list.Add(new Connection.ParametrosSql("@dhData_Carga", modelo.dhData_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Carga", modelo.dhHora_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teLocal_Descarga", modelo.teLocal_Descarga));
            list.Add(new Connection.ParametrosSql("@dhData_Descarga", modelo.dhData_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Descarga", modelo.dhHora_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@meMensagem", modelo.meMensagem));
            list.Add(new Connection.ParametrosSql("@loImprime", modelo.loImprime));
            list.Add(new Connection.ParametrosSql("@meRosto", modelo.meRosto));
            list.Add(new Connection.ParametrosSql("@meGarantia", modelo.meGarantia));
            list.Add(new Connection.ParametrosSql("@byRubrica", modelo.byRubrica));
            list.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));
            list.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@inTesouraria_Numero", modelo.inTesouraria_Numero));
            list.Add(new Connection.ParametrosSql("@teAlteracoes", modelo.teAlteracoes));
            list.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
            list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            list.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            list.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            list.Add(new Connection.ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            list.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
            list.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero));
            list.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
            list.Add(new Connection.ParametrosSql("@teExpedicao_Descricao", modelo.teExpedicao_Descricao));
            list.Add(new Connection.ParametrosSql("@loStock_Confirmado", modelo.loStock_Confirmado));
            list.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido));
            list.Add(new Connection.ParametrosSql("@loProducao_Terminada", modelo.loProducao_Terminada));
            list.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
            list.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
            list.Add(new Connection.ParametrosSql("@moAcerto", modelo.moAcerto));
            list.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            list.Add(new Connection.ParametrosSql("@inExportacao", modelo.inExportacao));
            list.Add(new Connection.ParametrosSql("@teParametros_Sinistro", modelo.teParametros_Sinistro));
            list.Add(new Connection.ParametrosSql("@dhData_Sinistro", modelo.dhData_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Sinistro", modelo.dhHora_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teCausa_Sinistro", modelo.teCausa_Sinistro));
            list.Add(new Connection.ParametrosSql("@meLocal_Sinistro", modelo.meLocal_Sinistro));
            list.Add(new Connection.ParametrosSql("@meDescricao_Sinistro", modelo.meDescricao_Sinistro));
            list.Add(new Connection.ParametrosSql("@teLocal_Reparacao", modelo.teLocal_Reparacao));
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Reparacao", modelo.dhData_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Prevista_Reparacao", modelo.dhHora_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teReferencia_Vidro", modelo.teReferencia_Vidro));
            list.Add(new Connection.ParametrosSql("@moReferencia_Vidro_Valor", modelo.moReferencia_Vidro_Valor));
            list.Add(new Connection.ParametrosSql("@moMontagem_Friso_Valor", modelo.moMontagem_Friso_Valor));
            list.Add(new Connection.ParametrosSql("@moVidro_Origem_Valor", modelo.moVidro_Origem_Valor));
            list.Add(new Connection.ParametrosSql("@moAdiantamento", modelo.moAdiantamento));
            list.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro));
            list.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            list.Add(new Connection.ParametrosSql("@dhComissoes", modelo.dhComissoes.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teTelefone", modelo.teTelefone));
            list.Add(new Connection.ParametrosSql("@teTelemovel", modelo.teTelemovel));
            list.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            list.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
            list.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao));
            list.Add(new Connection.ParametrosSql("@teEntidade_Facturacao", modelo.teEntidade_Facturacao));
            list.Add(new Connection.ParametrosSql("@nuCambio", modelo.nuCambio));
            list.Add(new Connection.ParametrosSql("@loMostrar_Mensagem_Outras_Isencoes", modelo.loMostrar_Mensagem_Outras_Isencoes));
            list.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
            list.Add(new Connection.ParametrosSql("@teCodigo_Identificacao_AT", modelo.teCodigo_Identificacao_AT));
            list.Add(new Connection.ParametrosSql("@inPrecos_Imprimiu", modelo.inPrecos_Imprimiu));
            list.Add(new Connection.ParametrosSql("@inAutorizador", modelo.inAutorizador));
            list.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            list.Add(new Connection.ParametrosSql("@teExportacao_Pagamentos", modelo.teExportacao_Pagamentos));
            list.Add(new Connection.ParametrosSql("@loRecepcao", modelo.loRecepcao));
            list.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
            list.Add(new Connection.ParametrosSql("@inTipo_Servico", modelo.inTipo_Servico));
            list.Add(new Connection.ParametrosSql("@inCanal_Venda", modelo.inCanal_Venda));
            list.Add(new Connection.ParametrosSql("@teReboque_Matricula", modelo.teReboque_Matricula));
            list.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Inicial", modelo.teReboque_Quilometros_Inicial));
            list.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Final", modelo.teReboque_Quilometros_Final));
            list.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
            list.Add(new Connection.ParametrosSql("@teCodigo_Unico", modelo.teCodigo_Unico));
            list.Add(new Connection.ParametrosSql("@inEquipamento", modelo.inEquipamento));
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@inRota", modelo.inRota));
            #region MOTIVOCLIENTE_v1019
            list.Add(new Connection.ParametrosSql("@inMotivo", modelo.inMotivo));
            #endregion
            #region teserie
            list.Add(new Connection.ParametrosSql("@teSerie", modelo.teSerie));
            #endregion
            #region teQuilometros_Finais
            list.Add(new Connection.ParametrosSql("@teQuilometros_Finais", modelo.teQuilometros_Finais));
            #endregion
            #endregion

            // Exceptions from SetExecuta become false with "Erro - " plus the message. Exceptions
            // raised while building the parameters, such as a null modelo, happen before the try
            // and reach the caller.
            try
            {
                coneccao.SetExecuta(query.ToString(), list);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #endregion
        #region AlteraRegisto
        /// <summary>
        /// Altera um registo à tabela [tbVendas_Cabecalhos]
        /// </summary>
        /// <param name="modelo">Modelo tbVendas_Cabecalhos</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool AlteraRegisto(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Today's date on the local clock in ddMMyy form, the same form that DevolveRegistos
            // compares with the start of teAlteracoes.
            string data = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString().Substring(2, 2);


            #region QUERY
            // Updates a fixed set of columns of the header matched by inDocumento_Numero and
            // teDocumento_Tipo. Columns not listed keep their stored values, and the two key
            // columns themselves are never changed.
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("		     [inEstado] = @inEstado");
            query.Append("          ,[byFilial] = @byFilial");
            query.Append("          ,[inCentro] = @inCentro");
            query.Append("          ,[dhData_Emissao] = @dhData_Emissao");
            query.Append("          ,[dhData_Execucao] = @dhData_Execucao");
            query.Append("          ,[dhData_Inicio] = @dhData_Inicio");
            query.Append("          ,[dhData_Fim] = @dhData_Fim");
            query.Append("          ,[teQuilometros] = @teQuilometros");
            query.Append("          ,[teResumo] = @teResumo");
            query.Append("          ,[meTrabalhos_Efectuar] = @meTrabalhos_Efectuar");
            query.Append("          ,[moTotal_Liquido] = @moTotal_Liquido");
            query.Append("          ,[inEntidade] = @inEntidade");
            query.Append("          ,[inCliente] = @inCliente");
            query.Append("          ,[teNome] = @teNome");
            query.Append("          ,[teContribuinte] = @teContribuinte");
            query.Append("          ,[teMorada] = @teMorada");
            query.Append("          ,[teCodigo_Postal] = @teCodigo_Postal");
            query.Append("          ,[teContacto] = @teContacto");
            query.Append("          ,[teMail] = @teMail");
            query.Append("          ,[teTelemovel] = @teTelemovel");
            query.Append("          ,[teTelefone] = @teTelefone");
            query.Append("          ,[teFuncionarios] = @teFuncionarios");
            query.Append("          ,[teProcesso] = @teProcesso");
            query.Append("          ,[teLocalidade] = @teLocalidade");
            query.Append("          ,[dhData_Prevista_Entrega] = @dhData_Prevista_Entrega");
            query.Append("          ,[dhData_Liquidacao] = @dhData_Liquidacao");
            query.Append("          ,[meObservacoes] = @meObservacoes");
            // Replaces the first six characters of teAlteracoes with today's stamp and keeps
            // everything from the seventh on: "aaaaaaREST" becomes the stamp followed by "REST",
            // and a value of six characters or fewer becomes the stamp alone.
            query.Append("          ,[teAlteracoes] = @dataAlteracaoZensazo + SUBSTRING(teAlteracoes, 7, LEN(teAlteracoes))");
            query.Append("          ,[teRequisicao] = @teRequisicao");
            query.Append("          ,[teEncomenda] = @teEncomenda");
            query.Append("          ,[inFecho_Numero] = @inFecho_Numero");
            query.Append("          ,[teFecho_Tipo] = @teFecho_Tipo");
            query.Append("          ,[teAssinatura_Dados] = @teAssinatura_Dados");
            query.Append("          ,[inVersao] = @inVersao");
            query.Append("          ,[teAssinatura] = @teAssinatura");
            query.Append("          ,[moTotal_Iva] = @moTotal_Iva");
            query.Append("          ,[moTotal_Descontado] = @moTotal_Descontado");

            query.Append("          ,[moTotal_Mercadoria] = @moTotal_Mercadoria");

            // The header is matched on both number and type, so the same number under another type
            // is left untouched.
            query.Append("		WHERE inDocumento_Numero = @inDocumento_Numero");
            query.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");
            #endregion

            #region PARAMETROS

            // Every @name in the SET needs one entry here; adding a column to the update means
            // adding both.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            // Some values are bound as their ToString text and others as they are; the server
            // converts text to the column type.
            list.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado.ToString()));
            list.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial.ToString()));
            list.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro.ToString()));
            list.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            list.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            list.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            list.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade.ToString()));
            list.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString()));
            list.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            list.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            list.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            list.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            list.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            list.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            list.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            list.Add(new Connection.ParametrosSql("@teTelemovel", modelo.teTelemovel));
            list.Add(new Connection.ParametrosSql("@teTelefone", modelo.teTelefone));
            list.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            list.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            // These two dates are passed as they are, not formatted as text like the other dates
            // in this list.
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega));
            list.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao));
            list.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            // Binds the ddMMyy stamp computed at the start of the method.
            list.Add(new Connection.ParametrosSql("@dataAlteracaoZensazo", data));
            list.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            list.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            list.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
            list.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
            list.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao.ToString()));
            list.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
            list.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            list.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));

            list.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            #region QRCode
            list.Add(new Connection.ParametrosSql("@teQrCode", modelo.teQrCode));
            list.Add(new Connection.ParametrosSql("@imQrCode", modelo.imQrCode));
            #endregion

            #endregion

            // Success here means only that SetExecuta did not throw; on failure the message is
            // returned without the "Erro - " prefix used by AdicionaRegisto.
            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region AlteraRegistoQrCode
            /// <summary>
            /// Altera um registo à tabela [tbVendas_Cabecalhos]
            /// </summary>
            /// <param name="modelo">Modelo tbVendas_Cabecalhos</param>
            /// <param name="saiMensagem">Sai Mensagem</param>
            /// <returns></returns>
            public bool AlteraRegistoQrCode(tbVendas_Cabecalhos_Model modelo,string teQrCode,string path, out string saiMensagem)
            {


            #region QUERY
            // Sets teQrCode from the argument and imQrCode from a file, for the header identified
            // by modelo's number and type; no other field of modelo is used.
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("          [teQrCode] = @teQrCode");
            // OPENROWSET(BULK ..., SINGLE_BLOB) reads the whole file as one binary value, and the
            // path is resolved on the database server, not on the machine running this code. The
            // file name inside OPENROWSET(BULK) must be a literal, so path is written into the
            // text with single quotes doubled (O'x becomes O''x), and null becomes an empty
            // string.
            query.Append("         ,[imQrCode] = (Select * from Openrowset(Bulk '" + (path ?? string.Empty).Replace("'", "''") + "', Single_Blob) as Image)");



            query.Append("		WHERE inDocumento_Numero = @inDocumento_Numero");
            query.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");
            #endregion

            #region PARAMETROS

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            // A null teQrCode is stored as an empty string.
            list.Add(new Connection.ParametrosSql("@teQrCode", teQrCode ?? string.Empty));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo ?? string.Empty));

            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region AlteraRegistoZensazo
        /// <summary>
        /// Altera um registo à tabela [tbVendas_Cabecalhos]
        /// </summary>
        /// <param name="modelo">Modelo tbVendas_Cabecalhos</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool AlteraRegistoZensazo(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Wider form of AlteraRegisto with the same key and the same change stamp. It also
            // sets most other header fields: type, due date, seller, totals, loading and
            // unloading, claim data and more. Columns left out of the SET, such as inRota,
            // inMotivo, teSerie, teQuilometros_Finais, teQrCode and imQrCode, keep their stored
            // values.
            string data = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString().Substring(2, 2);


            #region QUERY
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("		     [inEstado] = @inEstado");
            query.Append("          ,[byFilial] = @byFilial");
            query.Append("          ,[inCentro] = @inCentro");
            query.Append("          ,[dhData_Emissao] = @dhData_Emissao");
            query.Append("          ,[dhData_Execucao] = @dhData_Execucao");
            query.Append("          ,[dhData_Inicio] = @dhData_Inicio");
            query.Append("          ,[dhData_Fim] = @dhData_Fim");
            query.Append("          ,[teQuilometros] = @teQuilometros");
            query.Append("          ,[teResumo] = @teResumo");
            query.Append("          ,[meTrabalhos_Efectuar] = @meTrabalhos_Efectuar");
            query.Append("          ,[moTotal_Liquido] = @moTotal_Liquido");
            query.Append("          ,[inEntidade] = @inEntidade");
            query.Append("          ,[inCliente] = @inCliente");
            query.Append("          ,[teNome] = @teNome");
            query.Append("          ,[teContribuinte] = @teContribuinte");
            query.Append("          ,[teMorada] = @teMorada");
            query.Append("          ,[teCodigo_Postal] = @teCodigo_Postal");
            query.Append("          ,[teContacto] = @teContacto");
            query.Append("          ,[teMail] = @teMail");
            query.Append("          ,[teTelemovel] = @teTelemovel");
            query.Append("          ,[teTelefone] = @teTelefone");
            query.Append("          ,[teFuncionarios] = @teFuncionarios");
            query.Append("          ,[teProcesso] = @teProcesso");
            query.Append("          ,[teLocalidade] = @teLocalidade");
            query.Append("          ,[dhData_Prevista_Entrega] = @dhData_Prevista_Entrega");
            query.Append("          ,[dhData_Liquidacao] = @dhData_Liquidacao");
            query.Append("          ,[meObservacoes] = @meObservacoes");
            // Same stamp rule as AlteraRegisto: the first six characters become today's ddMMyy and
            // the rest is kept.
            query.Append("          ,[teAlteracoes] = @dataAlteracaoZensazo + SUBSTRING(teAlteracoes, 7, LEN(teAlteracoes))");
            query.Append("          ,[teRequisicao] = @teRequisicao");
            query.Append("          ,[teEncomenda] = @teEncomenda");
            query.Append("          ,[inFecho_Numero] = @inFecho_Numero");
            query.Append("          ,[teFecho_Tipo] = @teFecho_Tipo");
            query.Append("          ,[teAssinatura_Dados] = @teAssinatura_Dados");
            query.Append("          ,[inVersao] = @inVersao");
            query.Append("          ,[teAssinatura] = @teAssinatura");
            query.Append("          ,[byTipo] = @byTipo");
            query.Append("          ,[dhData_Vencimento] = @dhData_Vencimento");
            query.Append("          ,[byVendedor] = @byVendedor");
            query.Append("          ,[byCondicao_Pagamento] = @byCondicao_Pagamento");
            query.Append("          ,[byOperador] = @byOperador");
            query.Append("          ,[byMoeda] = @byMoeda");
            query.Append("          ,[nuDesconto_Comercial] = @nuDesconto_Comercial");
            query.Append("          ,[moTotal_Mercadoria] = @moTotal_Mercadoria");
            query.Append("          ,[moTotal_Desconto] = @moTotal_Desconto");
            query.Append("          ,[moTotal_Descontado] = @moTotal_Descontado");
            query.Append("          ,[moTotal_Iva] = @moTotal_Iva");
            query.Append("          ,[moTotal_Portes] = @moTotal_Portes");
            query.Append("          ,[moTotal_Iva_Portes] = @moTotal_Iva_Portes");
            query.Append("          ,[moTotal_Servicos_Internos] = @moTotal_Servicos_Internos");
            query.Append("          ,[moTotal_Servicos_Externos] = @moTotal_Servicos_Externos");
            query.Append("          ,[byExpedicao] = @byExpedicao");
            query.Append("          ,[teLocal_Carga] = @teLocal_Carga");
            query.Append("          ,[dhData_Carga] = @dhData_Carga");
            query.Append("          ,[dhHora_Carga] = @dhHora_Carga");
            query.Append("          ,[teLocal_Descarga] = @teLocal_Descarga");
            query.Append("          ,[dhData_Descarga] = @dhData_Descarga");
            query.Append("          ,[dhHora_Descarga] = @dhHora_Descarga");
            query.Append("          ,[meMensagem] = @meMensagem");
            query.Append("          ,[loImprime] = @loImprime");
            query.Append("          ,[meRosto] = @meRosto");
            query.Append("          ,[meGarantia] = @meGarantia");
            query.Append("          ,[byRubrica] = @byRubrica");
            query.Append("          ,[loLiquidado] = @loLiquidado");
            query.Append("          ,[inTesouraria_Numero] = @inTesouraria_Numero");
            query.Append("          ,[byArmazem] = @byArmazem");
            query.Append("          ,[teExpedicao_Descricao] = @teExpedicao_Descricao");
            query.Append("          ,[loStock_Confirmado] = @loStock_Confirmado");
            query.Append("          ,[inProduzido] = @inProduzido");
            query.Append("          ,[loProducao_Terminada] = @loProducao_Terminada");
            query.Append("          ,[loTransporte_Imprime] = @loTransporte_Imprime");
            query.Append("          ,[moRetencao] = @moRetencao");
            query.Append("          ,[moAcerto] = @moAcerto");
            query.Append("          ,[inExportacao] = @inExportacao");
            query.Append("          ,[teParametros_Sinistro] = @teParametros_Sinistro");
            query.Append("          ,[dhData_Sinistro] = @dhData_Sinistro");
            query.Append("          ,[dhHora_Sinistro] = @dhHora_Sinistro");
            query.Append("          ,[teCausa_Sinistro] = @teCausa_Sinistro");
            query.Append("          ,[meLocal_Sinistro] = @meLocal_Sinistro");
            query.Append("          ,[meDescricao_Sinistro] = @meDescricao_Sinistro");
            query.Append("          ,[teLocal_Reparacao] = @teLocal_Reparacao");
            query.Append("          ,[dhData_Prevista_Reparacao] = @dhData_Prevista_Reparacao");
            query.Append("          ,[dhHora_Prevista_Reparacao] = @dhHora_Prevista_Reparacao");
            query.Append("          ,[teReferencia_Vidro] = @teReferencia_Vidro");
            query.Append("          ,[moReferencia_Vidro_Valor] = @moReferencia_Vidro_Valor");
            query.Append("          ,[moMontagem_Friso_Valor] = @moMontagem_Friso_Valor");
            query.Append("          ,[moVidro_Origem_Valor] = @moVidro_Origem_Valor");
            query.Append("          ,[moAdiantamento] = @moAdiantamento");
            query.Append("          ,[dhComissoes] = @dhComissoes");
            query.Append("          ,[teEntidade_Facturacao] = @teEntidade_Facturacao");
            query.Append("          ,[nuCambio] = @nuCambio");
            query.Append("          ,[loMostrar_Mensagem_Outras_Isencoes] = @loMostrar_Mensagem_Outras_Isencoes");
            query.Append("          ,[teCodigo_Identificacao_AT] = @teCodigo_Identificacao_AT");
            query.Append("          ,[inPrecos_Imprimiu] = @inPrecos_Imprimiu");
            query.Append("          ,[inAutorizador] = @inAutorizador");
            query.Append("          ,[teExportacao_Pagamentos] = @teExportacao_Pagamentos");
            query.Append("          ,[loRecepcao] = @loRecepcao");
            query.Append("          ,[loEnviado] = @loEnviado");
            query.Append("          ,[inTipo_Servico] = @inTipo_Servico");
            query.Append("          ,[inCanal_Venda] = @inCanal_Venda");
            query.Append("          ,[teReboque_Matricula] = @teReboque_Matricula");
            query.Append("          ,[teReboque_Quilometros_Inicial] = @teReboque_Quilometros_Inicial");
            query.Append("          ,[teReboque_Quilometros_Final] = @teReboque_Quilometros_Final");
            query.Append("          ,[inMotivo_Isencao] = @inMotivo_Isencao");
            query.Append("          ,[teCodigo_Unico] = @teCodigo_Unico");
            query.Append("          ,[inEquipamento] = @inEquipamento");
            query.Append("		WHERE inDocumento_Numero = @inDocumento_Numero");
            query.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");
            #endregion

            #region PARAMETROS

            // One entry per @name in the SET; parameters are matched by name, not position.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            list.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado.ToString()));
            list.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial.ToString()));
            list.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro.ToString()));
            list.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            list.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            list.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            list.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            list.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade.ToString()));
            list.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString()));
            list.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            list.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            list.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            list.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            list.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            list.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            list.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            list.Add(new Connection.ParametrosSql("@teTelemovel", modelo.teTelemovel));
            list.Add(new Connection.ParametrosSql("@teTelefone", modelo.teTelefone));
            list.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            list.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            // These two dates are bound as they are; the other dates go as formatted text.
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega));
            list.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao));
            list.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            list.Add(new Connection.ParametrosSql("@dataAlteracaoZensazo", data));
            list.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            list.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            list.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
            list.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
            list.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao.ToString()));
            list.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
            list.Add(new Connection.ParametrosSql("@byTipo", modelo.byTipo.ToString()));
            list.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor.ToString()));
            list.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento.ToString()));
            list.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador.ToString()));
            list.Add(new Connection.ParametrosSql("@byMoeda", modelo.byMoeda.ToString()));
            list.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
            list.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            list.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
            list.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
            list.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            list.Add(new Connection.ParametrosSql("@moTotal_Portes", modelo.moTotal_Portes));
            list.Add(new Connection.ParametrosSql("@moTotal_Iva_Portes", modelo.moTotal_Iva_Portes));
            list.Add(new Connection.ParametrosSql("@moTotal_Servicos_Internos", modelo.moTotal_Servicos_Internos));
            list.Add(new Connection.ParametrosSql("@moTotal_Servicos_Externos", modelo.moTotal_Servicos_Externos));
            list.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao.ToString()));
            list.Add(new Connection.ParametrosSql("@teLocal_Carga", modelo.teLocal_Carga));
            list.Add(new Connection.ParametrosSql("@dhData_Carga", modelo.dhData_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Carga", modelo.dhHora_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teLocal_Descarga", modelo.teLocal_Descarga));
            list.Add(new Connection.ParametrosSql("@dhData_Descarga", modelo.dhData_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Descarga", modelo.dhHora_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@meMensagem", modelo.meMensagem));
            list.Add(new Connection.ParametrosSql("@loImprime", modelo.loImprime));
            list.Add(new Connection.ParametrosSql("@meRosto", modelo.meRosto));
            list.Add(new Connection.ParametrosSql("@meGarantia", modelo.meGarantia));
            list.Add(new Connection.ParametrosSql("@byRubrica", modelo.byRubrica.ToString()));
            list.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));
            list.Add(new Connection.ParametrosSql("@inTesouraria_Numero", modelo.inTesouraria_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem.ToString()));
            list.Add(new Connection.ParametrosSql("@teExpedicao_Descricao", modelo.teExpedicao_Descricao));
            list.Add(new Connection.ParametrosSql("@loStock_Confirmado", modelo.loStock_Confirmado));
            list.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido.ToString()));
            list.Add(new Connection.ParametrosSql("@loProducao_Terminada", modelo.loProducao_Terminada));
            list.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
            list.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
            list.Add(new Connection.ParametrosSql("@moAcerto", modelo.moAcerto));
            list.Add(new Connection.ParametrosSql("@inExportacao", modelo.inExportacao.ToString()));
            list.Add(new Connection.ParametrosSql("@teParametros_Sinistro", modelo.teParametros_Sinistro));
            list.Add(new Connection.ParametrosSql("@dhData_Sinistro", modelo.dhData_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Sinistro", modelo.dhHora_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teCausa_Sinistro", modelo.teCausa_Sinistro));
            list.Add(new Connection.ParametrosSql("@meLocal_Sinistro", modelo.meLocal_Sinistro));
            list.Add(new Connection.ParametrosSql("@meDescricao_Sinistro", modelo.meDescricao_Sinistro));
            list.Add(new Connection.ParametrosSql("@teLocal_Reparacao", modelo.teLocal_Reparacao));
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Reparacao", modelo.dhData_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhHora_Prevista_Reparacao", modelo.dhHora_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teReferencia_Vidro", modelo.teReferencia_Vidro));
            list.Add(new Connection.ParametrosSql("@moReferencia_Vidro_Valor", modelo.moReferencia_Vidro_Valor));
            list.Add(new Connection.ParametrosSql("@moMontagem_Friso_Valor", modelo.moMontagem_Friso_Valor));
            list.Add(new Connection.ParametrosSql("@moVidro_Origem_Valor", modelo.moVidro_Origem_Valor));
            list.Add(new Connection.ParametrosSql("@moAdiantamento", modelo.moAdiantamento));
            list.Add(new Connection.ParametrosSql("@dhComissoes", modelo.dhComissoes.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@teEntidade_Facturacao", modelo.teEntidade_Facturacao));
            list.Add(new Connection.ParametrosSql("@nuCambio", modelo.nuCambio));
            list.Add(new Connection.ParametrosSql("@loMostrar_Mensagem_Outras_Isencoes", modelo.loMostrar_Mensagem_Outras_Isencoes));
            list.Add(new Connection.ParametrosSql("@teCodigo_Identificacao_AT", modelo.teCodigo_Identificacao_AT));
            list.Add(new Connection.ParametrosSql("@inPrecos_Imprimiu", modelo.inPrecos_Imprimiu.ToString()));
            list.Add(new Connection.ParametrosSql("@inAutorizador", modelo.inAutorizador.ToString()));
            list.Add(new Connection.ParametrosSql("@teExportacao_Pagamentos", modelo.teExportacao_Pagamentos));
            list.Add(new Connection.ParametrosSql("@loRecepcao", modelo.loRecepcao));
            list.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
            list.Add(new Connection.ParametrosSql("@inTipo_Servico", modelo.inTipo_Servico.ToString()));
            list.Add(new Connection.ParametrosSql("@inCanal_Venda", modelo.inCanal_Venda.ToString()));
            list.Add(new Connection.ParametrosSql("@teReboque_Matricula", modelo.teReboque_Matricula));
            list.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Inicial", modelo.teReboque_Quilometros_Inicial));
            list.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Final", modelo.teReboque_Quilometros_Final));
            list.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao.ToString()));
            list.Add(new Connection.ParametrosSql("@teCodigo_Unico", modelo.teCodigo_Unico));
            list.Add(new Connection.ParametrosSql("@inEquipamento", modelo.inEquipamento.ToString()));

            #endregion

            // Any exception from SetExecuta becomes false with its message.
            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region AlteraDataInicioFimPrevistaEntrega
        /// <summary>
        /// altera campo data inicio e fim e prevista entrega
        /// </summary>
        /// <param name="nrDoc">numero documento</param>
        /// <param name="tipoDoc">tipo do documento</param>
        /// <param name="dataInicio">data inicio</param>
        /// <param name="dataFim">data fim</param>
        /// <param name="dataPrevistaEntrega">data prevista de entrega</param>
        /// <param name="saiMensagem">mensagem de saida</param>
        /// <returns></returns>
        public bool AlteraDataInicioFimPrevistaEntrega(int nrDoc, string tipoDoc, DateTime dataInicio, DateTime dataFim, DateTime dataPrevistaEntrega, out string saiMensagem)
        {
            // Changes only the start, end and expected delivery dates of one header, and stamps
            // teAlteracoes with today's date as the other updates do.
            string data = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString().Substring(2, 2);
            #region QUERY
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("           [dhData_Inicio] = @dhData_Inicio");
            query.Append("          ,[dhData_Fim] = @dhData_Fim");
            query.Append("          ,[dhData_Prevista_Entrega] = @dhData_Prevista_Entrega");
            // The first six characters become the ddMMyy stamp; the rest of the field is kept.
            query.Append("          ,[teAlteracoes] = @dataAlteracaoZensazo + SUBSTRING(teAlteracoes, 7, LEN(teAlteracoes))");
            query.Append("		WHERE inDocumento_Numero = @inDocumento_Numero");
            query.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");
            #endregion

            #region PARAMETROS
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            list.Add(new Connection.ParametrosSql("@dhData_Inicio", dataInicio.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@dhData_Fim", dataFim.ToString("yyyy-MM-dd HH:mm:ss")));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", nrDoc.ToString()));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", tipoDoc));
            // The expected delivery date is bound as a DateTime, the other two dates as formatted
            // text.
            list.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", dataPrevistaEntrega));
            list.Add(new Connection.ParametrosSql("@dataAlteracaoZensazo", data));
            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region devolveNumeroRegistos
        /// <summary>
        /// Devolve o numero de registos
        /// </summary>
        /// <param name="tiposDoc">Tipo Documentos</param>
        /// <returns></returns>
        public int DevolveNumeroRegistos(List<string> tiposDoc, List<int> estados, string matricula)
        {
            #region QUERY

            // Counts headers filtered by document types, plate and states. Connection.QueryBuilder
            // receives the table name, the column tuples and this text by ref, and returns the
            // parameters the count runs with; the states are added afterwards.
            string query = string.Empty;
            query += " SELECT COUNT(*)";
            query += " FROM tbVendas_Cabecalhos";
            query += " WHERE";
            query += " inDocumento_Numero > 0";
            query += " @teDocumento_Tipo";
            query += " @teProcesso";

            #endregion

            #region PARAMETROS

            // Each tuple names a column and a mode after "|" and carries the value: the types are
            // joined with ";" so FT and NC become "FT;NC", and the plate goes as given.
            List<(string, object)> listCol = new List<(string, object)>()
                                                                {
                                                                    ("teDocumento_Tipo|LISTA", string.Join(";", tiposDoc)),
                                                                    ("teProcesso|IGUAL", matricula)
                                                                };
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();
            list = coneccao.QueryBuilder("tbVendas_Cabecalhos", listCol, ref query);
            #region ESTADOS DOCUMENTOS

            // States here always form an IN list, with no exclusion option, and are appended after
            // the QueryBuilder call; an empty list adds nothing. The codes are ints written into
            // the text.
            if (estados.Any())
            {
                query += " AND tbVendas_Cabecalhos.inEstado IN (";

                foreach (int state in estados)
                {
                    query += string.Format("{0},", state);
                }

                // Removes the trailing comma before closing the list.
                query = query.Substring(0, query.Length - 1) + ") ";
            }

            #endregion
            #endregion

            return int.Parse(coneccao.GetValor(query, list));
        }

        #endregion
        #region devolveNumeroRegistosByContribuinte
        /// <summary>
        /// Devolve o numero de registos pelo contribuinte
        /// </summary>
        /// <param name="contribuinte">Contribuinte</param>
        /// <returns></returns>
        public int DevolveNumeroRegistosByContribuinte(string contribuinte, string teDocumento)
        {
            #region QUERY

            // Counts headers of one document type with exactly this NIF. A null teDocumento is
            // bound as an empty string, so only headers whose type is empty are counted.
            string query = string.Empty;
            query += " SELECT COUNT(*)";
            query += " FROM tbVendas_Cabecalhos";
            query += " WHERE";
            query += " inDocumento_Numero > 0";
            query += " AND teDocumento_Tipo = @teDocumento_Tipo";
            query += " AND teContribuinte = @teContribuinte";
            #endregion

            #region PARAMETROS

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento ?? string.Empty));
            list.Add(new Connection.ParametrosSql("@teContribuinte", contribuinte));
            #endregion

            // GetValor's text is parsed as int; the contact and mail counts below work the same
            // way.
            return int.Parse(coneccao.GetValor(query, list));
        }
        #endregion
        #region devolveNumeroRegistosByContacto
        /// <summary>
        /// Devolve o numero de registos pelo contacto
        /// </summary>
        /// <param name="contacto">contacto</param>
        /// <returns></returns>
        public int DevolveNumeroRegistosByContacto(string contacto, string teDocumento)
        {
            #region QUERY

            // Exact-match count on teContacto within one document type; a null type is bound as an
            // empty string.
            string query = string.Empty;
            query += " SELECT COUNT(*)";
            query += " FROM tbVendas_Cabecalhos";
            query += " WHERE";
            query += " inDocumento_Numero > 0";
            query += " AND teDocumento_Tipo = @teDocumento_Tipo";
            query += " AND teContacto = @teContacto";

            #endregion

            #region PARAMETROS

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento ?? string.Empty));
            list.Add(new Connection.ParametrosSql("@teContacto", contacto));
            #endregion

            return int.Parse(coneccao.GetValor(query, list));
        }
        #endregion
        #region devolveNumeroRegistosByEmail
        /// <summary>
        /// Devolve o numero de registos pelo email
        /// </summary>
        /// <param name="email">email</param>
        /// <returns></returns>
        public int DevolveNumeroRegistosByEmail(string email, string teDocumento)
        {
            #region QUERY

            // Exact-match count on teMail within one document type; a null type is bound as an
            // empty string.
            string query = string.Empty;
            query += " SELECT COUNT(*)";
            query += " FROM tbVendas_Cabecalhos";
            query += " WHERE";
            query += " inDocumento_Numero > 0";
            query += " AND teDocumento_Tipo = @teDocumento_Tipo";
            query += " AND teMail = @teMail";
            #endregion

            #region PARAMETROS

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento ?? string.Empty));
            list.Add(new Connection.ParametrosSql("@teMail", email));
            #endregion

            return int.Parse(coneccao.GetValor(query, list));
        }
        #endregion
        #region ApagaCabecalho
        /// <summary>
        /// Método que apaga um registo á tabela tbVendas_Cabecalhos
        /// </summary>
        /// <param name="modelo">tbVendas_Cabecalhor_Model</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool ApagaCabecalho(tbVendas_Cabecalhos_Model modelo, out string saiMensagem)
        {
            // Deletes the header matched by number and type; this statement only touches
            // tbVendas_Cabecalhos.
            string query = "";
            query = "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero=@inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo";

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));


            // Any exception from SetExecuta becomes false with its message.
            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region V2

        #region DevolveRegistos_Devolucoes
        /// <summary>
        /// Devolve os registos para as devoluções
        /// </summary>
        /// <param name="dataEmissao">data de emissao</param>
        /// <param name="ficheiro">path do ficheiro</param>
        /// <returns></returns>
        public List<tbVendas_Cabecalhos_Model> DevolveRegistos_Devolucoes(DateTime dataEmissao, string ficheiro)
        {
            #region PROJECTO

            // Loads a template and fills only its @dataInicio slot, with a lower bound on emission
            // date bound as @dataEmissao.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);
            string queryNumeroTotalRegistos = "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE inDocumento_Numero > 0 ";


            #region DATAS
            // The bound applies only when dataEmissao is set; it includes headers emitted at that
            // exact instant.
            if (dataEmissao != DateTime.MinValue)
            {
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Emissao >= @dataEmissao";
                queryNumeroTotalRegistos += whereQuery;
                query = query.Replace("@dataInicio", whereQuery);
                list.Add(new Connection.ParametrosSql("@dataEmissao", dataEmissao));
            }

            #endregion
            #endregion

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Cabecalhos_Model(tabela)).ToList();
        }
        #endregion
        #region DevolveRegistos_Simplificado
        /// <summary>
        /// Método que devolve uma lista de registos de tbVendas_Cabecalhos
        /// </summary>
        /// <param name="inDocumentoNumero">Nr documento</param>
        /// <param name="teDocumentoTipo">Tipo documento</param>
        /// <returns></returns>
        public List<VendasCabecalhos_Simplificado_Model> DevolveRegistos_Simplificado(int inDocumentoNumero, string teDocumentoTipo)
        {
            #region PROJECTO

            // Returns only number, type and warehouse, read with NOLOCK. Both filters are
            // optional, so with no number and no type every header with a positive number is
            // returned.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            string query = "";

            query += " SELECT ";
            query += "      inDocumento_Numero 'inDocumento_Numero' ";
            query += "      ,teDocumento_Tipo 'teDocumento_Tipo' ";
            query += "      ,byArmazem 'byArmazem' ";
            query += " FROM tbVendas_Cabecalhos (nolock) ";
            query += " WHERE inDocumento_Numero > 0 ";

            if (inDocumentoNumero > 0)
            {
                // The number is an int formatted into the text.
                query += string.Format(" AND inDocumento_Numero = {0} ", inDocumentoNumero);
                list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumentoNumero.ToString()));
            }

            if (!string.IsNullOrEmpty(teDocumentoTipo))
            {
                query += " AND teDocumento_Tipo = @teDocumentoTipo ";
                list.Add(new Connection.ParametrosSql("@teDocumentoTipo", teDocumentoTipo.ToString()));
            }
            #endregion

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new VendasCabecalhos_Simplificado_Model(tabela)).ToList();
        }
        #endregion
        #region AlteraCampoFechoTipo
        /// <summary>
        /// Altera campos tipo e nrDocumento fecho, tomar em atenção que o documento tem que existir na base de dados
        /// </summary>
        /// <param name="inDocumento_Numero">Numero do Documento</param>
        /// <param name="teDocumento_Tipo">Tipo do Documento</param>
        /// <param name="inFecho_Numero">Nr Documento Fecho</param>
        /// <param name="teFecho_Tipo">Tipo Documento Fecho</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool AlteraCampoFechoTipo(int inDocumento_Numero, string teDocumento_Tipo, int inFecho_Numero, string teFecho_Tipo, out string saiMensagem)
        {

            #region QUERY
            // Links a header to the document that closed it by setting teFecho_Tipo and
            // inFecho_Numero. VerificaExisteDocumentoFecho, DevolveDocumentosPeloFecho and the
            // documentoFaturado filter read this link.
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("		     [teFecho_Tipo] = @teFecho_Tipo");
            query.Append("		    ,[inFecho_Numero] = @inFecho_Numero");
            query.Append("		WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero");

            // ToString runs before the try, so a null teFecho_Tipo or teDocumento_Tipo throws to
            // the caller instead of returning false.
            list.Add(new Connection.ParametrosSql("@teFecho_Tipo", teFecho_Tipo.ToString()));
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo.ToString()));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@inFecho_Numero", inFecho_Numero.ToString()));
            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region DevolveRegistos_OrPendentesTempos
        /// <summary>
        /// devolve todos os registos que obecedeçam aos parâmetros passados V2 - retirar parametros com lg desnecessário para poder ser reutilizadoo com maior consistencia no módulo de ofimáticas
        /// </summary>
        /// <param name="estados">Lista dos estados</param>
        /// <param name="documentos">Lista documentos</param>
        /// <param name="pesquisa">sigla,proprietario,matricula</param>
        /// <param name="filial">número da filial</param>
        /// <param name="dataFim">data prevista de entrega</param>
        /// <param name="funcionario">número do funcionário</param>
        /// <param name="ficheiro">Nome do ficheiro que contem a query que vamos usar</param>
        /// <returns></returns>
        public List<OfiOr_Model> DevolveRegistos_OrPendentesTempos(List<int> estados, List<string> documentos, string pesquisa, int filial, DateTime dataFim, int funcionario, string ficheiro)
        {
            #region PROJECTO

            // Fills a different template for pending work orders: types, excluded states, a free
            // search, branch, a latest start date and an employee. The template must contain
            // tbViaturas and an alias Tarefas for the search and employee fragments to resolve,
            // and its rows are mapped to OfiOr_Model.
            string whereQuery = string.Empty;
            string query = string.Empty;
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query = QueryPrincipal(ficheiro);


            #region TIPOS DOCUMENTO

            if (documentos.Any())
            {
                // Types are bound as @listaDocumento0..n, qualified with the table name.
                whereQuery = " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (" + ListaParametros("@listaDocumento", documentos, list) + ") ";
                query = query.Replace("@teDocumentoTipo", whereQuery);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }
            #endregion

            #region ESTADOS DOCUMENTOS

            // States are always excluded here (NOT IN); the codes are written into the text.
            if (estados.Any())
            {
                whereQuery = " AND tbVendas_Cabecalhos.inEstado NOT IN (";

                foreach (int state in estados)
                {
                    whereQuery += string.Format("{0},", state);
                }

                whereQuery = whereQuery.Substring(0, whereQuery.Length - 1) + ") ";
                query = query.Replace("@teEstados", whereQuery);
            }
            else
            {
                query = query.Replace("@teEstados", "");
            }

            #endregion

            #region Pesquisa por matricula,sigla,proprietario
            if (!string.IsNullOrEmpty(pesquisa))
            {
                // One bound term is searched anywhere in the plate, the vehicle make, the vehicle
                // model and the document number. LIKE on the integer number compares its text, so
                // "12" matches 12, 120 and 312.
                whereQuery = " AND (tbVendas_Cabecalhos.teProcesso like '%'+@pesquisa+'%' or tbViaturas.teMarca like '%'+@pesquisa+'%' or tbViaturas.teModelo like '%'+@pesquisa+'%' or tbVendas_Cabecalhos.inDocumento_Numero like '%'+@pesquisa+'%') ";
                query = query.Replace("@pesquisa", whereQuery);
                list.Add(new Connection.ParametrosSql("@pesquisa", pesquisa));
            }
            else
            {
                query = query.Replace("@pesquisa", "");
            }
            #endregion

            #region DATAS
            // filial and funcionario are ints written into the text; values below 1 disable their
            // filters.
            if (filial >= 1)
            {
                whereQuery = $" AND tbVendas_Cabecalhos.byFilial = {filial} ";
                query = query.Replace("@filial", whereQuery);
            }
            else
            {
                query = query.Replace("@filial", "");
            }

            if (dataFim != DateTime.MinValue)
            {
                // Keeps orders whose start is at or before dataFim, written as a quoted
                // "yyyy-MM-dd HH:mm:ss" literal.
                whereQuery = " AND tbVendas_Cabecalhos.dhData_Inicio <= '" + dataFim.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                query = query.Replace("@dhData", whereQuery);
            }
            else
            {
                query = query.Replace("@dhData", "");
            }
            #endregion

            #region Funcionario
            if (funcionario >= 1)
            {
                // Refers to the Tarefas alias, which the template has to supply.
                whereQuery = $" AND Tarefas.inFuncionario = {funcionario} ";
                query = query.Replace("@funcionario", whereQuery);
            }
            else
            {
                query = query.Replace("@funcionario", "");
            }

            #endregion
            #endregion

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new OfiOr_Model (tabela)).ToList(); 
        }
        #endregion
        #region AlteraObservacoes
        /// <summary>
        /// Altera o campo observações, tomar em atenção que o documento tem que existir na base de dados
        /// </summary>
        /// <param name="inDocumento_Numero">Numero do Documento</param>
        /// <param name="teDocumento_Tipo">Tipo do Documento</param>
        /// <param name="teObservacao">String observação</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool AlteraObservacoes(int inDocumento_Numero, string teDocumento_Tipo, string teObservacao,out string saiMensagem)
        {

            #region QUERY
            // Replaces meObservacoes of one header with teObservacao.
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            query.Append("UPDATE [tbVendas_Cabecalhos]");
            query.Append("      SET");
            query.Append("		     [meObservacoes] = @teObservacao");
            query.Append("		WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero");

            // ToString runs before the try, so a null type or observation throws to the caller
            // instead of returning false.
            list.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo.ToString()));
            list.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            list.Add(new Connection.ParametrosSql("@teObservacao", teObservacao.ToString()));
            #endregion

            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region devolveDocVendaMaisRecenteExistefactura
        /// <summary>
        /// Método que devolve a linha do documento de venda mais recente com base no idArtigo, armazém e entidade fornecidos
        /// </summary>
        /// <param name="idArtigo">id do artigo</param>
        /// <param name="byArmazem"></param>
        /// <param name="idEntidade"></param>
        /// <returns></returns>
        public VendasDocMaisRecenteModel DevolveDocVendaMaisRecenteIdArtigo(int idArtigo,int byArmazem,int idEntidade)
        {
            #region PROJECTO

            #region QUERY

            // Gathers every line of the article in the given warehouse for the entity from three
            // line tables (tbVendas_Linhas, tbVendas_Guias_Linhas, tbVendas_Encomendas_Linhas).
            // Each table is joined to its header by its own type and number columns. The query
            // keeps only the line with the latest dhData_Execucao and returns it with the header's
            // type, number and emission date. ISNULL turns missing quantities and prices into 0.
            // The three ids are ints written into the text, and the result is null when nothing
            // matches.
            string query = "WITH CombinedResults AS ("
                + "    SELECT "
                + "        tbVendas_Cabecalhos.teDocumento_Tipo,"
                + "        tbVendas_Cabecalhos.inDocumento_Numero,"
                + "        tbVendas_Cabecalhos.dhData_Emissao,"
                + "        ISNULL(tbVendas_Linhas.nuQuantidade,0) nuQuantidade,"
                + "        ISNULL(tbVendas_Linhas.moPreco_Medio,0) moPreco_Medio,"
                + "        ISNULL(tbVendas_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado,"
                + "        ISNULL(tbVendas_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor,"
                + "        ISNULL(tbVendas_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto,"
                + "        ISNULL(tbVendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem,"
                + "        ISNULL(tbVendas_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado,"
                + "        tbVendas_Linhas.dhData_Execucao"
                + "    FROM tbVendas_Linhas (NOLOCK)"
                + "        INNER JOIN tbVendas_Cabecalhos (NOLOCK) ON tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Linhas.teDocumento_Tipo AND tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inDocumento_Numero "
                + $"    WHERE tbVendas_Linhas.inArtigo={idArtigo} AND tbVendas_Linhas.byArmazem={byArmazem} AND tbVendas_Cabecalhos.inEntidade={idEntidade} "
                + "    UNION ALL"
                + "        SELECT "
                + "            tbVendas_Cabecalhos.teDocumento_Tipo,"
                + "            tbVendas_Cabecalhos.inDocumento_Numero,"
                + "            tbVendas_Cabecalhos.dhData_Emissao,"
                + "            ISNULL(tbVendas_Guias_Linhas.nuQuantidade,0) nuQuantidade,"
                + "            ISNULL(tbVendas_Guias_Linhas.moPreco_Medio,0) moPreco_Medio,"
                + "            ISNULL(tbVendas_Guias_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado,"
                + "            ISNULL(tbVendas_Guias_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor,"
                + "            ISNULL(tbVendas_Guias_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto,"
                + "            ISNULL(tbVendas_Guias_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem,"
                + "            ISNULL(tbVendas_Guias_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado,"
                + "            tbVendas_Guias_Linhas.dhData_Execucao"
                + "        FROM tbVendas_Guias_Linhas (NOLOCK)"
                + "            INNER JOIN tbVendas_Cabecalhos (NOLOCK) ON tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Guias_Linhas.teGuia_Tipo AND tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Guias_Linhas.inGuia_Numero "
                + $"        WHERE tbVendas_Guias_Linhas.inArtigo={idArtigo} AND tbVendas_Guias_Linhas.byArmazem={byArmazem} AND tbVendas_Cabecalhos.inEntidade={idEntidade} "
                + "    UNION ALL"
                + "        SELECT "
                + "            tbVendas_Cabecalhos.teDocumento_Tipo,"
                + "            tbVendas_Cabecalhos.inDocumento_Numero,"
                + "            tbVendas_Cabecalhos.dhData_Emissao,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.nuQuantidade,0) nuQuantidade,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.moPreco_Medio,0) moPreco_Medio,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.moPreco_Unitario_Descontado,0) moPreco_Unitario_Descontado,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.moIva_Unitario_Valor,0) moIva_Unitario_Valor,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.moPreco_Unitario_Bruto,0) moPreco_Unitario_Bruto,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem,0) nuDesconto_Linha_Primeiro_Percentagem,"
                + "            ISNULL(tbVendas_Encomendas_Linhas.moPreco_Total_Descontado,0) moPreco_Total_Descontado,"
                + "            tbVendas_Encomendas_Linhas.dhData_Execucao"
                + "        FROM tbVendas_Encomendas_Linhas (NOLOCK)"
                + "            INNER JOIN tbVendas_Cabecalhos (NOLOCK) ON tbVendas_Cabecalhos.teDocumento_Tipo=tbVendas_Encomendas_Linhas.teEncomenda_Tipo AND tbVendas_Cabecalhos.inDocumento_Numero=tbVendas_Encomendas_Linhas.inEncomenda_Numero "
                + $"        WHERE tbVendas_Encomendas_Linhas.inArtigo={idArtigo} AND tbVendas_Encomendas_Linhas.byArmazem = {byArmazem} AND tbVendas_Cabecalhos.inEntidade={idEntidade} "
                + ") "
                + "SELECT TOP 1"
                + "    teDocumento_Tipo,"
                + "    inDocumento_Numero,"
                + "    dhData_Emissao,"
                + "    nuQuantidade,"
                + "    moPreco_Medio,"
                + "    moPreco_Unitario_Descontado,"
                + "   moIva_Unitario_Valor,"
                + "    moPreco_Unitario_Bruto,"
                + "    nuDesconto_Linha_Primeiro_Percentagem,"
                + "    moPreco_Total_Descontado"
                + " FROM CombinedResults"
                + " ORDER BY dhData_Execucao DESC";

            #endregion

            // FirstOrDefault yields null when no line matches; this GetRegistos call passes no
            // parameter list.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela => new VendasDocMaisRecenteModel(tabela)).FirstOrDefault();
            #endregion

        }
        #endregion
        #region Devolve nrDocumento Que veio das Compras
        /// <summary>
        /// Devolve os números dos documentos de venda que vieram do documento de compras indicado
        /// </summary>
        /// <param name="tipoDoc">tipo do documento de venda</param>
        /// <param name="listaNrDocs">lista com o nr. Documentos</param>
        /// <param name="docCompras">tipo do documento de compras</param>
        /// <returns></returns>
        public List<int> DevolveNrDocumentoQueVieramCompras(string tipoDoc, List<int> listaNrDocs, string docCompras)
        {
            #region PROJECTO

            #region QUERY

            // @docCompras is bound for every call, null becoming an empty string, because all
            // three branches use it; @tipoDoc is bound only when the type filter is added.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@docCompras", docCompras ?? string.Empty)
            };

            if (!string.IsNullOrEmpty(tipoDoc))
            {
                list.Add(new Connection.ParametrosSql("@tipoDoc", tipoDoc));
            }

            // First branch: headers reached through order lines whose teCompra_Tipo is the
            // purchase type.
            string query = "SELECT "
                + "    tbVendas_Cabecalhos.inDocumento_Numero "
                + " FROM tbVendas_Cabecalhos "
                + "    INNER JOIN tbVendas_Encomendas_Linhas ON tbVendas_Encomendas_Linhas.inEncomenda_Numero=tbVendas_Cabecalhos.inDocumento_Numero AND tbVendas_Encomendas_Linhas.teEncomenda_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo"
                + " WHERE tbVendas_Encomendas_Linhas.teCompra_Tipo=@docCompras ";

            // The numbers are ints joined into an inline list: 3 and 7 give "IN (3,7)". An empty
            // list drops the number filter.
            if (listaNrDocs.Any())
            {
                string stringListaNrDoc = string.Join(",", listaNrDocs);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            if (!string.IsNullOrEmpty(tipoDoc))
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo=@tipoDoc ";
            }

            // The statement continues through the region directive: this GROUP BY ends the first
            // SELECT and UNION starts the second, over tbVendas_Linhas. UNION without ALL also
            // removes numbers repeated across branches. Only numbers are returned, so when tipoDoc
            // is empty, headers of different types that share a number appear once.
            query += "GROUP BY tbVendas_Cabecalhos.inDocumento_Numero "

            #region UNION COMPRAS
            + "UNION "
                + "  SELECT "
                + "      tbVendas_Cabecalhos.inDocumento_Numero "
                + "  FROM tbVendas_Cabecalhos "
                + "      INNER JOIN tbVendas_Linhas ON tbVendas_Linhas.inDocumento_Numero=tbVendas_Cabecalhos.inDocumento_Numero AND tbVendas_Linhas.teDocumento_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo"
                + "  WHERE tbVendas_Linhas.teCompra_Tipo=@docCompras ";

            if (listaNrDocs.Any())
            {
                string stringListaNrDoc = string.Join(",", listaNrDocs);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            if (!string.IsNullOrEmpty(tipoDoc))
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo=@tipoDoc ";
            }

            // Ends the second SELECT and opens the third, over guide lines, in the same
            // expression.
            query += "GROUP BY tbVendas_Cabecalhos.inDocumento_Numero "
            #endregion

            #region UNION COMPRAS
            + " UNION "
                + "   SELECT "
                + "       tbVendas_Cabecalhos.inDocumento_Numero "
                + "   FROM tbVendas_Cabecalhos "
                + "       INNER JOIN tbVendas_Guias_Linhas ON tbVendas_Guias_Linhas.inGuia_Numero=tbVendas_Cabecalhos.inDocumento_Numero AND tbVendas_Guias_Linhas.teGuia_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo"
                + "   WHERE tbVendas_Guias_Linhas.teCompra_Tipo=@docCompras ";


            if (listaNrDocs.Any())
            {
                string stringListaNrDoc = string.Join(",", listaNrDocs);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            if (!string.IsNullOrEmpty(tipoDoc))
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo=@tipoDoc ";
            }

            // Each branch groups by number, so a header with several matching lines gives one row.
            query += "GROUP BY tbVendas_Cabecalhos.inDocumento_Numero ";
            #endregion

            #endregion

            // Field<int> needs inDocumento_Numero to be a non-null int column.
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => tabela.Field<int>("inDocumento_Numero")).ToList();
            #endregion
        }
        #endregion
        #region DevolveDocumentosEncomendasComprasSatisfeita
        /// <summary>
        /// Devolve a lista de tuples com os nrDocumentos e o fechoTipo
        /// </summary>
        /// <param name="documentoComprasEncomenda">documeto de Compras</param>
        /// <param name="tiposDoc">lista com os tipos de documentos</param>
        /// <param name="numerosDoc">lista com os numeros documentos</param>
        /// <param name="inEstadoSatisfeito">estado do documento no compras tem que ser satisfeito</param>
        /// <returns></returns>
        public List<Tuple<int, string, string>> DevolveDocumentosEncomendasComprasSatisfeita(string documentoComprasEncomenda, List<string> tiposDoc, List<int> numerosDoc, int inEstadoSatisfeito)
        {
            #region PROJECTO

            #region QUERY
            // Finds sales headers whose lines in any of the three line tables point to a purchase
            // document of type documentoComprasEncomenda whose purchase header has state
            // inEstadoSatisfeito. It returns number, type and closing type for each header.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@documentoCompras", documentoComprasEncomenda ?? string.Empty)
            };

            // The type list is bound once and its names are reused in all three branches, which
            // named parameters allow; with no types, no type filter is added anywhere.
            string parametrosTipos = tiposDoc.Any() ? ListaParametros("@tipoDocumento", tiposDoc, list) : string.Empty;

            string query = "SELECT "
                + "    tbVendas_Cabecalhos.inDocumento_Numero,"
                + "    tbVendas_Cabecalhos.teDocumento_Tipo,"
                + "    tbVendas_Cabecalhos.teFecho_Tipo"
                + " FROM tbVendas_Cabecalhos"
                + "    INNER JOIN tbVendas_Linhas ON tbVendas_Linhas.teDocumento_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo AND tbVendas_Linhas.inDocumento_Numero=tbVendas_Cabecalhos.inDocumento_Numero"
                + "    INNER JOIN tbCompras_Cabecalhos ON tbCompras_Cabecalhos.teDocumento_Tipo=tbVendas_Linhas.teCompra_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbVendas_Linhas.inCompra_Numero"
                + " WHERE "
                + "    tbVendas_Linhas.teCompra_Tipo=@documentoCompras "
                + $"    AND tbCompras_Cabecalhos.inEstado={inEstadoSatisfeito} ";


            if (tiposDoc.Any())
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (" + parametrosTipos + ") ";
            }

            if (numerosDoc.Any())
            {
                // The numbers are ints joined into an inline IN list; an empty list drops the
                // number filter.
                string stringListaNrDoc = string.Join(",", numerosDoc);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            // GROUP BY collapses a header with several matching lines to one row, and UNION then
            // drops (number, type, closing type) rows that appear in more than one branch.
            query += "GROUP BY "
                + "    tbVendas_Cabecalhos.inDocumento_Numero,tbVendas_Cabecalhos.teDocumento_Tipo,tbVendas_Cabecalhos.teFecho_Tipo "

                            + "   UNION  "
                            + "       SELECT "
                            + "           tbVendas_Cabecalhos.inDocumento_Numero,"
                            + "           tbVendas_Cabecalhos.teDocumento_Tipo,"
                            + "           tbVendas_Cabecalhos.teFecho_Tipo"
                            + "       FROM tbVendas_Cabecalhos"
                            + "           INNER JOIN tbVendas_Guias_Linhas ON tbVendas_Guias_Linhas.teGuia_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo AND tbVendas_Guias_Linhas.inGuia_Numero=tbVendas_Cabecalhos.inDocumento_Numero"
                            + "           INNER JOIN tbCompras_Cabecalhos ON tbCompras_Cabecalhos.teDocumento_Tipo=tbVendas_Guias_Linhas.teCompra_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbVendas_Guias_Linhas.inCompra_Numero"
                            + "       WHERE "
                            + "           tbVendas_Guias_Linhas.teCompra_Tipo=@documentoCompras "
                            + $"          AND tbCompras_Cabecalhos.inEstado={inEstadoSatisfeito} ";


            if (tiposDoc.Any())
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (" + parametrosTipos + ") ";
            }

            if (numerosDoc.Any())
            {
                string stringListaNrDoc = string.Join(",", numerosDoc);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            // Ends the second branch, over guide lines, and opens the third, over order lines.
            query += "GROUP BY "
                + "    tbVendas_Cabecalhos.inDocumento_Numero,tbVendas_Cabecalhos.teDocumento_Tipo,tbVendas_Cabecalhos.teFecho_Tipo "

                + "UNION "
                + "  SELECT "
                + "      tbVendas_Cabecalhos.inDocumento_Numero,"
                + "      tbVendas_Cabecalhos.teDocumento_Tipo,"
                + "      tbVendas_Cabecalhos.teFecho_Tipo "
                + "  FROM tbVendas_Cabecalhos"
                + "      INNER JOIN tbVendas_Encomendas_Linhas ON tbVendas_Encomendas_Linhas.teEncomenda_Tipo=tbVendas_Cabecalhos.teDocumento_Tipo AND tbVendas_Encomendas_Linhas.inEncomenda_Numero=tbVendas_Cabecalhos.inDocumento_Numero"
                + "      INNER JOIN tbCompras_Cabecalhos ON tbCompras_Cabecalhos.teDocumento_Tipo=tbVendas_Encomendas_Linhas.teCompra_Tipo AND tbCompras_Cabecalhos.inDocumento_Numero=tbVendas_Encomendas_Linhas.inCompra_Numero"
                + "  WHERE "
                + "   tbVendas_Encomendas_Linhas.teCompra_Tipo=@documentoCompras"
                + $"     AND tbCompras_Cabecalhos.inEstado={inEstadoSatisfeito} ";

            if (tiposDoc.Any())
            {
                query += " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (" + parametrosTipos + ") ";
            }

            if (numerosDoc.Any())
            {
                string stringListaNrDoc = string.Join(",", numerosDoc);

                query += " AND tbVendas_Cabecalhos.inDocumento_Numero IN (" + stringListaNrDoc + ") ";
            }

            query += "GROUP BY "
                + "    tbVendas_Cabecalhos.inDocumento_Numero,tbVendas_Cabecalhos.teDocumento_Tipo,tbVendas_Cabecalhos.teFecho_Tipo";

            #endregion

            // Field<string> gives null for a NULL teFecho_Tipo; Field<int> needs a non-null
            // number.
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new Tuple<int, string, string>(tabela.Field<int>("inDocumento_Numero"), tabela.Field<string>("teDocumento_Tipo"), tabela.Field<string>("teFecho_Tipo"))).ToList();
            #endregion

        }
        #endregion
        #region GuardaUrlFaturaTornevan
        /// <summary>
        /// Guarda o url da Fatura na autoridade de certificação dos produtos
        /// </summary>
        /// <param name="inDocNumero">numero do documento</param>
        /// <param name="teDocTipo">tipo do documento</param>
        /// <param name="url">url</param>
        /// <param name="saiMensagem">Sai Mensagem</param>
        /// <returns></returns>
        public bool GuardaUrlFaturaTornevan(int inDocNumero, string teDocTipo, string url, out string saiMensagem)
        {
            #region QUERY

            // Stores url in teAssinatura_Dados of one header. DevolveFaturasOrsFaturadas reads
            // that column back as UrlGiaf, and AlteraRegisto and AlteraRegistoZensazo also set it
            // from the model, so a later full update replaces it with whatever the model holds.
            string query = "UPDATE tbVendas_Cabecalhos SET "
                + "     teAssinatura_Dados=@url WHERE teDocumento_Tipo=@docTipo AND inDocumento_Numero=@nrDoc ";

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@url", url),
                new Connection.ParametrosSql("@docTipo", teDocTipo),
                new Connection.ParametrosSql("@nrDoc", inDocNumero.ToString())
            };

            #endregion

            // Any exception from SetExecuta becomes false with its message.
            try
            {
                coneccao.SetExecuta(query.ToString(), list);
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
        #region DevolveFaturasOrsFaturadas
        /// <summary>
        /// Devolve faturas das Ors Faturadas
        /// </summary>
        /// <param name="cliente">cliente</param>
        /// <param name="nif">nif</param>
        /// <param name="dataEmissaoInicial">data emissao inicial</param>
        /// <param name="dataEmissaoFinal">data emissao final</param>
        /// <param name="docsfaturacao">documentos de faturação O que sai para cliente</param>
        /// <param name="docFaturacao">documento faturação O que sai para cliente</param>
        /// <param name="nrDocFaturacao">numero documento faturação O que sai para cliente</param>
        /// <param name="docGiaf">doc giaf</param>
        /// <param name="page">Página</param>
        /// <param name="nRegistos">n Registos</param>
        /// <param name="totalRegistos">Devolve o total de registos</param>
        /// <returns></returns>
        public List<VendasOrsFaturadasModel> DevolveFaturasOrsFaturadas(string cliente, string nif, DateTime? dataEmissaoInicial, DateTime? dataEmissaoFinal, List<string> docsfaturacao, string docFaturacao, int? nrDocFaturacao, string docGiaf, int? page, int? nRegistos, out int totalRegistos)
        {
            #region PROJETO

            #region QUERY
            // Lists headers of the given billing types, newest first, with optional filters on
            // name, NIF, emission range, a single type, number and teRequisicao. A separate count
            // query gets the same WHERE.
            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>();

            // The types are bound once as @listaFaturacao0..n and used by both statements. This
            // call runs for every request, so docsfaturacao must hold at least one type for the IN
            // list to have content.
            string temp = ListaParametros("@listaFaturacao", docsfaturacao, list);

            string query = "SELECT " +
                    "faturas.teDocumento_Tipo TipoDocFaturacao, " +
                    "faturas.inDocumento_Numero NrDocFaturacao, " +
                    "faturas.dhData_Emissao DataEmissao, " +
                    "faturas.teNome NomeCliente, " +
                    "faturas.teContribuinte NifCliente, " +
                    "faturas.teRequisicao FaturaGiaf, " +
                    "faturas.moTotal_Liquido Total, " +
                    "faturas.teAssinatura_Dados UrlGiaf " +
                    "FROM tbVendas_Cabecalhos faturas (NOLOCK)" +
                    "WHERE faturas.teDocumento_Tipo in (" + temp + ") ";


            string queryCount = "SELECT COUNT(*) FROM tbVendas_Cabecalhos faturas (NOLOCK) WHERE faturas.teDocumento_Tipo in (" + temp + ") ";

            // The name is matched anywhere in teNome; NIF, type and teRequisicao below are exact
            // matches.
            if (!string.IsNullOrEmpty(cliente))
            {
                query += " AND faturas.teNome LIKE '%'+@cliente+'%' ";
                queryCount += " AND faturas.teNome LIKE '%'+@cliente+'%' ";
                list.Add(new Connection.ParametrosSql("@cliente", cliente));
            }

            if (!string.IsNullOrEmpty(nif))
            {
                query += " AND faturas.teContribuinte=@nif ";
                queryCount += " AND faturas.teContribuinte=@nif ";
                list.Add(new Connection.ParametrosSql("@nif", nif));
            }

            if (dataEmissaoInicial != null && dataEmissaoInicial > DateTime.MinValue)
            {
                // Dates are written into the text as quoted "yyyy-MM-dd HH:mm:ss" literals and
                // apply only when set and later than DateTime.MinValue.
                query += " AND faturas.dhData_Emissao>='" + dataEmissaoInicial.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                queryCount += " AND faturas.dhData_Emissao>='" + dataEmissaoInicial.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }

            if (dataEmissaoFinal != null && dataEmissaoFinal > DateTime.MinValue)
            {
                query += " AND faturas.dhData_Emissao<='" + dataEmissaoFinal.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                queryCount += " AND faturas.dhData_Emissao<='" + dataEmissaoFinal.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }

            if (!string.IsNullOrEmpty(docFaturacao))
            {
                query += " AND faturas.teDocumento_Tipo=@docFaturacao ";
                queryCount += " AND faturas.teDocumento_Tipo=@docFaturacao ";
                list.Add(new Connection.ParametrosSql("@docFaturacao", docFaturacao));
            }

            if (nrDocFaturacao != null && nrDocFaturacao > 0)
            {
                // The nullable number is formatted into the text only when above 0.
                query += $" AND faturas.inDocumento_Numero={nrDocFaturacao} ";
                queryCount += $" AND faturas.inDocumento_Numero={nrDocFaturacao} ";
            }


            if (!string.IsNullOrEmpty(docGiaf))
            {
                query += " AND faturas.teRequisicao=@docGiaf ";
                queryCount += " AND faturas.teRequisicao=@docGiaf ";
                list.Add(new Connection.ParametrosSql("@docGiaf", docGiaf));
            }

            query += " ORDER BY faturas.dhData_Emissao DESC ";

            #region PAGINAÇÃO

            // The offset is computed here instead of being bound: page 2 with 25 per page gives
            // OFFSET 25 ROWS FETCH NEXT 25. Unless both values are positive, every matching row is
            // returned; paging does not affect the count.
            if (page != null && page > 0 && nRegistos != null && nRegistos > 0 )
            {
                page = (page -1);
                var ofset = (page.Value * nRegistos.Value);

                query += $" OFFSET {ofset} ROWS FETCH NEXT {nRegistos} ROWS ONLY ";
            }


            #endregion
            #endregion

            // The count is read from the first cell of queryCount's result, with the same filter
            // parameters as the list.
            totalRegistos = int.Parse(coneccao.GetRegistos(queryCount, list).Tables[0].Rows[0].ItemArray[0].ToString());

            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new VendasOrsFaturadasModel(tabela)).ToList();

            #endregion
        }
        #endregion
        #region DevolveDocumentosPeloFecho
        /// <summary>
        /// Devolve os documentos pelo tipo fecho e inFecho
        /// </summary>
        /// <param name="tefechoTipo">tefechoTipo</param>
        /// <param name="inFechoNumero">inFechoNumero</param>
        /// <returns></returns>
        public List<Tuple<string, int>> DevolveDocumentosPeloFecho(string tefechoTipo,int inFechoNumero)
        {
            #region PROJETO

            #region QUERY

            // Reverse of the closing link: every header closed by the given type and number.
            // ISNULL makes sure Field<string> and Field<int> below get non-null values.
            // inFechoNumero is an int written into the text, and the type is bound, null becoming
            // an empty string.
            string query = "SELECT "
                + "     ISNULL(teDocumento_Tipo,'') teDocumento_Tipo,"
                + "     ISNULL(inDocumento_Numero,0) inDocumento_Numero"
                + " FROM tbVendas_Cabecalhos (NOLOCK) " +
                $"WHERE teFecho_Tipo=@teFechoTipo AND inFecho_Numero={inFechoNumero}";

            List<Connection.ParametrosSql> list = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@teFechoTipo", tefechoTipo ?? string.Empty)
            };
            #endregion

            // Each row becomes a (type, number) pair; an empty result gives an empty list.
            return coneccao.GetRegistos(query, list).Tables[0].AsEnumerable().Select(tabela => new Tuple<string, int>(tabela.Field<string>("teDocumento_Tipo"),tabela.Field<int>("inDocumento_Numero"))).ToList();

            #endregion

        }
        #endregion
        #endregion
    }
}
