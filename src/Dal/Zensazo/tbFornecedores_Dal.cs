/*
 * Reads, creates and updates supplier rows in the tbFornecedores table through the Connection
 * object built from the database name given to the constructor. DevolveRegistos loads a SQL
 * template from a file, replaces placeholder tokens with optional filter clauses, appends ordering
 * and paging, and maps each returned row to a tbFornecedores_Model. NovoFornecedor and
 * AtualizaFornecedor build fixed parameterised INSERT and UPDATE statements. Each of them also
 * runs the WebTrataCamposNulls procedure in the same batch, reports the outcome through an out
 * string and turns exceptions into an error result. New codes come from GetMaxInCodigo, read under
 * a lock shared by every instance so that the read and the insert run as one step within the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Model.Gestoc;

namespace Dal.Zensazo
{
    /// <summary>
    /// Each instance works against one database; the only state shared between instances is the
    /// static lock used when numbering new suppliers.
    /// </summary>
    public class tbFornecedores_Dal
    {
        /// <summary>
        /// Connection wrapper for the database named in the constructor; every query in the class
        /// runs through it with GetRegistos, SetExecuta or GetValor.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Static, so one lock covers every instance in the process; NovoFornecedor holds it from
        /// reading the highest code until its insert has run, so two inserts made here cannot take
        /// the same code.
        /// </summary>
        private static readonly object bloqueioCodigo = new object();

        /// <summary>
        /// Construtor da class tbFornecedores_Dal
        /// </summary>
        /// <param name="bd">Base de dados onde a class vai trabalhar</param>
        public tbFornecedores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Carrega a Query principal
        /// </summary>
        /// <param name="ficheiro">Path do ficheiro com a query</param>
        internal string QueryPrincipal(string ficheiro)
        {
            // Returns the whole file as one string with no changes, and DevolveRegistos then
            // rewrites its placeholder tokens. A missing or unreadable path makes the StreamReader
            // throw, and that exception reaches the caller.
            StringBuilder principal = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            principal.Append(sr.ReadToEnd());
            sr.Close();
            return principal.ToString();
        }

        /// <summary>
        /// Obtem os registos dos fornecedores de acordo com os parâmetros passados na entrada
        /// de acordo com a base de dados
        /// </summary>
        /// <param name="nome">Nome do fornecedor</param>
        /// <param name="id">Código do fornecedor</param>
        /// <param name="nif">NIF do fornecedor</param>
        /// <param name="pagina">Página onde começa a apresentar os registos</param>
        /// <param name="numeroRegistos">Número de registos a devolver</param>
        /// <param name="inativo">Se o fornecedor está ativo ou inativo</param>
        /// <param name="contacto">Contacto do fornecedor</param>
        /// <param name="campoOrdenacao">Campo por onde a lista dos registos se irá ordenar</param>
        /// <param name="ficheiro">Path onde estão as queries</param>
        public List<tbFornecedores_Model> DevolveRegistos(string nome, int id, string nif,
            int? pagina, int? numeroRegistos, bool? inativo, string contacto,
            string campoOrdenacao, string ficheiro)
        {
            // The template is expected to hold the tokens @inCodigo, @teDescricao,
            // @teContribuinte, @teContacto, @loInativo and @paginado. Each one is replaced either
            // by a filter clause or by nothing, and Replace affects every occurrence of the token
            // in the file.
            string where = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);
            // An id of zero or less means no filter on the code. The clause put in place of the
            // token reuses the same name, so the token becomes a real SQL parameter bound from the
            // list; for id 42 the text @inCodigo becomes "   AND tbFornecedores.inCodigo=
            // @inCodigo " with @inCodigo bound to "42".
            if (id > 0)
            {
                where += "   AND tbFornecedores.inCodigo= @inCodigo ";
                // where starts empty, so += here gives the same text as the plain assignments in
                // the later branches; each branch builds its own clause and replaces only its own
                // token.
                queryPrincipal = queryPrincipal.Replace("@inCodigo", where);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                // Without this the literal token would stay in the SQL with no parameter in the
                // list bound to it.
                queryPrincipal = queryPrincipal.Replace("@inCodigo", "");
            }
            // The name filter is a substring match: for nome "Silva" a row matches when teNome
            // contains Silva anywhere. The SQL parameter is named @teDescricao, matching the
            // token, even though it holds the name.
            if (!string.IsNullOrEmpty(nome))
            {
                where = "   AND tbFornecedores.teNome like '%'+@teDescricao+'%' ";
                queryPrincipal = queryPrincipal.Replace("@teDescricao", where);
                parametros.Add(new Connection.ParametrosSql("@teDescricao", nome));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDescricao", "");
            }
            // The NIF is compared for equality, not as a substring; null and empty both drop the
            // filter.
            if (!string.IsNullOrEmpty(nif))
            {
                where = " AND tbFornecedores.teContribuinte = @teContribuinte";
                queryPrincipal = queryPrincipal.Replace("@teContribuinte", where);
                parametros.Add(new Connection.ParametrosSql("@teContribuinte", nif));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teContribuinte", "");
            }
            // One search value is tried against three columns, and a row passes if any of
            // teContacto, teTelefone or teFax contains it.
            if (!string.IsNullOrEmpty(contacto))
            {
                where = " AND (tbFornecedores.teContacto LIKE '%'+@teContacto+'%' OR tbFornecedores.teTelefone LIKE '%'+@teContacto+'%' OR tbFornecedores.teFax LIKE '%'+@teContacto+'%')";
                queryPrincipal = queryPrincipal.Replace("@teContacto", where);
                parametros.Add(new Connection.ParametrosSql("@teContacto", contacto));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teContacto", "");
            }
            // Null leaves out the activity filter entirely; true binds the text "1" and false
            // binds "0", so only an explicit value narrows the results.
            if (inativo.HasValue)
            {
                where = "   AND tbFornecedores.loInactivo like '%'+@loInativo+'%' ";
                queryPrincipal = queryPrincipal.Replace("@loInativo", where);
                parametros.Add(new Connection.ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loInativo", "");
            }

            // campoOrdenacao is concatenated into the SQL text rather than bound, so it is used
            // only if it is a single word of letters, digits or underscores, optionally followed
            // by ASC or DESC in all upper or all lower case. "teNome DESC" passes and gives ORDER
            // BY tbFornecedores.teNome DESC; "teNome, inCodigo", null or an empty value falls back
            // to inCodigo.
            bool ordenacaoValida = !string.IsNullOrEmpty(campoOrdenacao)
                && Regex.IsMatch(campoOrdenacao, @"^[A-Za-z0-9_]+(\s+(ASC|DESC|asc|desc))?$");
            // ORDER BY is appended to the very end of the template, so the template must end where
            // an ORDER BY clause is allowed. Ordering is always present, which the OFFSET clause
            // below requires in SQL Server.
            queryPrincipal += " ORDER BY tbFornecedores." + 
                (ordenacaoValida ? campoOrdenacao : "inCodigo");

            // Paging is applied only when both values are present and positive; otherwise every
            // matching row is returned. For page 3 with 20 rows per page, numreg is 2 * 20 = 40,
            // so the query skips 40 rows and returns rows 41 to 60.
            if (pagina.HasValue && pagina > 0 && numeroRegistos.HasValue && numeroRegistos > 0)
            {
                // Converts the one-based page number to a zero-based one before multiplying; only
                // the local copy of the argument changes.
                pagina = pagina - 1;
                int numreg = pagina.Value * numeroRegistos.Value;
                queryPrincipal += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", numreg, numeroRegistos);
                // With paging each row carries Total, the count of all matching rows before OFFSET
                // and FETCH cut the result, so a caller can work out the number of pages; without
                // paging the same column is filled with a constant 0.
                queryPrincipal = queryPrincipal.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }

            // Only the first result table is read, and each DataRow is turned into a model through
            // the model's constructor; no matching rows give an empty list.
            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable().Select(tabela => new tbFornecedores_Model(tabela)).ToList();
        }

        /// <summary>
        /// Cria um novo fornecedor na base de dados. Este fornecedor vem como parametro
        /// 
        /// </summary>
        /// <param name="modelo">Fornecedor que se pretende criar na base de dados</param>
        /// <param name="saiMensagem">Informação de erro caso exista </param>
        public int NovoFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            // saiMensagem ends as "OK" with the new code returned, or as "Erro - " plus the
            // exception message with 0 returned. Because generated codes start at 1, a return of 0
            // marks failure.
            saiMensagem = "0";
            // The @inCodigo entry built from this initial 0 is replaced under the lock before the
            // insert runs.
            int maxcodigo = 0;
            StringBuilder query = new StringBuilder();
            // The column list and the VALUES list must stay in the same order. dhData_Criacao
            // takes the server time from GETDATE() rather than a parameter, so the model's
            // creation date is ignored on insert. The EXEC appended at the end runs
            // WebTrataCamposNulls on the table in the same batch, right after the row is inserted.
            query.Append("INSERT INTO tbFornecedores");
            query.Append("      (");
            query.Append("          inCodigo");
            query.Append("\t\t    ,teNome");
            query.Append("\t\t    ,teMorada");
            query.Append("          ,teContribuinte");
            query.Append("          ,teTelefone");
            query.Append("          ,teFax");
            query.Append("\t\t    ,teMail");
            query.Append("\t\t    ,teSite");
            query.Append("\t\t    ,dhData_Criacao");
            query.Append("\t\t    ,meObservacoes");
            query.Append("\t\t    ,teContacto");
            query.Append("\t\t    ,byPreco");
            query.Append("\t\t    ,loFim_Mes");
            query.Append("\t\t    ,loCondicoes_Pagamento");
            query.Append("\t\t    ,byCondicao_Primeira");
            query.Append("\t\t    ,byCondicao_Segunda");
            query.Append("\t\t    ,byCondicao_Terceira");
            query.Append("\t\t    ,byCondicao_Quarta");
            query.Append("\t\t    ,byCondicao_Quinta");
            query.Append("\t\t    ,inPrioridade");
            query.Append("\t\t    ,nuDesconto");
            query.Append("\t\t    ,byMoeda");
            query.Append("\t\t    ,loIva_Isento");
            query.Append("\t\t    ,dhData_Ultima_Entrada");
            query.Append("\t\t    ,byZona");
            query.Append("\t\t    ,bySubZona");
            query.Append("\t\t    ,byExpedicao");
            query.Append("\t\t    ,teCategoria");
            query.Append("\t\t    ,inLocalidade");
            query.Append("\t\t    ,inCodigo_Postal");
            query.Append("\t\t    ,inActividade");
            query.Append("\t\t    ,dhData_Nascimento");
            query.Append("\t\t    ,teSegundo_Nome");
            query.Append("\t\t    ,byAmbito");
            query.Append("\t\t    ,nuMargem_Recebimentos");
            query.Append("\t\t    ,nuDesconto_Liquidacao");
            query.Append("\t\t    ,teImportacao");
            query.Append("\t\t    ,teNib");
            query.Append("\t\t    ,tePais");
            query.Append("\t\t    ,teMail_Pagamentos");
            query.Append("\t\t    ,teBanco");
            query.Append("\t\t    ,loInactivo");
            query.Append("\t\t    ,byMercado_Tipo");
            query.Append("\t\t    ,inAvaliacao");
            query.Append("\t\t    ,inContabilidade");
            query.Append("\t\t    ,teSwift");
            query.Append("\t\t    ,inMotivo_Isencao");
            query.Append("\t\t    ,loAlterado");
            query.Append("\t\t    ,inRota");
            query.Append("\t\t)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("\t\t        @inCodigo");
            query.Append("\t\t       ,@teNome");
            query.Append("\t\t       ,@teMorada");
            query.Append("             ,@teContribuinte");
            query.Append("             ,@teTelefone");
            query.Append("             ,@teFax");
            query.Append("\t\t       ,@teMail");
            query.Append("\t\t       ,@teSite");
            query.Append("\t\t       ,GETDATE()");
            query.Append("\t\t       ,@meObservacoes");
            query.Append("             ,@teContacto");
            query.Append("\t\t       ,@byPreco");
            query.Append("\t\t       ,@loFim_Mes");
            query.Append("\t\t       ,@loCondicoes_Pagamento");
            query.Append("\t\t       ,@byCondicao_Primeira");
            query.Append("\t\t       ,@byCondicao_Segunda");
            query.Append("\t\t       ,@byCondicao_Terceira");
            query.Append("\t\t       ,@byCondicao_Quarta");
            query.Append("\t\t       ,@byCondicao_Quinta");
            query.Append("\t\t       ,@inPrioridade");
            query.Append("\t\t       ,@nuDesconto");
            query.Append("\t\t       ,@byMoeda");
            query.Append("             ,@loIva_Isento");
            query.Append("             ,@dhData_Ultima_Entrada");
            query.Append("\t\t       ,@byZona");
            query.Append("\t\t       ,@bySubZona");
            query.Append("\t\t       ,@byExpedicao");
            query.Append("\t\t       ,@teCategoria");
            query.Append("\t\t       ,@inLocalidade");
            query.Append("\t\t       ,@inCodigo_Postal");
            query.Append("\t\t       ,@inActividade");
            query.Append("\t\t       ,@dhData_Nascimento");
            query.Append("\t\t       ,@teSegundo_Nome");
            query.Append("\t\t       ,@byAmbito");
            query.Append("\t\t       ,@nuMargem_Recebimentos");
            query.Append("\t\t       ,@nuDesconto_Liquidacao");
            query.Append("\t\t       ,@teImportacao");
            query.Append("             ,@teNib");
            query.Append("\t\t       ,@tePais");
            query.Append("\t\t       ,@teMail_Pagamentos");
            query.Append("\t\t       ,@teBanco");
            query.Append("\t\t       ,@loInactivo");
            query.Append("\t\t       ,@byMercado_Tipo");
            query.Append("\t\t       ,@inAvaliacao");
            query.Append("\t\t       ,@inContabilidade");
            query.Append("\t\t       ,@teSwift");
            query.Append("\t\t       ,@inMotivo_Isencao");
            query.Append("\t\t       ,@loAlterado");
            query.Append("\t\t       ,@inRota");
            query.Append("         )");
            query.Append("EXEC WebTrataCamposNulls 'tbFornecedores'");

            // @inCodigo must stay the first entry, because the code under the lock replaces
            // parametros[0] by position, not by name. Every other value is read from the model
            // here.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
               {
                    new Connection.ParametrosSql("@inCodigo", maxcodigo.ToString() ),
                    new Connection.ParametrosSql("@teNome", modelo.teNome ),
                    new Connection.ParametrosSql("@teMorada", modelo.teMorada ),
                    new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte ),
                    new Connection.ParametrosSql("@teTelefone", modelo.teTelefone ),
                    new Connection.ParametrosSql("@teFax", modelo.teFax ),
                    new Connection.ParametrosSql("@teMail", modelo.teMail ),
                    new Connection.ParametrosSql("@teSite", modelo.teSite ),
                    new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes ),
                    new Connection.ParametrosSql("@teContacto", modelo.teContacto ),
                    new Connection.ParametrosSql("@byPreco", modelo.byPreco.ToString() ),
                    new Connection.ParametrosSql("@loFim_Mes", modelo.loFim_Mes.ToString() ),
                    new Connection.ParametrosSql("@loCondicoes_Pagamento", modelo.loCondicoes_Pagamento.ToString() ),
                    new Connection.ParametrosSql("@byCondicao_Primeira", modelo.byCondicao_Primeira.ToString() ),
                    new Connection.ParametrosSql("@byCondicao_Segunda", modelo.byCondicao_Segunda.ToString() ),
                    new Connection.ParametrosSql("@byCondicao_Terceira", modelo.byCondicao_Terceira.ToString() ),
                    new Connection.ParametrosSql("@byCondicao_Quarta", modelo.byCondicao_Quarta.ToString() ),
                    new Connection.ParametrosSql("@byCondicao_Quinta", modelo.byCondicao_Quinta.ToString() ),
                    new Connection.ParametrosSql("@inPrioridade", modelo.inPrioridade.ToString() ),
                    new Connection.ParametrosSql("@nuDesconto", modelo.nuDesconto.ToString() ),
                    new Connection.ParametrosSql("@byMoeda", modelo.byMoeda.ToString() ),
                    new Connection.ParametrosSql("@loIva_Isento", modelo.loIva_Isento.ToString() ),
                    new Connection.ParametrosSql("@dhData_Ultima_Entrada", modelo.dhData_Ultima_Entrada),
                    new Connection.ParametrosSql("@byZona", modelo.byZona.ToString() ),
                    new Connection.ParametrosSql("@bySubZona", modelo.bySubZona.ToString() ),
                    new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao.ToString() ),
                    new Connection.ParametrosSql("@teCategoria", modelo.teCategoria ),
                    new Connection.ParametrosSql("@inLocalidade", modelo.inLocalidade),
                    new Connection.ParametrosSql("@inCodigo_Postal", modelo.inCodigo_Postal),
                    new Connection.ParametrosSql("@inActividade", modelo.inActividade),
                    new Connection.ParametrosSql("@dhData_Nascimento", modelo.dhData_Nascimento),
                    new Connection.ParametrosSql("@teSegundo_Nome", modelo.teSegundo_Nome ),
                    new Connection.ParametrosSql("@byAmbito", modelo.byAmbito),
                    new Connection.ParametrosSql("@nuMargem_Recebimentos", modelo.nuMargem_Recebimentos),
                    new Connection.ParametrosSql("@nuDesconto_Liquidacao", modelo.nuDesconto_Liquidacao),
                    new Connection.ParametrosSql("@teImportacao", modelo.teImportacao ),
                    new Connection.ParametrosSql("@teNib", modelo.teNib ),
                    new Connection.ParametrosSql("@tePais", modelo.tePais ),
                    new Connection.ParametrosSql("@teMail_Pagamentos", modelo.teMail_Pagamentos ),
                    new Connection.ParametrosSql("@teBanco", modelo.teBanco ),
                    new Connection.ParametrosSql("@loInactivo", modelo.loInactivo),
                    new Connection.ParametrosSql("@loAlterado", modelo.loAlterado),
                    new Connection.ParametrosSql("@byMercado_Tipo", modelo.byMercado_Tipo),
                    new Connection.ParametrosSql("@inAvaliacao", modelo.inAvaliacao),
                    new Connection.ParametrosSql("@inContabilidade", modelo.inContabilidade),
                    new Connection.ParametrosSql("@teSwift", modelo.teSwift ),
                    new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao),
                    new Connection.ParametrosSql("@inRota", modelo.inRota ) 
                 };
            try
            {
                // Reading the highest code and inserting the row happen inside one lock, so two
                // NovoFornecedor calls in this process cannot both read the same maximum. The lock
                // reaches only this process, not other programs writing to the table.
                lock (bloqueioCodigo)
                {
                    // When the highest stored code is 57 the new supplier gets 58; on an empty
                    // table it gets 1.
                    maxcodigo = GetMaxInCodigo();
                    parametros[0] = new Connection.ParametrosSql("@inCodigo", maxcodigo.ToString());
                    coneccao.SetExecuta(query.ToString(), parametros);
                }
                // Reached only when both the code lookup and the insert returned without throwing.
                saiMensagem = "OK";
                return maxcodigo;
            }
            catch (Exception ex)
            {
                // Any failure ends here, including text from GetValor that int.Parse rejects or an
                // error in the insert or the procedure. The lock is already released, since the
                // exception has left the lock block.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Atualiza um fornecedor na base de dados
        /// </summary>
        /// <param name="modelo">Fornecedor que se pretende atualizar ná base de dados</param>
        /// <param name="saiMensagem">Informação de erro caso exista erros</param>
        public bool AtualizaFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            // Returns true with "OK" whenever SetExecuta returns without throwing, whether or not
            // a row had that code; on an exception it returns false with "Erro - " and the
            // message.
            saiMensagem = "0";
            StringBuilder query = new StringBuilder();
            // Every column is overwritten from the model, including dhData_Criacao, so the model
            // must carry the full current record; any field left unset in it replaces the stored
            // value. The row is found by inCodigo and the same value is written back to inCodigo,
            // so this statement never changes a supplier's code.
            query.Append("UPDATE tbFornecedores");
            query.Append("      SET");
            query.Append("          inCodigo = @inCodigo");
            query.Append("\t\t    ,teNome = @teNome");
            query.Append("\t\t    ,teMorada = @teMorada");
            query.Append("          ,teContribuinte = @teContribuinte");
            query.Append("          ,teTelefone = @teTelefone");
            query.Append("          ,teFax = @teFax");
            query.Append("\t\t    ,teMail = @teMail");
            query.Append("\t\t    ,teSite = @teSite");
            query.Append("\t\t    ,dhData_Criacao = @dhData_Criacao");
            query.Append("\t\t    ,meObservacoes = @meObservacoes");
            query.Append("\t\t    ,teContacto = @teContacto");
            query.Append("\t\t    ,byPreco = @byPreco");
            query.Append("\t\t    ,loFim_Mes = @loFim_Mes");
            query.Append("\t\t    ,loCondicoes_Pagamento = @loCondicoes_Pagamento");
            query.Append("\t\t    ,byCondicao_Primeira = @byCondicao_Primeira");
            query.Append("\t\t    ,byCondicao_Segunda = @byCondicao_Segunda");
            query.Append("\t\t    ,byCondicao_Terceira = @byCondicao_Terceira");
            query.Append("\t\t    ,byCondicao_Quarta = @byCondicao_Quarta");
            query.Append("\t\t    ,byCondicao_Quinta = @byCondicao_Quinta");
            query.Append("\t\t    ,inPrioridade = @inPrioridade");
            query.Append("\t\t    ,nuDesconto = @nuDesconto");
            query.Append("\t\t    ,byMoeda = @byMoeda");
            query.Append("\t\t    ,loIva_Isento = @loIva_Isento");
            query.Append("\t\t    ,dhData_Ultima_Entrada = @dhData_Ultima_Entrada");
            query.Append("\t\t    ,byZona = @byZona");
            query.Append("\t\t    ,bySubZona = @bySubZona");
            query.Append("\t\t    ,byExpedicao = @byExpedicao");
            query.Append("\t\t    ,teCategoria = @teCategoria");
            query.Append("\t\t    ,inLocalidade = @inLocalidade");
            query.Append("\t\t    ,inCodigo_Postal = @inCodigo_Postal");
            query.Append("\t\t    ,inActividade = @inActividade");
            query.Append("\t\t    ,dhData_Nascimento = @dhData_Nascimento");
            query.Append("\t\t    ,teSegundo_Nome = @teSegundo_Nome");
            query.Append("\t\t    ,byAmbito = @byAmbito");
            query.Append("\t\t    ,nuMargem_Recebimentos = @nuMargem_Recebimentos");
            query.Append("\t\t    ,nuDesconto_Liquidacao = @nuDesconto_Liquidacao");
            query.Append("\t\t    ,teImportacao = @teImportacao");
            query.Append("\t\t    ,teNib = @teNib");
            query.Append("\t\t    ,tePais = @tePais");
            query.Append("\t\t    ,teMail_Pagamentos = @teMail_Pagamentos");
            query.Append("\t\t    ,teBanco = @teBanco");
            query.Append("\t\t    ,loInactivo = @loInactivo");
            query.Append("\t\t    ,byMercado_Tipo = @byMercado_Tipo");
            query.Append("\t\t    ,inAvaliacao = @inAvaliacao");
            query.Append("\t\t    ,inContabilidade = @inContabilidade");
            query.Append("\t\t    ,teSwift = @teSwift");
            query.Append("\t\t    ,inMotivo_Isencao = @inMotivo_Isencao");
            query.Append("\t\t    ,loAlterado = @loAlterado");
            query.Append("\t\t    ,inRota = @inRota");
            query.Append("      WHERE");
            query.Append("\t\t        inCodigo = @inCodigo");
            query.Append("      EXEC WebTrataCamposNulls 'tbFornecedores'");

            // Many values in NovoFornecedor go through ToString, while here every value is passed
            // as the model holds it, and @dhData_Criacao is bound from the model instead of coming
            // from GETDATE().
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
               {
                    new Connection.ParametrosSql("@inCodigo", modelo.inCodigo ),
                    new Connection.ParametrosSql("@teNome", modelo.teNome ),
                    new Connection.ParametrosSql("@teMorada", modelo.teMorada ),
                    new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte ),
                    new Connection.ParametrosSql("@teTelefone", modelo.teTelefone ),
                    new Connection.ParametrosSql("@teFax", modelo.teFax ),
                    new Connection.ParametrosSql("@teMail", modelo.teMail ),
                    new Connection.ParametrosSql("@teSite", modelo.teSite ),
                    new Connection.ParametrosSql("@dhData_Criacao", modelo.dhData_Criacao),
                    new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes ),
                    new Connection.ParametrosSql("@teContacto", modelo.teContacto ),
                    new Connection.ParametrosSql("@byPreco", modelo.byPreco ),
                    new Connection.ParametrosSql("@loFim_Mes", modelo.loFim_Mes ),
                    new Connection.ParametrosSql("@loCondicoes_Pagamento", modelo.loCondicoes_Pagamento ),
                    new Connection.ParametrosSql("@byCondicao_Primeira", modelo.byCondicao_Primeira ),
                    new Connection.ParametrosSql("@byCondicao_Segunda", modelo.byCondicao_Segunda ),
                    new Connection.ParametrosSql("@byCondicao_Terceira", modelo.byCondicao_Terceira ),
                    new Connection.ParametrosSql("@byCondicao_Quarta", modelo.byCondicao_Quarta ),
                    new Connection.ParametrosSql("@byCondicao_Quinta", modelo.byCondicao_Quinta ),
                    new Connection.ParametrosSql("@inPrioridade", modelo.inPrioridade ),
                    new Connection.ParametrosSql("@nuDesconto", modelo.nuDesconto ),
                    new Connection.ParametrosSql("@byMoeda", modelo.byMoeda ),
                    new Connection.ParametrosSql("@loIva_Isento", modelo.loIva_Isento),
                    new Connection.ParametrosSql("@dhData_Ultima_Entrada", modelo.dhData_Ultima_Entrada),
                    new Connection.ParametrosSql("@byZona", modelo.byZona ),
                    new Connection.ParametrosSql("@bySubZona", modelo.bySubZona ),
                    new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao ),
                    new Connection.ParametrosSql("@teCategoria", modelo.teCategoria ),
                    new Connection.ParametrosSql("@inLocalidade", modelo.inLocalidade ),
                    new Connection.ParametrosSql("@inCodigo_Postal", modelo.inCodigo_Postal ),
                    new Connection.ParametrosSql("@inActividade", modelo.inActividade ),
                    new Connection.ParametrosSql("@dhData_Nascimento", modelo.dhData_Nascimento),
                    new Connection.ParametrosSql("@teSegundo_Nome", modelo.teSegundo_Nome ),
                    new Connection.ParametrosSql("@byAmbito", modelo.byAmbito ),
                    new Connection.ParametrosSql("@nuMargem_Recebimentos", modelo.nuMargem_Recebimentos),
                    new Connection.ParametrosSql("@nuDesconto_Liquidacao", modelo.nuDesconto_Liquidacao),
                    new Connection.ParametrosSql("@teImportacao", modelo.teImportacao ),
                    new Connection.ParametrosSql("@teNib", modelo.teNib ),
                    new Connection.ParametrosSql("@tePais", modelo.tePais ),
                    new Connection.ParametrosSql("@teMail_Pagamentos", modelo.teMail_Pagamentos ),
                    new Connection.ParametrosSql("@teBanco", modelo.teBanco ),
                    new Connection.ParametrosSql("@loInactivo", modelo.loInactivo),
                    new Connection.ParametrosSql("@loAlterado", modelo.loAlterado),
                    new Connection.ParametrosSql("@byMercado_Tipo", modelo.byMercado_Tipo),
                    new Connection.ParametrosSql("@inAvaliacao", modelo.inAvaliacao),
                    new Connection.ParametrosSql("@inContabilidade", modelo.inContabilidade),
                    new Connection.ParametrosSql("@teSwift", modelo.teSwift ),
                    new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao),
                    new Connection.ParametrosSql("@inRota", modelo.inRota) 
                 };

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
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
        /// Obtem o valor de inCodigo máximo e adiciona mais 1 para que o novo registo fique no maximo da tabela
        /// </summary>
        private int GetMaxInCodigo()
        {
            // ISNULL turns the NULL that MAX gives on an empty table into 0, so the first code is
            // 1. GetValor's text is parsed with int.Parse, which throws if it is not a whole
            // number; NovoFornecedor calls this only inside its lock and its try block.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbFornecedores")) + 1;
        }
    }
}
