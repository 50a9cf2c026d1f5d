/*
 * Reads and writes rows of the tbViaturas table through one Connection built from the bd value
 * given to the constructor. Most lookups strip '-' from both the stored teMatricula and the
 * argument before comparing, so input with or without dashes finds the same row; ExisteViatura,
 * Viaturas_AutoCompleteMatricula and the write methods compare teMatricula as given. The two
 * listing methods append the same filters to a SELECT and to a COUNT(*) that share one parameter
 * list, return the count through totalRegistos, then add ORDER BY and optional OFFSET/FETCH
 * paging. Write methods catch exceptions and report them through a bool and an out message, while
 * most read methods let them propagate.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Holds no per-call state apart from the connection object. Each method builds its own SQL
    /// text and its own list of Connection.ParametrosSql, so calls do not depend on each other's
    /// order.
    /// </summary>
    public class tbViaturas_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every method. All SQL runs through its
        /// GetRegistos, GetTemRegistos or SetExecuta.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// The bd string goes straight to the Connection constructor. Nothing here checks it, so
        /// any problem with it shows up in that constructor or on the first query.
        /// </summary>
        public tbViaturas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            // The reader is closed only after ReadToEnd returns. The StringBuilder just wraps this
            // single Append, so the result is exactly the file contents.
            System.IO.StreamReader sr = new System.IO.StreamReader(ficheiro);
            sql.Append(sr.ReadToEnd());
            sr.Close();

            return sql.ToString();
        }

        /// <summary>
        /// Returns true when at least one row's teMatricula, with its dashes removed, equals the
        /// argument with its dashes removed. For example, "12-AB-34" and "12AB34" both match a
        /// stored "12-AB-34". A null matricula throws NullReferenceException at the Replace call
        /// before any query runs.
        /// </summary>
        public bool VerificaExisteRegisto(string matricula)
        {
            // Applying REPLACE on the column side makes the comparison independent of how dashes
            // were stored. It also means the comparison works on computed values of every row.
            string sql = "SELECT COUNT(*) " +
                          "FROM tbViaturas WHERE Replace(tbViaturas.teMatricula, '-', '')=@matricula";

            // The argument is cleaned the same way as the column, so both sides of the equality
            // are dash-free.
            var sqlProp = new List<Connection.ParametrosSql> {
                                                              new Connection.ParametrosSql("@matricula", matricula.Replace("-", ""))
                                                             };

            // Reads the first table of the DataSet that GetRegistos returns. COUNT(*) without
            // GROUP BY always yields exactly one row, even when no rows match.
            var res = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            // The count cell is turned into text and parsed back into an int. For example, a count
            // of 2 gives "2", then 2, then true; a count of 0 gives false.
            return int.Parse(res.Rows[0].ItemArray[0].ToString()) > 0;
        }

        /// <summary>
        /// Returns the first row whose teMatricula matches the dash-free argument, as a
        /// MatriculaMarcaModeloModel, or null when nothing matches. Without an ORDER BY, if several
        /// stored values collapse to the same dash-free text, which row comes first is up to the
        /// server.
        /// </summary>
        public MatriculaMarcaModeloModel DevolveViaturaMatricula(string matricula)
        {
            // ISNULL turns NULL columns into empty strings, so the model constructor receives ''
            // and never DBNull for these three columns.
            string sql = "SELECT " +
                         "  ISNULL(teMatricula,'') teMatricula, " +
                         "  ISNULL(teMarca,'') teMarca, " +
                         "  ISNULL(teModelo,'') teModelo " +
                         "FROM tbViaturas " +
                         "WHERE Replace(tbViaturas.teMatricula, '-', '')=@matricula";

            var sqlProp = new List<Connection.ParametrosSql> {
                                                              new Connection.ParametrosSql("@matricula", matricula.Replace("-", ""))
                                                             };

            var tab = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            // FirstOrDefault is what yields null on an empty result. Callers must check for null
            // before using the model.
            var res = tab.AsEnumerable().Select(tabela => new MatriculaMarcaModeloModel(tabela)).FirstOrDefault();

            return res;
        }

        /// <summary>
        /// Lists teMatricula, teMarca and teModelo for rows in teMatricula order, optionally
        /// limited to one exact dash-free teMatricula, and optionally paged. totalRegistos always
        /// receives the unpaged count of the filtered rows, so a caller can work out the number of
        /// pages.
        /// </summary>
        public List<MatriculaMarcaModeloModel> DevolveViaturasSimplificado(string matricula, int? pagina, int? nRegistos, out int totalRegistos)
        {
            // Ending with WHERE 1=1 lets each optional filter start with AND, whether or not
            // another filter came before it.
            string sql = "SELECT " +
                         "  ISNULL(teMatricula,'') teMatricula, " +
                         "  ISNULL(teMarca,'') teMarca, " +
                         "  ISNULL(teModelo,'') teModelo " +
                         "FROM tbViaturas " +
                         "WHERE 1=1 ";

            // The count query gets exactly the same filter text as the row query. If a filter is
            // added to one and not the other, totalRegistos stops matching the rows that can be
            // paged through.
            string sqlCount = "SELECT COUNT(*) " +
                              "FROM tbViaturas " +
                              "WHERE 1=1 ";

            // One parameter list serves both queries. It is empty when no filter applies, and it
            // holds @matricula only when both SQL strings reference it.
            var sqlProp = new List<Connection.ParametrosSql>();

            // IsNullOrEmpty treats null and "" as no filter, but a value of spaces is applied as a
            // filter. DevolveRegistos uses IsNullOrWhiteSpace instead.
            if (!string.IsNullOrEmpty(matricula))
            {
                sql += " AND Replace(tbViaturas.teMatricula, '-', '')=@matricula ";
                sqlCount += " AND Replace(tbViaturas.teMatricula, '-', '')=@matricula ";

                sqlProp.Add(new Connection.ParametrosSql("@matricula",
                                                         matricula.Replace("-", "")));
            }

            // OFFSET/FETCH in SQL Server requires an ORDER BY, so this clause must be appended
            // before the paging text below. Ordering by teMatricula also keeps pages stable
            // between calls.
            sql += "ORDER BY teMatricula ";
            // The count runs before paging is added and uses sqlCount, which never gets ORDER BY
            // or OFFSET, so it reflects every filtered row.
            totalRegistos = int.Parse(coneccao.GetRegistos(sqlCount,
                                                           sqlProp).Tables[0].Rows[0].ItemArray[0].ToString());

            // With nullable ints, a null pagina or nRegistos makes the comparison false, and so
            // does a value of zero or less. In all these cases paging is skipped and every
            // filtered row is returned.
            if (pagina > 0 && nRegistos > 0)
            {
                // pagina is 1-based for the caller. Decrementing it turns it into the number of
                // whole pages to skip.
                pagina--;
                // Example: pagina 3 and nRegistos 20 give pagina 2 after the decrement, then Skip
                // 40, so the query returns rows 41 to 60 of the ordered result.
                var Skip = (int)(pagina * nRegistos);
                sql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", Skip, nRegistos);
            }

            // Runs the row query with the same parameters as the count. Each DataRow becomes one
            // MatriculaMarcaModeloModel in query order.
            var tab = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            var res = tab.AsEnumerable().Select(tabela => new MatriculaMarcaModeloModel(tabela))
                                        .ToList();

            return res;
        }

        /// <summary>
        /// Builds a filtered listing from the SELECT text in ficheiro and returns a
        /// tbViaturas_Model per row, with the filtered count in totalRegistos. Every text filter is
        /// a substring match, and the filters combine with AND. Rows with loInactivo = 1 are left
        /// out unless mostraInativos is true.
        /// </summary>
        public List<tbViaturas_Model> DevolveRegistos(string matricula,
                                                      string teMarca,
                                                      string teModelo,
                                                      string pesquisaGenerica,
                                                      int? pagina,
                                                      int? numeroRegistos,
                                                      bool? mostraInativos,
                                                      string ficheiro,
                                                      out int totalRegistos)
        {
            var sqlProp = new List<Connection.ParametrosSql>();
            // The base query comes from disk on every call. The filters below assume the file's
            // FROM includes tbViaturas, because the conditions name tbViaturas columns.
            string sql = QueryPrincipal(ficheiro);
            // The count query targets tbViaturas directly, without the file's SELECT. Every filter
            // condition appended to it must therefore name only columns of tbViaturas.
            string sqlCont = "SELECT COUNT(*) FROM tbViaturas ";

            // WHERE 1=1 lets each optional condition begin with AND.
            sql += "WHERE 1=1 ";
            sqlCont += " WHERE 1=1 ";

            // IsNullOrWhiteSpace means a value of only spaces adds no filter, which is unlike the
            // IsNullOrEmpty check in DevolveViaturasSimplificado.
            if (!string.IsNullOrWhiteSpace(matricula))
            {
                // This is a contains match on the dash-free value. Example: "12-AB" becomes
                // "12AB", which matches a stored "X12-AB-9" because its dash-free form "X12AB9"
                // contains it. The parameter is concatenated into the LIKE pattern, so any '%' or
                // '_' typed by the user also acts as a wildcard.
                sql += "  and Replace(tbViaturas.teMatricula, '-', '') LIKE '%' + @matricula + '%' ";
                sqlCont += "  and Replace(tbViaturas.teMatricula, '-', '') LIKE '%' + @matricula + '%' ";
                sqlProp.Add(new Connection.ParametrosSql("@matricula", matricula.Replace("-", "")));
            }

            if (!string.IsNullOrWhiteSpace(teMarca))
            {
                // The teMarca value is passed as typed, with no dash removal, and matched as a
                // substring of the teMarca column.
                sql += " AND teMarca LIKE '%' + @teMarca + '%' ";
                sqlCont += " AND teMarca LIKE '%' + @teMarca + '%' ";
                sqlProp.Add(new Connection.ParametrosSql("@teMarca", teMarca));
            }

            if (!string.IsNullOrWhiteSpace(teModelo))
            {
                // The teModelo value is matched as a substring in the same way as teMarca.
                sql += " AND teModelo LIKE '%' + @teModelo + '%' ";
                sqlCont += " AND teModelo LIKE '%' + @teModelo + '%' ";
                sqlProp.Add(new Connection.ParametrosSql("@teModelo", teModelo));
            }

            // A single search text is checked against four columns, and a row qualifies if any of
            // them contains it. The parentheses keep these ORs together, so they cannot combine
            // with the ANDs of the other filters.
            if (!string.IsNullOrWhiteSpace(pesquisaGenerica))
            {
                sql += " AND ( teChassi LIKE '%' + @pesquisaGenerica + '%' OR " +
                       " teComplementar_15 LIKE '%' + @pesquisaGenerica + '%' " +
                       " OR " +
                       " tbViaturas.teContribuinte LIKE '%' + @pesquisaGenerica + '%' " +
                       " OR " +
                       " teNome LIKE '%' + @pesquisaGenerica + '%' ) ";
                // This is the same grouped condition as in the row query. The two copies must be
                // kept identical, or totalRegistos will disagree with the rows returned.
                sqlCont += " AND ( teChassi LIKE '%' + @pesquisaGenerica + '%' OR " +
                       " teComplementar_15 LIKE '%' + @pesquisaGenerica + '%' " +
                       " OR " +
                       " tbViaturas.teContribuinte LIKE '%' + @pesquisaGenerica + '%' " +
                       " OR " +
                       " teNome LIKE '%' + @pesquisaGenerica + '%' )  ";
                // The parameter is added once, even though the SQL references it four times. Every
                // reference to the same named parameter receives this one value.
                sqlProp.Add(new Connection.ParametrosSql("@pesquisaGenerica", pesquisaGenerica));
            }

            // Only an explicit true shows inactive rows. Both null and false add the loInactivo =
            // 0 condition, so leaving the argument out hides rows that Inativa_Viatura has marked.
            if (mostraInativos != true)
            {
                sql += " AND tbViaturas.loInactivo = 0";
                sqlCont += " AND tbViaturas.loInactivo = 0";
            }

            // This ORDER BY must come before the OFFSET clause below, which SQL Server rejects
            // without one.
            sql += "ORDER BY teMatricula ";

            // As in DevolveViaturasSimplificado, paging applies only when both values are set and
            // positive. A null or zero value returns every filtered row.
            if (pagina > 0 && numeroRegistos > 0)
            {
                pagina--;
                // Example: pagina 2 and numeroRegistos 50 give pagina 1 after the decrement, then
                // Skip 50, so rows 51 to 100 come back.
                var Skip = (int)(pagina * numeroRegistos);
                sql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", Skip, numeroRegistos);

                // The count runs before the row query and uses the shared parameter list. It
                // reflects all filtered rows, whatever the page size.
                totalRegistos = int.Parse(coneccao.GetRegistos(sqlCont,
                                                               sqlProp).Tables[0].Rows[0].ItemArray[0].ToString());

                // In paged mode, the file's @paginado token becomes a window count. SQL Server
                // evaluates COUNT(*) OVER() before OFFSET/FETCH, so every row of the page carries
                // the full filtered total. For example, 57 matches with a page size of 20 give
                // Total = 57 on each of the 20 rows.
                sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Outside paging, the count is still run, so totalRegistos is set on both paths,
                // as an out parameter must be.
                totalRegistos = int.Parse(coneccao.GetRegistos(sqlCont,
                                                               sqlProp).Tables[0].Rows[0].ItemArray[0].ToString());
                // Here the token becomes a constant column named Total with value 0, so the file's
                // SELECT list keeps the same shape in both modes.
                sql = sql.Replace("@paginado", "0 Total");
            }

            // Each DataRow is passed to the tbViaturas_Model constructor. The file's SELECT list
            // must therefore supply the columns that constructor reads, including Total.
            var tabela = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            var res = tabela.AsEnumerable().Select(tabela2 => new tbViaturas_Model(tabela2)).ToList();

            return res;
        }


        /// <summary>
        /// Returns every teMatricula whose dash-free form contains the dash-free argument, in no
        /// defined order. Unlike Viaturas_AutoCompleteMatricula, this is a contains match and not a
        /// prefix match.
        /// </summary>
        public List<string> DevolveViaturasAutocomplete(string matricula)
        {
            string sql = "SELECT teMatricula FROM tbViaturas WHERE Replace(tbViaturas.teMatricula, '-', '') LIKE '%' + @matricula + '%'";

            // A null argument is treated as "". The pattern then becomes '%%', which matches every
            // row with a non-null teMatricula, so a null argument lists them all.
            var sqlProp = new List<Connection.ParametrosSql> {
                                                              new Connection.ParametrosSql("@matricula", (matricula ?? "").Replace("-", ""))
                                                             };

            // Starts as an empty list, so the method returns an empty list and not null when no
            // rows come back.
            List<string> sai = new List<string>();
            var dt = coneccao.GetRegistos(sql, sqlProp);
            // The checks on table and row counts guard against a DataSet with no tables before
            // Tables[0] is indexed.
            if (dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
            {
                // Field<string> returns null for a NULL teMatricula, so the list can contain null
                // entries.
                sai = dt.Tables[0].AsEnumerable().Select(row => row.Field<string>("teMatricula")).ToList(); ;
            }

            return sai;
        }

        /// <summary>
        /// Returns the rows of the file query for one inProprietario, or all rows when the value is
        /// below 1. No count or paging is done here, and the sqlProp list is passed to GetRegistos
        /// empty.
        /// </summary>
        public List<tbViaturas_Model> DevolveRegistosByProprietario(int inProprietario,
                                                                    string ficheiro)
        {
            var sqlProp = new List<Connection.ParametrosSql>();
            // Unlike DevolveRegistos, no WHERE 1=1 is added. The condition below is the only WHERE
            // this method appends.
            string sql = QueryPrincipal(ficheiro);

            // Zero and negative values skip the filter. For example, inProprietario 0 returns
            // every row the file query yields.
            if (inProprietario >= 1)
            {
                // The int is written into the SQL text instead of being passed as a parameter. For
                // example, 5 produces " Where inProprietario = 5". Because the value is an int,
                // only digits reach the text once the >= 1 check has passed.
                sql += $" Where inProprietario = {inProprietario}";
            }

            // The unpaged replacement gives a constant Total column of 0, which keeps the column
            // set the same as in DevolveRegistos.
            sql = sql.Replace("@paginado", "0 Total");

            var tabela = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            var res = tabela.AsEnumerable().Select(tabela2 => new tbViaturas_Model(tabela2)).ToList();

            return res;
        }

        /// <summary>
        /// Returns the owner data stored on the tbViaturas row whose dash-free teMatricula equals
        /// the dash-free argument, together with the descriptions from two lookup tables. It
        /// returns null when no row matches, and a null argument throws at Replace.
        /// </summary>
        public DadosProprietarioViaturaModel DevolveDadosProprietarioByMatricula(string matricula)
        {
            // Every column is wrapped in ISNULL, so the model never sees NULL. Text becomes '',
            // numbers become 0, and the two date columns become '1980-01-01'.
            string sql = "SELECT " +
                         "    ISNULL(teMatricula,'') teMatricula," +
                         "    ISNULL(inProprietario,0) inProprietario," +
                         "    ISNULL(loAutorizo_Transmissao_Dados,0) loAutorizo_Transmissao_Dados, " +
                         "    ISNULL(teNome,'') teNome, " +
                         "    ISNULL(teMorada,'') teMorada, " +
                         "    ISNULL(teContribuinte,'') teContribuinte, " +
                         "    ISNULL(teContacto,'') teContacto, " +
                         "    ISNULL(inLocalidade,0) inLocalidade, " +
                         "    ISNULL(tbLocalidades.teDescricao,'') Localidade, " +
                         "    ISNULL(inCodigo_Postal,0) inCodigo_Postal, " +
                         "    ISNULL(tbCodigos_Postais.teDescricao,'') CodigoPostal, " +
                         "    ISNULL(teMail,'') teMail, " +
                         "    ISNULL(teSms,'') teSms, " +
                         "    ISNULL(teBilhete_Identidade,'') teBilhete_Identidade, " +
                         "    ISNULL(dhBilhete_Identidade_Data,'1980-01-01') dhBilhete_Identidade_Data, " +
                         "    ISNULL(dhData_Nascimento,'1980-01-01') dhData_Nascimento, " +
                         "    ISNULL(teTelefone,'') teTelefone " +
                         "FROM tbViaturas (NOLOCK) " +
                         "    LEFT JOIN tbLocalidades (NOLOCK) ON tbLocalidades.inCodigo=tbViaturas.inLocalidade " +
                         "    LEFT JOIN tbCodigos_Postais (NOLOCK) ON tbCodigos_Postais.inCodigo=tbViaturas.inCodigo_Postal " +
                         "WHERE REPLACE(teMatricula,'-','')=@matricula";

            var sqlProp = new List<Connection.ParametrosSql> {
                                                              new Connection.ParametrosSql("@matricula", matricula.Replace("-", ""))
                                                             };

            var tabela = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            // Returns only the first row; if several tbViaturas rows collapse to the same
            // dash-free teMatricula, the others are dropped.
            return tabela.AsEnumerable().Select(tabela2 => new DadosProprietarioViaturaModel(tabela2)).FirstOrDefault();
        }


        /// <summary>
        /// Inserts one tbViaturas row from every mapped property of viatura. It returns true with
        /// "OK", or false with "Erro - " followed by the exception message. Nothing here checks
        /// first whether the teMatricula already exists; callers can use ExisteViatura or
        /// VerificaExisteRegisto for that.
        /// </summary>
        public bool NovaViatura(tbViaturas_Model viatura,
                                out string saiMensagem)
        {
            var com = new StringBuilder();
            // The column list and the VALUES list match by position, not by name. Adding or
            // removing a column means editing both lists at the same place, plus adding its
            // parameter below.
            com.Append("INSERT INTO tbViaturas");
            com.Append("      (");
            com.Append("          teMatricula");
            com.Append("		    ,inMarca");
            com.Append("          ,teMarca");
            com.Append("		    ,inModelo");
            com.Append("          ,teModelo");
            com.Append("          ,teTipo");
            com.Append("          ,inProprietario");
            com.Append("          ,teNome");
            com.Append("          ,teMorada");
            com.Append("          ,teContribuinte");
            com.Append("          ,teContacto");
            com.Append("          ,meObservacoes");
            com.Append("		    ,teMail");
            com.Append("		    ,teChassi");
            com.Append("		    ,teCilindrada");
            com.Append("		    ,dhData_Livrete");
            com.Append("		    ,dhData_Matricula");
            com.Append("		    ,teCor");
            com.Append("		    ,teCombustivel");
            com.Append("		    ,byAmbito");
            com.Append("		    ,loInactivo");
            com.Append("		    ,inSituacao");
            com.Append("		    ,teVersao");
            com.Append("		    ,inPortas_Numero");
            com.Append("		    ,teNumero_Motor");
            com.Append("		    ,teSMS");
            com.Append("		    ,teTelefone");
            com.Append("		    ,inLocalidade");
            com.Append("		    ,inCodigo_Postal");
            com.Append("		    ,teLivrete");
            com.Append("		    ,loAutorizo_Transmissao_Dados");
            com.Append("		    ,dhData_Criacao");
            com.Append("		    ,dhUltimo_Documento_Data");
            com.Append("		    ,teUltimo_Documento_Tipo");
            com.Append("		    ,inUltimo_Documento_Numero");
            com.Append("		    ,teTitulo");
            com.Append("		    ,dhData_Titulo");
            com.Append("		    ,teRequisicao");
            com.Append("		    ,dhData_Requisicao");
            com.Append("		    ,teFecho_Tipo");
            com.Append("		    ,inFecho_Numero");
            com.Append("		    ,teComplementar_1");
            com.Append("		    ,teComplementar_2");
            com.Append("		    ,teComplementar_3");
            com.Append("		    ,teComplementar_4");
            com.Append("		    ,teComplementar_5");
            com.Append("		    ,teComplementar_6");
            com.Append("		    ,teComplementar_7");
            com.Append("		    ,teComplementar_8");
            com.Append("		    ,teComplementar_9");
            com.Append("		    ,teComplementar_10");
            com.Append("		    ,teComplementar_11");
            com.Append("		    ,teComplementar_12");
            com.Append("		    ,teComplementar_13");
            com.Append("		    ,teComplementar_14");
            com.Append("		    ,teComplementar_15");
            com.Append("		    ,teComplementar_16");
            com.Append("		    ,teComplementar_17");
            com.Append("		    ,teComplementar_18");
            com.Append("		    ,teComplementar_19");
            com.Append("		    ,teVariante");
            com.Append("		    ,teApolice_Numero");
            com.Append("		    ,teCompanhia");
            com.Append("		    ,teMediador_Seguro");
            com.Append("		    ,teContacto_Mediador_Seguro");
            com.Append("		    ,teBilhete_Identidade");
            com.Append("		    ,dhBilhete_Identidade_Data");
            com.Append("		    ,teBilhete_Identidade_Arquivo");
            com.Append("		    ,teConta");
            com.Append("		    ,loInterna");
            com.Append("		    ,dhData_Nascimento");
            com.Append("		    ,inArtigo");
            com.Append("		    ,teAutoData");
            com.Append("		    ,byContacto_Preferencial");
            com.Append("		    ,byFilial");
            com.Append("		    ,moPreco_Custo");
            com.Append("		    ,moPreco_Venda");
            com.Append("		    ,dhData_Venda");
            com.Append("		    ,dhData_Modelo_Unico");
            com.Append("		    ,inEstado");
            com.Append("		    ,dhData_Alteracao");
            com.Append("		    ,tePeriodicidade");
            com.Append("		    ,teQuilometros");
            com.Append("		    ,teQuilometros_Media");
            com.Append("		    ,inPneu_Dianteiro_Marca");
            com.Append("		    ,tePneu_Dianteiro_Largura");
            com.Append("		    ,tePneu_Dianteiro_Altura");
            com.Append("		    ,tePneu_Dianteiro_Jante");
            com.Append("		    ,tePneu_Dianteiro_Indice_Carga");
            com.Append("		    ,tePneu_Dianteiro_Indice_Velocidade");
            com.Append("		    ,inPneu_Traseiro_Marca");
            com.Append("		    ,tePneu_Traseiro_Largura");
            com.Append("		    ,tePneu_Traseiro_Altura");
            com.Append("		    ,tePneu_Traseiro_Jante");
            com.Append("		    ,tePneu_Traseiro_Indice_Carga");
            com.Append("		    ,tePneu_Traseiro_Indice_Velocidade");
            com.Append("		    ,teQuilometros_Media_Previstos");
            com.Append("		    ,inSeguradora");
            com.Append("		)");
            com.Append("      VALUES");
            com.Append("         (");
            com.Append("		        @teMatricula");
            com.Append("		       ,@inMarca");
            com.Append("             ,@teMarca");
            com.Append("		       ,@inModelo");
            com.Append("             ,@teModelo");
            com.Append("             ,@teTipo");
            com.Append("             ,@inProprietario");
            com.Append("             ,@teNome");
            com.Append("             ,@teMorada");
            com.Append("             ,@teContribuinte");
            com.Append("             ,@teContacto");
            com.Append("             ,@meObservacoes");
            com.Append("		       ,@teMail");
            com.Append("		       ,@teChassi");
            com.Append("		       ,@teCilindrada");
            com.Append("		       ,@dhData_Livrete");
            com.Append("		       ,@dhData_Matricula");
            com.Append("		       ,@teCor");
            com.Append("		       ,@teCombustivel");
            com.Append("		       ,@byAmbito");
            com.Append("		       ,@loInactivo");
            com.Append("		       ,@inSituacao");
            com.Append("		       ,@teVersao");
            com.Append("		       ,@inPortas_Numero");
            com.Append("		       ,@teNumero_Motor");
            com.Append("		       ,@teSMS");
            com.Append("		       ,@teTelefone");
            com.Append("		       ,@inLocalidade");
            com.Append("		       ,@inCodigo_Postal");
            com.Append("		       ,@teLivrete");
            com.Append("		       ,@loAutorizo_Transmissao_Dados");
            com.Append("		       ,@dhData_Criacao");
            com.Append("		       ,@dhUltimo_Documento_Data");
            com.Append("		       ,@teUltimo_Documento_Tipo");
            com.Append("		       ,@inUltimo_Documento_Numero");
            com.Append("		       ,@teTitulo");
            com.Append("		       ,@dhData_Titulo");
            com.Append("		       ,@teRequisicao");
            com.Append("		       ,@dhData_Requisicao");
            com.Append("		       ,@teFecho_Tipo");
            com.Append("		       ,@inFecho_Numero");
            com.Append("		       ,@teComplementar_1");
            com.Append("		       ,@teComplementar_2");
            com.Append("		       ,@teComplementar_3");
            com.Append("		       ,@teComplementar_4");
            com.Append("		       ,@teComplementar_5");
            com.Append("		       ,@teComplementar_6");
            com.Append("		       ,@teComplementar_7");
            com.Append("		       ,@teComplementar_8");
            com.Append("		       ,@teComplementar_9");
            com.Append("		       ,@teComplementar_10");
            com.Append("		       ,@teComplementar_11");
            com.Append("		       ,@teComplementar_12");
            com.Append("		       ,@teComplementar_13");
            com.Append("		       ,@teComplementar_14");
            com.Append("		       ,@teComplementar_15");
            com.Append("		       ,@teComplementar_16");
            com.Append("		       ,@teComplementar_17");
            com.Append("		       ,@teComplementar_18");
            com.Append("		       ,@teComplementar_19");
            com.Append("		       ,@teVariante");
            com.Append("		       ,@teApolice_Numero");
            com.Append("		       ,@teCompanhia");
            com.Append("		       ,@teMediador_Seguro");
            com.Append("		       ,@teContacto_Mediador_Seguro");
            com.Append("		       ,@teBilhete_Identidade");
            com.Append("		       ,@dhBilhete_Identidade_Data");
            com.Append("		       ,@teBilhete_Identidade_Arquivo");
            com.Append("		       ,@teConta");
            com.Append("		       ,@loInterna");
            com.Append("		       ,@dhData_Nascimento");
            com.Append("		       ,@inArtigo");
            com.Append("		       ,@teAutoData");
            com.Append("		       ,@byContacto_Preferencial");
            com.Append("		       ,@byFilial");
            com.Append("		       ,@moPreco_Custo");
            com.Append("		       ,@moPreco_Venda");
            com.Append("		       ,@dhData_Venda");
            com.Append("		       ,@dhData_Modelo_Unico");
            com.Append("		       ,@inEstado");
            com.Append("		       ,@dhData_Alteracao");
            com.Append("		       ,@tePeriodicidade");
            com.Append("		       ,@teQuilometros");
            com.Append("		       ,@teQuilometros_Media");
            com.Append("		       ,@inPneu_Dianteiro_Marca");
            com.Append("		       ,@tePneu_Dianteiro_Largura");
            com.Append("		       ,@tePneu_Dianteiro_Altura");
            com.Append("		       ,@tePneu_Dianteiro_Jante");
            com.Append("		       ,@tePneu_Dianteiro_Indice_Carga");
            com.Append("		       ,@tePneu_Dianteiro_Indice_Velocidade");
            com.Append("		       ,@inPneu_Traseiro_Marca");
            com.Append("		       ,@tePneu_Traseiro_Largura");
            com.Append("		       ,@tePneu_Traseiro_Altura");
            com.Append("		       ,@tePneu_Traseiro_Jante");
            com.Append("		       ,@tePneu_Traseiro_Indice_Carga");
            com.Append("		       ,@tePneu_Traseiro_Indice_Velocidade");
            com.Append("		       ,@teQuilometros_Media_Previstos");
            com.Append("		       ,@inSeguradora");
            com.Append("         )");
            // The stored procedure call is part of the same command text, so it runs right after
            // the INSERT in one SetExecuta call. An exception from either statement takes the same
            // catch path.
            com.Append(" EXEC WebTrataCamposNulls 'tbViaturas'");

            // Parameters are bound by name, so the order of the Add calls doesn't need to follow
            // the column order. Each @name used in the SQL still needs exactly one entry here.
            var sqlProp = new List<Connection.ParametrosSql>();
            sqlProp.Add(new Connection.ParametrosSql("@teMatricula", viatura.teMatricula));
            sqlProp.Add(new Connection.ParametrosSql("@inMarca", viatura.inMarca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teMarca", viatura.teMarca));
            sqlProp.Add(new Connection.ParametrosSql("@inModelo", viatura.inModelo.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teModelo", viatura.teModelo));
            sqlProp.Add(new Connection.ParametrosSql("@teTipo", viatura.teTipo));
            sqlProp.Add(new Connection.ParametrosSql("@inProprietario", viatura.inProprietario.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNome", viatura.teNome));
            sqlProp.Add(new Connection.ParametrosSql("@teMorada", viatura.teMorada));
            sqlProp.Add(new Connection.ParametrosSql("@teContribuinte", viatura.teContribuinte));
            sqlProp.Add(new Connection.ParametrosSql("@teContacto", viatura.teContacto));
            sqlProp.Add(new Connection.ParametrosSql("@meObservacoes", viatura.meObservacoes));
            sqlProp.Add(new Connection.ParametrosSql("@teCombustivel", viatura.teCombustivel));
            sqlProp.Add(new Connection.ParametrosSql("@teChassi", viatura.teChassi));
            sqlProp.Add(new Connection.ParametrosSql("@teLivrete", viatura.teLivrete));
            // Dates are passed as text in a "yyyy-MM-dd HH:mm:ss" pattern rather than as DateTime
            // values. The server converts this text into the column's type.
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Livrete", viatura.dhData_Livrete.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inLocalidade", viatura.inLocalidade.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@inCodigo_Postal", viatura.inCodigo_Postal.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNumero_Motor", viatura.teNumero_Motor));
            sqlProp.Add(new Connection.ParametrosSql("@teVersao", viatura.teVersao));
            sqlProp.Add(new Connection.ParametrosSql("@teCilindrada", viatura.teCilindrada));
            sqlProp.Add(new Connection.ParametrosSql("@inPortas_Numero", viatura.inPortas_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teCor", viatura.teCor));
            sqlProp.Add(new Connection.ParametrosSql("@byAmbito", viatura.byAmbito.ToString()));
            // Booleans are passed as "1" or "0" text. That text converts to a bit column value on
            // the server.
            sqlProp.Add(new Connection.ParametrosSql("@loInactivo", viatura.loInactivo ? "1" : "0"));
            sqlProp.Add(new Connection.ParametrosSql("@teMail", viatura.teMail));
            sqlProp.Add(new Connection.ParametrosSql("@teSMS", viatura.teSMS));
            sqlProp.Add(new Connection.ParametrosSql("@teTelefone", viatura.teTelefone));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Matricula", viatura.dhData_Matricula.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inSituacao", viatura.inSituacao.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@loAutorizo_Transmissao_Dados", viatura.loAutorizo_Transmissao_Dados));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Criacao", viatura.dhData_Criacao.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@dhUltimo_Documento_Data", viatura.dhUltimo_Documento_Data.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teUltimo_Documento_Tipo", viatura.teUltimo_Documento_Tipo));
            sqlProp.Add(new Connection.ParametrosSql("@inUltimo_Documento_Numero", viatura.inUltimo_Documento_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teTitulo", viatura.teTitulo));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Titulo", viatura.dhData_Titulo.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teRequisicao", viatura.teRequisicao));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Requisicao", viatura.dhData_Requisicao.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teFecho_Tipo", viatura.teFecho_Tipo));
            sqlProp.Add(new Connection.ParametrosSql("@inFecho_Numero", viatura.inFecho_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_1", viatura.teComplementar_1));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_2", viatura.teComplementar_2));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_3", viatura.teComplementar_3));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_4", viatura.teComplementar_4));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_5", viatura.teComplementar_5));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_6", viatura.teComplementar_6));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_7", viatura.teComplementar_7));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_8", viatura.teComplementar_8));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_9", viatura.teComplementar_9));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_10", viatura.teComplementar_10));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_11", viatura.teComplementar_11));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_12", viatura.teComplementar_12));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_13", viatura.teComplementar_13));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_14", viatura.teComplementar_14));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_15", viatura.teComplementar_15));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_16", viatura.teComplementar_16));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_17", viatura.teComplementar_17));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_18", viatura.teComplementar_18));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_19", viatura.teComplementar_19));
            sqlProp.Add(new Connection.ParametrosSql("@teVariante", viatura.teVariante));
            sqlProp.Add(new Connection.ParametrosSql("@teApolice_Numero", viatura.teApolice_Numero));
            sqlProp.Add(new Connection.ParametrosSql("@teCompanhia", viatura.teCompanhia));
            sqlProp.Add(new Connection.ParametrosSql("@teMediador_Seguro", viatura.teMediador_Seguro));
            sqlProp.Add(new Connection.ParametrosSql("@teContacto_Mediador_Seguro", viatura.teContacto_Mediador_Seguro));
            sqlProp.Add(new Connection.ParametrosSql("@teBilhete_Identidade", viatura.teBilhete_Identidade));
            sqlProp.Add(new Connection.ParametrosSql("@dhBilhete_Identidade_Data", viatura.dhBilhete_Identidade_Data.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teBilhete_Identidade_Arquivo", viatura.teBilhete_Identidade_Arquivo));
            sqlProp.Add(new Connection.ParametrosSql("@teConta", viatura.teConta));
            sqlProp.Add(new Connection.ParametrosSql("@loInterna", viatura.loInterna ? "1" : "0"));
            // The @dhData_Nascimento parameter takes its value from the dhDataNascimento property.
            // The property name has no underscore, unlike the column.
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Nascimento", viatura.dhDataNascimento.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inArtigo", viatura.inArtigo.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teAutoData", viatura.teAutoData));
            sqlProp.Add(new Connection.ParametrosSql("@byContacto_Preferencial", viatura.byContacto_Preferencial.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@byFilial", viatura.byFilial.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@moPreco_Custo", viatura.moPreco_Custo));
            sqlProp.Add(new Connection.ParametrosSql("@moPreco_Venda", viatura.moPreco_Venda));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Venda", viatura.dhData_Venda.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Modelo_Unico", viatura.dhData_Modelo_Unico.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inEstado", viatura.inEstado.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Alteracao", viatura.dhData_Alteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@tePeriodicidade", viatura.tePeriodicidade));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros", viatura.teQuilometros));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros_Media", viatura.teQuilometros_Media));
            sqlProp.Add(new Connection.ParametrosSql("@inPneu_Dianteiro_Marca", viatura.inPneu_Dianteiro_Marca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Largura", viatura.tePneu_Dianteiro_Largura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Altura", viatura.tePneu_Dianteiro_Altura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Jante", viatura.tePneu_Dianteiro_Jante));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Indice_Carga", viatura.tePneu_Dianteiro_Indice_Carga));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Indice_Velocidade", viatura.tePneu_Dianteiro_Indice_Velocidade));
            sqlProp.Add(new Connection.ParametrosSql("@inPneu_Traseiro_Marca", viatura.inPneu_Traseiro_Marca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Largura", viatura.tePneu_Traseiro_Largura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Altura", viatura.tePneu_Traseiro_Altura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Jante", viatura.tePneu_Traseiro_Jante));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Indice_Carga", viatura.tePneu_Traseiro_Indice_Carga));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Indice_Velocidade", viatura.tePneu_Traseiro_Indice_Velocidade));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros_Media_Previstos", viatura.teQuilometros_Media_Previstos));
            sqlProp.Add(new Connection.ParametrosSql("@inSeguradora", viatura.inSeguradora.ToString()));

            // A failure in any statement of the command becomes a false result. The message then
            // starts with "Erro - ", and no exception leaves this method.
            try
            {
                coneccao.SetExecuta(com.ToString(), sqlProp);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Updates a fixed subset of columns on the rows whose teMatricula equals
        /// viatura.teMatricula exactly, with no dash removal. Columns not listed here, such as the
        /// pneu, seguro and teComplementar_18 to 19 columns, keep their stored values. The result
        /// reflects only whether SetExecuta threw; the number of rows changed is not checked.
        /// </summary>
        public bool UpdateViatura(tbViaturas_Model viatura,
                                 out string saiMensagem)
        {
            var com = new StringBuilder();
            com.Append("UPDATE [tbViaturas]");
            com.Append("      SET");
            com.Append("		    [inMarca] = @inMarca");
            com.Append("          ,[teMarca] = @teMarca ");
            com.Append("		    ,[inModelo] = @inModelo");
            com.Append("          ,[teModelo] = @teModelo");
            com.Append("          ,[teTipo] = @teTipo");
            com.Append("          ,[inProprietario] = @inProprietario");
            com.Append("          ,[teNome] = @teNome");
            com.Append("          ,[teMorada] = @teMorada");
            com.Append("          ,[teContribuinte] = @teContribuinte");
            com.Append("          ,[teContacto] = @teContacto");
            com.Append("          ,[meObservacoes] = @meObservacoes");
            com.Append("		    ,[teMail] = @teMail");
            com.Append("		    ,[teChassi] = @teChassi");
            com.Append("		    ,[teCilindrada] = @teCilindrada");
            com.Append("		    ,[dhData_Livrete] = @dhData_Livrete");
            com.Append("		    ,[dhData_Matricula] = @dhData_Matricula");
            com.Append("		    ,[teCor] = @teCor");
            com.Append("		    ,[teCombustivel] = @teCombustivel");
            com.Append("		    ,[byAmbito] = @byAmbito");
            com.Append("		    ,[loInactivo] = @loInactivo");
            com.Append("		    ,[inSituacao] = @inSituacao");
            com.Append("		    ,[teVersao] = @teVersao");
            com.Append("		    ,[inPortas_Numero] = @inPortas_Numero");
            com.Append("		    ,[teNumero_Motor] = @teNumero_Motor");
            com.Append("		    ,[teSMS] = @teSMS");
            com.Append("		    ,[teTelefone] = @teTelefone");
            com.Append("		    ,[inLocalidade] = @inLocalidade");
            com.Append("		    ,[inCodigo_Postal] = @inCodigo_Postal");
            com.Append("		    ,[teLivrete] = @teLivrete");
            // dhData_Alteracao takes the database server's clock at execution time, not a value
            // from the model, so no parameter is supplied for it.
            com.Append("		    ,[dhData_Alteracao] = GETDATE()");
            com.Append("		    ,[loAutorizo_Transmissao_Dados] = @loAutorizo_Transmissao_Dados");
            com.Append("		    ,[teComplementar_1] = @teComplementar_1");
            com.Append("		    ,[teComplementar_2] = @teComplementar_2");
            com.Append("		    ,[teComplementar_3] = @teComplementar_3");
            com.Append("		    ,[teComplementar_4] = @teComplementar_4");
            com.Append("		    ,[teComplementar_5] = @teComplementar_5");
            com.Append("		    ,[teComplementar_6] = @teComplementar_6");
            com.Append("		    ,[teComplementar_7] = @teComplementar_7");
            com.Append("		    ,[teComplementar_8] = @teComplementar_8");
            com.Append("		    ,[teComplementar_9] = @teComplementar_9");
            com.Append("		    ,[teComplementar_10] = @teComplementar_10");
            com.Append("		    ,[teComplementar_11] = @teComplementar_11");
            com.Append("		    ,[teComplementar_12] = @teComplementar_12");
            com.Append("		    ,[teComplementar_13] = @teComplementar_13");
            com.Append("		    ,[teComplementar_14] = @teComplementar_14");
            com.Append("		    ,[teComplementar_15] = @teComplementar_15");
            com.Append("		    ,[teComplementar_16] = @teComplementar_16");
            com.Append("		    ,[teComplementar_17] = @teComplementar_17");
            com.Append("		    ,[teQuilometros] = @teQuilometros");
            // teMatricula serves only as the key in this WHERE clause and is never SET, so this
            // method cannot rename the row. UpdateViatura_Gestoc does that.
            com.Append("		WHERE teMatricula = @teMatricula");

            var sqlProp = new List<Connection.ParametrosSql>();
            // The key parameter is added first. Like the others, it binds by name.
            sqlProp.Add(new Connection.ParametrosSql("@teMatricula",viatura.teMatricula));
            sqlProp.Add(new Connection.ParametrosSql("@inMarca", viatura.inMarca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teMarca", viatura.teMarca));
            sqlProp.Add(new Connection.ParametrosSql("@inModelo", viatura.inModelo.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teModelo", viatura.teModelo));
            sqlProp.Add(new Connection.ParametrosSql("@teTipo", viatura.teTipo));
            sqlProp.Add(new Connection.ParametrosSql("@inProprietario", viatura.inProprietario.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNome", viatura.teNome));
            sqlProp.Add(new Connection.ParametrosSql("@teMorada", viatura.teMorada));
            sqlProp.Add(new Connection.ParametrosSql("@teContribuinte", viatura.teContribuinte));
            sqlProp.Add(new Connection.ParametrosSql("@teContacto", viatura.teContacto));
            sqlProp.Add(new Connection.ParametrosSql("@meObservacoes", viatura.meObservacoes));
            sqlProp.Add(new Connection.ParametrosSql("@teCombustivel", viatura.teCombustivel));
            sqlProp.Add(new Connection.ParametrosSql("@teChassi", viatura.teChassi));
            sqlProp.Add(new Connection.ParametrosSql("@teLivrete", viatura.teLivrete));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Livrete", viatura.dhData_Livrete.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inLocalidade", viatura.inLocalidade.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@inCodigo_Postal", viatura.inCodigo_Postal.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNumero_Motor", viatura.teNumero_Motor));
            sqlProp.Add(new Connection.ParametrosSql("@teVersao", viatura.teVersao));
            sqlProp.Add(new Connection.ParametrosSql("@teCilindrada", viatura.teCilindrada));
            sqlProp.Add(new Connection.ParametrosSql("@inPortas_Numero", viatura.inPortas_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teCor", viatura.teCor));
            sqlProp.Add(new Connection.ParametrosSql("@byAmbito", viatura.byAmbito.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@loInactivo", viatura.loInactivo ? "1" : "0"));
            sqlProp.Add(new Connection.ParametrosSql("@teMail", viatura.teMail));
            sqlProp.Add(new Connection.ParametrosSql("@teSMS", viatura.teSMS));
            sqlProp.Add(new Connection.ParametrosSql("@teTelefone", viatura.teTelefone));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Matricula", viatura.dhData_Matricula.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inSituacao", viatura.inSituacao.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@loAutorizo_Transmissao_Dados", viatura.loAutorizo_Transmissao_Dados));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_1", viatura.teComplementar_1));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_2", viatura.teComplementar_2));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_3", viatura.teComplementar_3));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_4", viatura.teComplementar_4));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_5", viatura.teComplementar_5));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_6", viatura.teComplementar_6));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_7", viatura.teComplementar_7));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_8", viatura.teComplementar_8));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_9", viatura.teComplementar_9));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_10", viatura.teComplementar_10));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_11", viatura.teComplementar_11));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_12", viatura.teComplementar_12));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_13", viatura.teComplementar_13));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_14", viatura.teComplementar_14));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_15", viatura.teComplementar_15));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_16", viatura.teComplementar_16));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_17", viatura.teComplementar_17));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros", viatura.teQuilometros));

            // On any exception the out message gets "Erro - " plus the exception text and the
            // method returns false. Otherwise it returns true with "OK".
            try
            {
                coneccao.SetExecuta(com.ToString(), sqlProp);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Rewrites the full column set of the row found by viatura.nmMatriculaRegistada, which
        /// includes teMatricula itself. For example, with nmMatriculaRegistada "A-1" and
        /// teMatricula "B-2", the row keyed "A-1" ends up keyed "B-2". When both values are equal,
        /// the key stays unchanged.
        /// </summary>
        public bool UpdateViatura_Gestoc(tbViaturas_Model viatura,
                                        out string saiMensagem)
        {
            var com = new StringBuilder();
            com.Append("UPDATE [tbViaturas]");
            com.Append("      SET");
            // Setting teMatricula is what allows a rename here. The WHERE uses the separate
            // @nmMatriculaRegistada, so the old key still finds the row.
            com.Append("		     [teMatricula] = @teMatricula");
            com.Append("		    ,[inMarca] = @inMarca");
            com.Append("          ,[teMarca] = @teMarca ");
            com.Append("		    ,[inModelo] = @inModelo");
            com.Append("          ,[teModelo] = @teModelo");
            com.Append("          ,[teTipo] = @teTipo");
            com.Append("          ,[inProprietario] = @inProprietario");
            com.Append("          ,[teNome] = @teNome");
            com.Append("          ,[teMorada] = @teMorada");
            com.Append("          ,[teContribuinte] = @teContribuinte");
            com.Append("          ,[teContacto] = @teContacto");
            com.Append("          ,[meObservacoes] = @meObservacoes");
            com.Append("		    ,[teMail] = @teMail");
            com.Append("		    ,[teChassi] = @teChassi");
            com.Append("		    ,[teCilindrada] = @teCilindrada");
            com.Append("		    ,[dhData_Livrete] = @dhData_Livrete");
            com.Append("		    ,[dhData_Matricula] = @dhData_Matricula");
            com.Append("		    ,[teCor] = @teCor");
            com.Append("		    ,[teCombustivel] = @teCombustivel");
            com.Append("		    ,[byAmbito] = @byAmbito");
            com.Append("		    ,[loInactivo] = @loInactivo");
            com.Append("		    ,[inSituacao] = @inSituacao");
            com.Append("		    ,[teVersao] = @teVersao");
            com.Append("		    ,[inPortas_Numero] = @inPortas_Numero");
            com.Append("		    ,[teNumero_Motor] = @teNumero_Motor");
            com.Append("		    ,[teSMS] = @teSMS");
            com.Append("		    ,[teTelefone] = @teTelefone");
            com.Append("		    ,[inLocalidade] = @inLocalidade");
            com.Append("		    ,[inCodigo_Postal] = @inCodigo_Postal");
            com.Append("		    ,[teLivrete] = @teLivrete");
            // As in UpdateViatura, the change timestamp comes from GETDATE() on the server.
            com.Append("		    ,[dhData_Alteracao] = GETDATE()");
            com.Append("		    ,[loAutorizo_Transmissao_Dados] = @loAutorizo_Transmissao_Dados");
            com.Append("		    ,[dhUltimo_Documento_Data] = @dhUltimo_Documento_Data");
            com.Append("		    ,[teUltimo_Documento_Tipo] = @teUltimo_Documento_Tipo");
            com.Append("		    ,[inUltimo_Documento_Numero] = @inUltimo_Documento_Numero");
            com.Append("		    ,[teTitulo] = @teTitulo");
            com.Append("		    ,[dhData_Titulo] = @dhData_Titulo");
            com.Append("		    ,[teRequisicao] = @teRequisicao");
            com.Append("		    ,[dhData_Requisicao] = @dhData_Requisicao");
            com.Append("		    ,[teFecho_Tipo] = @teFecho_Tipo");
            com.Append("		    ,[inFecho_Numero] = @inFecho_Numero");
            com.Append("		    ,[teComplementar_1] = @teComplementar_1");
            com.Append("		    ,[teComplementar_2] = @teComplementar_2");
            com.Append("		    ,[teComplementar_3] = @teComplementar_3");
            com.Append("		    ,[teComplementar_4] = @teComplementar_4");
            com.Append("		    ,[teComplementar_5] = @teComplementar_5");
            com.Append("		    ,[teComplementar_6] = @teComplementar_6");
            com.Append("		    ,[teComplementar_7] = @teComplementar_7");
            com.Append("		    ,[teComplementar_8] = @teComplementar_8");
            com.Append("		    ,[teComplementar_9] = @teComplementar_9");
            com.Append("		    ,[teComplementar_10] = @teComplementar_10");
            com.Append("		    ,[teComplementar_11] = @teComplementar_11");
            com.Append("		    ,[teComplementar_12] = @teComplementar_12");
            com.Append("		    ,[teComplementar_13] = @teComplementar_13");
            com.Append("		    ,[teComplementar_14] = @teComplementar_14");
            com.Append("		    ,[teComplementar_15] = @teComplementar_15");
            com.Append("		    ,[teComplementar_16] = @teComplementar_16");
            com.Append("		    ,[teComplementar_17] = @teComplementar_17");
            com.Append("		    ,[teComplementar_18] = @teComplementar_18");
            com.Append("		    ,[teComplementar_19] = @teComplementar_19");
            com.Append("		    ,[teVariante] = @teVariante");
            com.Append("		    ,[teApolice_Numero] = @teApolice_Numero");
            com.Append("		    ,[teCompanhia] = @teCompanhia");
            com.Append("		    ,[teMediador_Seguro] = @teMediador_Seguro");
            com.Append("		    ,[teContacto_Mediador_Seguro] = @teContacto_Mediador_Seguro");
            com.Append("		    ,[teBilhete_Identidade] = @teBilhete_Identidade");
            com.Append("		    ,[dhBilhete_Identidade_Data] = @dhBilhete_Identidade_Data");
            com.Append("		    ,[teBilhete_Identidade_Arquivo] = @teBilhete_Identidade_Arquivo");
            com.Append("		    ,[teConta] = @teConta");
            com.Append("		    ,[loInterna] = @loInterna");
            com.Append("		    ,[dhData_Nascimento] = @dhData_Nascimento");
            com.Append("		    ,[inArtigo] = @inArtigo");
            com.Append("		    ,[teAutoData] = @teAutoData");
            com.Append("		    ,[byContacto_Preferencial] = @byContacto_Preferencial");
            com.Append("		    ,[byFilial] = @byFilial");
            com.Append("		    ,[moPreco_Custo] = @moPreco_Custo");
            com.Append("		    ,[moPreco_Venda] = @moPreco_Venda");
            com.Append("		    ,[dhData_Venda] = @dhData_Venda");
            com.Append("		    ,[dhData_Modelo_Unico] = @dhData_Modelo_Unico");
            com.Append("		    ,[inEstado] = @inEstado");
            com.Append("		    ,[tePeriodicidade] = @tePeriodicidade");
            com.Append("		    ,[teQuilometros] = @teQuilometros");
            com.Append("		    ,[teQuilometros_Media] = @teQuilometros_Media");
            com.Append("		    ,[inPneu_Dianteiro_Marca] = @inPneu_Dianteiro_Marca");
            com.Append("		    ,[tePneu_Dianteiro_Largura] = @tePneu_Dianteiro_Largura");
            com.Append("		    ,[tePneu_Dianteiro_Altura] = @tePneu_Dianteiro_Altura");
            com.Append("		    ,[tePneu_Dianteiro_Jante] = @tePneu_Dianteiro_Jante");
            com.Append("		    ,[tePneu_Dianteiro_Indice_Carga] = @tePneu_Dianteiro_Indice_Carga");
            com.Append("		    ,[tePneu_Dianteiro_Indice_Velocidade] = @tePneu_Dianteiro_Indice_Velocidade");
            com.Append("		    ,[inPneu_Traseiro_Marca] = @inPneu_Traseiro_Marca");
            com.Append("		    ,[tePneu_Traseiro_Largura] = @tePneu_Traseiro_Largura");
            com.Append("		    ,[tePneu_Traseiro_Altura] = @tePneu_Traseiro_Altura");
            com.Append("		    ,[tePneu_Traseiro_Jante] = @tePneu_Traseiro_Jante");
            com.Append("		    ,[tePneu_Traseiro_Indice_Carga] = @tePneu_Traseiro_Indice_Carga");
            com.Append("		    ,[tePneu_Traseiro_Indice_Velocidade] = @tePneu_Traseiro_Indice_Velocidade");
            com.Append("		    ,[teQuilometros_Media_Previstos] = @teQuilometros_Media_Previstos");
            com.Append("		    ,[inSeguradora] = @inSeguradora");
            // The match is exact, with no dash removal. nmMatriculaRegistada must hold the key
            // exactly as stored, or no row is updated, and the method still returns true.
            com.Append("		WHERE teMatricula = @nmMatriculaRegistada");

            var sqlProp = new List<Connection.ParametrosSql>();
            sqlProp.Add(new Connection.ParametrosSql("@teMatricula", viatura.teMatricula));
            // This parameter holds the old key, while @teMatricula above holds the new value.
            sqlProp.Add(new Connection.ParametrosSql("@nmMatriculaRegistada", viatura.nmMatriculaRegistada));
            sqlProp.Add(new Connection.ParametrosSql("@inMarca", viatura.inMarca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teMarca", viatura.teMarca));
            sqlProp.Add(new Connection.ParametrosSql("@inModelo", viatura.inModelo.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teModelo", viatura.teModelo));
            sqlProp.Add(new Connection.ParametrosSql("@teTipo", viatura.teTipo));
            sqlProp.Add(new Connection.ParametrosSql("@inProprietario", viatura.inProprietario.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNome", viatura.teNome));
            sqlProp.Add(new Connection.ParametrosSql("@teMorada", viatura.teMorada));
            sqlProp.Add(new Connection.ParametrosSql("@teContribuinte", viatura.teContribuinte));
            sqlProp.Add(new Connection.ParametrosSql("@teContacto", viatura.teContacto));
            sqlProp.Add(new Connection.ParametrosSql("@meObservacoes", viatura.meObservacoes));
            sqlProp.Add(new Connection.ParametrosSql("@teCombustivel", viatura.teCombustivel));
            sqlProp.Add(new Connection.ParametrosSql("@teChassi", viatura.teChassi));
            sqlProp.Add(new Connection.ParametrosSql("@teLivrete", viatura.teLivrete));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Livrete", viatura.dhData_Livrete.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inLocalidade", viatura.inLocalidade.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@inCodigo_Postal", viatura.inCodigo_Postal.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teNumero_Motor", viatura.teNumero_Motor));
            sqlProp.Add(new Connection.ParametrosSql("@teVersao", viatura.teVersao));
            sqlProp.Add(new Connection.ParametrosSql("@teCilindrada", viatura.teCilindrada));
            sqlProp.Add(new Connection.ParametrosSql("@inPortas_Numero", viatura.inPortas_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teCor", viatura.teCor));
            sqlProp.Add(new Connection.ParametrosSql("@byAmbito", viatura.byAmbito.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@loInactivo", viatura.loInactivo ? "1" : "0"));
            sqlProp.Add(new Connection.ParametrosSql("@teMail", viatura.teMail));
            sqlProp.Add(new Connection.ParametrosSql("@teSMS", viatura.teSMS));
            sqlProp.Add(new Connection.ParametrosSql("@teTelefone", viatura.teTelefone));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Matricula", viatura.dhData_Matricula.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inSituacao", viatura.inSituacao.ToString()));
            // Here the bool is converted to "1" or "0" text before it is passed, as is done for
            // loInactivo and loInterna.
            sqlProp.Add(new Connection.ParametrosSql("@loAutorizo_Transmissao_Dados", viatura.loAutorizo_Transmissao_Dados ? "1" : "0"));
            sqlProp.Add(new Connection.ParametrosSql("@dhUltimo_Documento_Data", viatura.dhUltimo_Documento_Data.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teUltimo_Documento_Tipo", viatura.teUltimo_Documento_Tipo));
            sqlProp.Add(new Connection.ParametrosSql("@inUltimo_Documento_Numero", viatura.inUltimo_Documento_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teTitulo", viatura.teTitulo));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Titulo", viatura.dhData_Titulo.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teRequisicao", viatura.teRequisicao));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Requisicao", viatura.dhData_Requisicao.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teFecho_Tipo", viatura.teFecho_Tipo));
            sqlProp.Add(new Connection.ParametrosSql("@inFecho_Numero", viatura.inFecho_Numero.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_1", viatura.teComplementar_1));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_2", viatura.teComplementar_2));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_3", viatura.teComplementar_3));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_4", viatura.teComplementar_4));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_5", viatura.teComplementar_5));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_6", viatura.teComplementar_6));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_7", viatura.teComplementar_7));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_8", viatura.teComplementar_8));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_9", viatura.teComplementar_9));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_10", viatura.teComplementar_10));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_11", viatura.teComplementar_11));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_12", viatura.teComplementar_12));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_13", viatura.teComplementar_13));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_14", viatura.teComplementar_14));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_15", viatura.teComplementar_15));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_16", viatura.teComplementar_16));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_17", viatura.teComplementar_17));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_18", viatura.teComplementar_18));
            sqlProp.Add(new Connection.ParametrosSql("@teComplementar_19", viatura.teComplementar_19));
            sqlProp.Add(new Connection.ParametrosSql("@teVariante", viatura.teVariante));
            sqlProp.Add(new Connection.ParametrosSql("@teApolice_Numero", viatura.teApolice_Numero));
            sqlProp.Add(new Connection.ParametrosSql("@teCompanhia", viatura.teCompanhia));
            sqlProp.Add(new Connection.ParametrosSql("@teMediador_Seguro", viatura.teMediador_Seguro));
            sqlProp.Add(new Connection.ParametrosSql("@teContacto_Mediador_Seguro", viatura.teContacto_Mediador_Seguro));
            sqlProp.Add(new Connection.ParametrosSql("@teBilhete_Identidade", viatura.teBilhete_Identidade));
            sqlProp.Add(new Connection.ParametrosSql("@dhBilhete_Identidade_Data", viatura.dhBilhete_Identidade_Data.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@teBilhete_Identidade_Arquivo", viatura.teBilhete_Identidade_Arquivo));
            sqlProp.Add(new Connection.ParametrosSql("@teConta", viatura.teConta));
            sqlProp.Add(new Connection.ParametrosSql("@loInterna", viatura.loInterna ? "1" : "0"));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Nascimento", viatura.dhDataNascimento.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inArtigo", viatura.inArtigo.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@teAutoData", viatura.teAutoData));
            sqlProp.Add(new Connection.ParametrosSql("@byContacto_Preferencial", viatura.byContacto_Preferencial.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@byFilial", viatura.byFilial.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@moPreco_Custo", viatura.moPreco_Custo));
            sqlProp.Add(new Connection.ParametrosSql("@moPreco_Venda", viatura.moPreco_Venda));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Venda", viatura.dhData_Venda.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Modelo_Unico", viatura.dhData_Modelo_Unico.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@inEstado", viatura.inEstado.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@dhData_Alteracao", viatura.dhData_Alteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            sqlProp.Add(new Connection.ParametrosSql("@tePeriodicidade", viatura.tePeriodicidade));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros", viatura.teQuilometros));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros_Media", viatura.teQuilometros_Media));
            sqlProp.Add(new Connection.ParametrosSql("@inPneu_Dianteiro_Marca", viatura.inPneu_Dianteiro_Marca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Largura", viatura.tePneu_Dianteiro_Largura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Altura", viatura.tePneu_Dianteiro_Altura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Jante", viatura.tePneu_Dianteiro_Jante));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Indice_Carga", viatura.tePneu_Dianteiro_Indice_Carga));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Dianteiro_Indice_Velocidade", viatura.tePneu_Dianteiro_Indice_Velocidade));
            sqlProp.Add(new Connection.ParametrosSql("@inPneu_Traseiro_Marca", viatura.inPneu_Traseiro_Marca.ToString()));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Largura", viatura.tePneu_Traseiro_Largura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Altura", viatura.tePneu_Traseiro_Altura));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Jante", viatura.tePneu_Traseiro_Jante));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Indice_Carga", viatura.tePneu_Traseiro_Indice_Carga));
            sqlProp.Add(new Connection.ParametrosSql("@tePneu_Traseiro_Indice_Velocidade", viatura.tePneu_Traseiro_Indice_Velocidade));
            sqlProp.Add(new Connection.ParametrosSql("@teQuilometros_Media_Previstos", viatura.teQuilometros_Media_Previstos));
            sqlProp.Add(new Connection.ParametrosSql("@inSeguradora", viatura.inSeguradora.ToString()));

            // Same contract as the other writes: it returns true with "OK" when SetExecuta does
            // not throw, and false with "Erro - " plus the exception message otherwise.
            try
            {
                coneccao.SetExecuta(com.ToString(), sqlProp);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the teMatricula values that begin with the argument exactly as typed, dashes
        /// included. For example, "12-" matches "12-AB-34", but "12A" does not. The order is not
        /// defined.
        /// </summary>
        public List<string> Viaturas_AutoCompleteMatricula(string matricula)
        {
            // A null or empty argument returns an empty list without querying. Otherwise the
            // pattern would become '%' and match every row.
            if (string.IsNullOrEmpty(matricula))
            {
                return new List<string>();
            }

            // The match is a prefix match only, with '%' appended after the parameter. Any '%' or
            // '_' inside the argument still works as a wildcard.
            string sql = "SELECT teMatricula " +
                         "FROM tbViaturas " +
                         "WHERE  teMatricula LIKE @matricula + '%'";

            var sqlProp = new List<Connection.ParametrosSql> {
                                                              new Connection.ParametrosSql("@matricula", matricula)
                                                             };

            var tabela = coneccao.GetRegistos(sql, sqlProp).Tables[0];

            // Field<string> gives null for a NULL teMatricula.
            var res = tabela.AsEnumerable().Select(tabela2 => tabela2.Field<string>("teMatricula")).ToList();

            return res;
        }

        /// <summary>
        /// Reports whether any row has teMatricula equal to the argument exactly, with no dash
        /// removal. A false result can mean either no match or an error, so callers must check
        /// saiMensagem for "OK" to tell them apart.
        /// </summary>
        public bool ExisteViatura(string matricula,
                                 out string saiMensagem)
        {
            var com = new StringBuilder();
            com.Append("select * FROM tbViaturas");
            com.Append("       WHERE teMatricula = @matricula");

            var sqlProp = new List<Connection.ParametrosSql>();
            sqlProp.Add(new Connection.ParametrosSql("@matricula", matricula));

            try
            {
                // GetTemRegistos runs the SELECT and returns a bool, which is passed straight back
                // to the caller.
                var sai = coneccao.GetTemRegistos(com.ToString(), sqlProp);
                saiMensagem = "OK";
                return sai;
            }
            catch (Exception ex)
            {
                // Errors return false, the same value as "not found"; only the "Erro - " prefix in
                // saiMensagem marks the failure.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Marks the rows with exactly this teMatricula as inactive instead of deleting them.
        /// DevolveRegistos then hides them unless mostraInativos is true. The row stays in the
        /// table, so ExisteViatura still finds it.
        /// </summary>
        public bool Inativa_Viatura(string matricula,
                                 out string saiMensagem)
        {
            var com = new StringBuilder();
            com.Append("UPDATE [tbViaturas]");
            com.Append("      SET");
            // Only loInactivo changes. dhData_Alteracao and all other columns keep their stored
            // values.
            com.Append("		     [loInactivo] = 1");
            com.Append("		WHERE teMatricula = @teMatricula");

            var sqlProp = new List<Connection.ParametrosSql>();
            sqlProp.Add(new Connection.ParametrosSql("@teMatricula", matricula));

            try
            {
                // The UPDATE runs through GetTemRegistos, and its bool return is discarded. A true
                // result here only means that no exception was raised.
                coneccao.GetTemRegistos(com.ToString(), sqlProp);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Permanently removes the rows with exactly this teMatricula. Inativa_Viatura only sets a
        /// flag. The method returns true even when nothing matched, because only exceptions are
        /// turned into false.
        /// </summary>
        public bool ApagaViatura(string matricula,
                                out string saiMensagem)
        {
            // The comparison is exact, with no dash removal. "12AB34" does not delete a row stored
            // as "12-AB-34".
            string sql = "DELETE FROM tbViaturas WHERE teMatricula=@teMatricula";

            var sqlProp = new List<Connection.ParametrosSql>();
            sqlProp.Add(new Connection.ParametrosSql("@teMatricula", matricula));

            try
            {
                coneccao.SetExecuta(sql, sqlProp);
                // Success leaves an empty message here, unlike the "OK" of the other write
                // methods. Callers should test the bool result rather than the text.
                saiMensagem = "";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
