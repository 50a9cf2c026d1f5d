/*
 * Reads and writes rows of the tbArtigos table through one Connection that the constructor creates
 * and the data methods share. The list searches start from a SQL template file read by
 * QueryPrincipal. DevolveRegistos and DevolveRegistosV2 replace each @-named placeholder in that
 * template with either an AND clause plus a bound parameter or an empty string, and build a
 * matching COUNT query alongside. They then add ORDER BY and optional OFFSET/FETCH paging. Other
 * readers run inline SELECT text and map DataRow values into models by hand. Every writer catches
 * exceptions and reports them through an out message that begins "Erro - ".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace Dal.Zensazo
{
    /// <summary>
    /// Each instance holds its own Connection, so it stays tied to the database chosen at
    /// construction. Apart from that field, no state survives between calls. Every search rebuilds
    /// its SQL text and its parameter list from scratch on each call, so one instance can serve
    /// repeated or differing searches in sequence.
    /// </summary>
    public class tbArtigos_Dal
    {
        /// <summary>
        /// Assigned once in the constructor and used by every query and update below. GetRegistos
        /// returns a result whose Tables[0] is read. GetValor returns a single value as text, which
        /// callers parse. SetExecuta runs statements that return no rows. The overloads without a
        /// parameter list are used where all values are already written into the SQL text.
        /// </summary>
        private Connection coneccao;        

        /// <summary>
        /// The bd argument goes straight to the Connection constructor and nothing here checks it.
        /// </summary>
        public tbArtigos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {

            StringBuilder querySql = new StringBuilder();

            StreamReader arquivo = new StreamReader(ficheiro);

            querySql.Append(arquivo.ReadToEnd());

            arquivo.Close();

            return querySql.ToString();
        }

        #region VersaoActual

        /// <summary>
        /// Esta metodo devolve informaão genérica, para poder ser tratada localmente
        /// </summary>
        public Model.Zensazo.tbArtigos_Model DevolveArtigoGenerico(int inNumero, string ficheiro)
        {
            // Every filter placeholder is blanked so the template runs without its optional
            // filters, and @paginado becomes the fragment "0 Total". DevolveRegistos(List<int>,
            // string) performs the same substitutions. A placeholder added to the template later
            // must be blanked in both places. Otherwise its literal @-name reaches the server with
            // no parameter bound to it, and SQL Server rejects an undeclared variable.
            var query = QueryPrincipal(ficheiro)
                .Replace("@inNumero", "")
                .Replace("@teReferencia", "")
                .Replace("@loInativo", "")
                .Replace("@loServicoInterno", "")
                .Replace("@loServicoExterno", "")
                .Replace("@idFamilia", "")
                .Replace("@idSubFamilia", "")
                .Replace("@idMarca", "")
                .Replace("@idAutoMarca", "")
                .Replace("@idModeloAuto", "")
                .Replace("@idTipoVidro", "")
                .Replace("@generico", "")
                .Replace("@suspenso", "")
                .Replace("@destaque", "")
                .Replace("@teDesignacao", "")
                .Replace("@teRefSegunda", "")
                .Replace("@teMarca", "")
                .Replace("@paginado", "0 Total")
                .Replace("@teMarca", "")
                .Replace("@teCodigo_Barras", "")
                .Replace("@loCozinha", "");

            // The active-only condition and the article number are appended after the template
            // text. This works only while the template ends inside its WHERE clause. The inNumero
            // column below is unqualified, so if a table joined in the template also has an
            // inNumero column, SQL Server rejects the name as ambiguous.
            query += " AND tbArtigos.loInactivo=0 ";

            // A number of zero or below adds no article filter. The result is then the first
            // active row the template returns, in whatever order the server produces. For example,
            // inNumero 57 appends " AND inNumero=57". The value is an int, so only digits and a
            // minus sign can reach the SQL text.
            if (inNumero > 0)
                query += " AND inNumero=" + inNumero;

            // The parameter list is empty because nothing is bound. FirstOrDefault returns null
            // when no row matches, so callers must check for null. The 0 passed to tbArtigos_Model
            // is the total-record count that the paged searches fill in.
            return coneccao.GetRegistos(query, new List<Connection.ParametrosSql>())
                 .Tables[0]
                 .AsEnumerable()
                 .Select(tabela => new Model.Zensazo.tbArtigos_Model(tabela, 0))
                 .FirstOrDefault();
        }

        /// <summary>
        /// Esta metodo devolve StockArtigo, para poder ser tratada localmente
        /// </summary>
        /// <param name="inNumero"></param>
        /// <returns></returns>
        public Model.Zensazo.tbArtigoStock_Model DevolveStokcArtigo(int inNumero)
        {
            // ISNULL turns database NULLs into 0, so the tbArtigoStock_Model constructor always
            // receives numbers for the four columns. inNumero is an int, so concatenating it
            // writes only digits. A missing article yields no row, and FirstOrDefault then returns
            // null rather than a zeroed model.
            string query = "SELECT ISNULL(inNumero,0) inNumero,ISNULL(loStock,0) loStock,ISNULL(nuStock_Real,0) nuStock_Real,ISNULL(nuRequisicoes,0) nuRequisicoes FROM tbArtigos WHERE inNumero=" + inNumero;

            return coneccao.GetRegistos(query, new List<Connection.ParametrosSql>())
                .Tables[0]
                .AsEnumerable()
                .Select(tabela => new Model.Zensazo.tbArtigoStock_Model(tabela))
                .FirstOrDefault();

        }

        /// <summary>
        /// Esta metodo altera as quantidades em stock, para poder ser usada externamente
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AlteraStockArtigo(Model.Zensazo.tbArtigoStock_Model model, out string saiMensagem)
        {
            // Only nuStock_Real and nuRequisicoes are written, and the row is chosen by the
            // model's inNumero. The numbers are written into the statement text rather than bound
            // as parameters.
            string query = "";

            // ToString uses the current culture, so under a culture with a decimal comma a stock
            // of 12.5 prints as "12,5". Replacing the comma gives "12.5", which SQL Server reads
            // as one decimal literal. Left as "12,5", the comma would split the SET value into two
            // tokens.
            query += string.Format("UPDATE tbArtigos SET nuStock_Real={0},nuRequisicoes={1} WHERE inNumero={2}",
                                model.nuStock_Real.ToString().Replace(",", "."),
                                model.nuRequisicoes.ToString().Replace(",", "."),
                                model.inNumero);

            try
            {
                // Any exception thrown by SetExecuta is caught below. The caller therefore gets
                // false plus a message rather than an exception, and true with "OK" when the call
                // returns normally.
                coneccao.SetExecuta(query.ToString(), new List<Connection.ParametrosSql>());

                saiMensagem = "OK";

                return true;
            }
            catch (Exception id)
            {
                // The message is the fixed prefix followed by the exception's own text, so callers
                // can test for a leading "Erro" to detect failure.
                saiMensagem = "Erro - " + id.Message;
                return false;
            }
        }

        /* Notas desta função:
         * Para procurar uma expressão contida na designação, deve definir apenas referencia
         * Para pesquisar por uma referencia contida, utilizar os campos de referencia2 ou teMarca
         */
        public List<Model.Zensazo.tbArtigos_Model> DevolveRegistos(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? pagina, int? numeroRegistos, bool? generico, bool? suspenso, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica, string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string ficheiro, string teCodigoBarras, bool? loCozinha, out int totalPaginas)
        {
            // Holds the clause built by the current filter step. Most steps assign a fresh clause,
            // and that text is then spliced into both queryPrincipal and queryPaginas, so the
            // count and the page query filter alike. The search notes above this method describe
            // how the three reference inputs are meant to be used.
            string queryselecao = "";
            // One parameter list serves both the COUNT query and the main query. A parameter is
            // added only when its clause was actually inserted, and it uses the same name as in
            // the SQL text.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Each placeholder in the template is replaced exactly once below. String.Replace
            // swaps all occurrences in one pass without rescanning. The parameter name left inside
            // an inserted clause, such as @teReferencia, therefore survives later steps, as long
            // as no later placeholder is a prefix of it. A new placeholder named, say, @teRef
            // would corrupt the reference clause.
            string queryPrincipal = QueryPrincipal(ficheiro);

            // The count query reads tbArtigos alone. The inNumero > 0 seed lets every filter be
            // appended with a leading AND. Because this query has no joins, each clause must refer
            // only to tbArtigos columns, or the COUNT would fail while the page query still runs.
            string queryPaginas = "SELECT COUNT(*) FROM tbArtigos WHERE inNumero> 0";

            // For idArtigo 42, both queries get "AND tbArtigos.inNumero= @inNumero" with the
            // parameter bound to the text "42". Zero or a negative number removes the placeholder
            // and leaves the article number unrestricted. This is the first step, so += here
            // starts from the empty string.
            if (idArtigo > 0)
            {
                queryselecao += "   AND tbArtigos.inNumero= @inNumero ";

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@inNumero", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@inNumero", idArtigo.ToString()));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inNumero", "");
            }
            // An empty or null reference counts as absent. When a reference is given, the three
            // match modes are exclusive and checked in order. referenciaContida wins over
            // referenciaUnica, and with neither set to true the default substring match on
            // teReferencia applies.
            if (!string.IsNullOrEmpty(referencia))
            {
                // Spaces are removed before binding, so "AB 12 3" is searched as "AB123". The Trim
                // afterwards finds nothing left to remove, since all spaces are already gone.
                referencia = referencia.Replace(" ", "").Trim();

                if (referenciaContida.HasValue && referenciaContida.Value)
                {
                    // Contained mode also strips spaces from each column, so input AB123 matches a
                    // stored "AB 123". It looks in teReferencia, the five numbered reference
                    // columns and teDesignacao, seven comparisons in all. The one @teReferencia
                    // parameter serves every comparison, and the OR group sits in parentheses so
                    // it stays a single AND term.
                    queryselecao = "   AND ( REPLACE(tbArtigos.teReferencia, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Primeira, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Segunda, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Terceira, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Quarta, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Quinta, ' ','') LIKE '%'+@teReferencia+'%' OR  REPLACE(tbArtigos.teDesignacao, ' ','') LIKE '%'+@teReferencia+'%')  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
                else if (referenciaUnica.HasValue && referenciaUnica.Value)
                {
                    // Unique mode uses LIKE with no added wildcards. It therefore acts as an
                    // equality test on teReferencia, unless the caller's text contains % or _,
                    // which LIKE treats as wildcards.
                    queryselecao = "   AND (tbArtigos.teReferencia LIKE @teReferencia)  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
                else
                {
                    // Default mode wraps the input in % on both sides and compares it with
                    // teReferencia as stored, without stripping spaces from the column.
                    queryselecao = "   AND (tbArtigos.teReferencia LIKE '%'+@teReferencia+'%')  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
            }
            else
            {
                // With no reference, the placeholder is removed and no parameter is added.
                queryPrincipal = queryPrincipal.Replace("@teReferencia", "");
            }

            if (!string.IsNullOrEmpty(referencia2))
            {
                // Matches a substring of teReferencia_Segunda. Unlike the main reference, this
                // input is bound as given, with no spaces removed.
                queryselecao = "   AND (tbArtigos.teReferencia_Segunda LIKE '%'+@teRefSegunda+'%')  ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teRefSegunda", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teRefSegunda", referencia2));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teRefSegunda", "");
            }

            if (!string.IsNullOrEmpty(teMarca))
            {
                // Matches a substring of teMarca_Descricao, the brand text stored on the article
                // row itself. No brand table is joined, so the count query can use the same
                // clause.
                queryselecao = "   AND (tbArtigos.teMarca_Descricao LIKE '%'+@teMarca+'%')  ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teMarca", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teMarca", teMarca));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teMarca", "");
            }

            if (!string.IsNullOrEmpty(designacao))
            {
                // Matches a substring of teDesignacao. It stacks with the reference filters, so
                // passing both a reference and a designation requires both to match.
                queryselecao = "   AND tbArtigos.teDesignacao like '%'+@teDesignacao+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teDesignacao", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teDesignacao", designacao));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDesignacao", "");
            }

            if (inativo.HasValue)
            {
                // inativo is bound as the text "1" or "0". LIKE compares the flag column as text,
                // so "%1%" keeps rows whose loInactivo is 1 and "%0%" keeps those at 0. A null
                // inativo adds no condition and returns both active and inactive rows.
                queryselecao = "   AND tbArtigos.loInactivo like '%'+@loInativo+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loInativo", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loInativo", "");
            }
            if (servicoInterno.HasValue)
            {
                // Applies the same text-pattern test as the inactive flag to loServico_Interno.
                // True keeps rows flagged 1, false keeps rows flagged 0, and null applies no
                // filter.
                queryselecao = "   AND tbArtigos.loServico_Interno like '%'+@loServicoInterno+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loServicoInterno", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loServicoInterno", servicoInterno.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loServicoInterno", "");
            }
            if (servicoExterno.HasValue)
            {
                // Applies the same test to loServico_Externo. The three nullable flags combine
                // with AND, so inativo false together with servicoExterno true returns only active
                // rows flagged as external.
                queryselecao = "   AND tbArtigos.loServico_Externo like '%'+@loServicoExterno+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loServicoExterno", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loServicoExterno", servicoExterno.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loServicoExterno", "");
            }
            // Null, zero or negative ids all mean no filter, so this method cannot search for rows
            // whose inFamilia is 0. The nullable value is handed to ParametrosSql as is, not
            // converted to text.
            if (idFamilia.HasValue && idFamilia > 0)
            {
                queryselecao = "   AND tbArtigos.inFamilia=@idFamilia";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idFamilia", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idFamilia", idFamilia));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idFamilia", "");
            }
            // Works like the family filter but is independent of it, so a subfamily id can be
            // given alone.
            if (idSubFamilia.HasValue && idSubFamilia > 0)
            {
                queryselecao = "   AND tbArtigos.inSubFamilia=@idSubFamilia";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idSubFamilia", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idSubFamilia", idSubFamilia));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idSubFamilia", "");
            }
            // Filters on inMarca. As with family and subfamily, null or non-positive ids are
            // ignored.
            if (idMarca.HasValue && idMarca > 0)
            {
                queryselecao = "   AND tbArtigos.inMarca=@idMarca";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idMarca", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idMarca", idMarca));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idMarca", "");
            }

            // idMarcaAuto is a semicolon-separated list. Each entry is compared with the first two
            // characters of teReferencia and gets its own numbered parameter. The entries combine
            // with OR inside one parenthesised AND term.
            if (!string.IsNullOrEmpty(idMarcaAuto))
            {
                queryselecao = " AND ( ";
                int indiceMarcaAuto = 0;
                // For "AB;CD" the loop builds " AND (  SUBSTRING(teReferencia,1,2)=@marcaAuto0 OR
                // SUBSTRING(teReferencia,1,2)=@marcaAuto1 OR", binding "AB" and "CD". Entries are
                // not trimmed, so "AB; CD" binds " CD". A trailing semicolon, as in "AB;", adds an
                // entry bound to an empty string.
                foreach (string id in idMarcaAuto.Split(';'))
                {
                    queryselecao += " SUBSTRING(teReferencia,1,2)=@marcaAuto" + indiceMarcaAuto + " OR";
                    parametros.Add(new Connection.ParametrosSql("@marcaAuto" + indiceMarcaAuto, id));
                    indiceMarcaAuto++;
                }

                // Cutting the last two characters removes the trailing "OR", and " ) " then closes
                // the group. Split always returns at least one entry, so there is always an OR to
                // remove.
                queryselecao = queryselecao.Substring(0, queryselecao.Length - 2) + " ) ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idAutoMarca", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idAutoMarca", "");
            }

            if (!string.IsNullOrEmpty(idModeloAuto))
            {
                // Compares the first four characters of teReferencia with the whole input. An
                // input of any other length matches only references that are themselves shorter
                // than four characters and equal to it.
                queryselecao = " AND SUBSTRING(teReferencia,1,4)=@idModeloAuto";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idModeloAuto", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idModeloAuto", idModeloAuto));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idModeloAuto", "");
            }
            if (!string.IsNullOrEmpty(idTipoVidro))
            {
                // Compares the single fifth character of teReferencia with the input. Together
                // with the two previous filters, positions 1–2, 1–4 and 5 of the reference each
                // act as a coded segment.
                queryselecao = " AND SUBSTRING(teReferencia,5,1)=@idTipoVidro";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idTipoVidro", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idTipoVidro", idTipoVidro));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idTipoVidro", "");
            }
            // generico true restricts to rows with loStock=1, and false restricts to loStock=0.
            // When tipoStock is given, the condition widens with OR to rows whose
            // byArtigo_Stock_Tipo equals it. The parentheses keep that OR inside this one AND
            // term. With generico null, tipoStock is ignored and @tipoStock is never bound.
            if (generico.HasValue && generico.Value)
            {
                if (tipoStock.HasValue)
                {
                    queryselecao = "   AND (tbArtigos.loStock=1 OR tbArtigos.byArtigo_Stock_Tipo = @tipoStock)";
                    parametros.Add(new Connection.ParametrosSql("@tipoStock", tipoStock.Value));
                }
                else
                {
                    queryselecao = "   AND tbArtigos.loStock=1";
                }

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@generico", queryselecao);
            }
            else if (generico.HasValue && !generico.Value)
            {
                if (tipoStock.HasValue)
                {
                    // For generico false and tipoStock 2, the result holds rows with loStock=0
                    // plus any row of stock type 2, whatever its loStock.
                    queryselecao = "   AND (tbArtigos.loStock=0 OR tbArtigos.byArtigo_Stock_Tipo = @tipoStock)";
                    parametros.Add(new Connection.ParametrosSql("@tipoStock", tipoStock.Value));
                }
                else
                {
                    queryselecao = "   AND tbArtigos.loStock=0";
                }

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@generico", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@generico", "");
            }
            // suspenso false uses "!= 1" rather than "= 0", so any value other than 1 passes.
            // Under SQL comparison rules, a NULL loSuspenso fails both "=1" and "!=1" and is
            // excluded whichever value is given.
            if (suspenso.HasValue && suspenso.Value)
            {
                queryselecao = "   AND tbArtigos.loSuspenso=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@suspenso", queryselecao);
            }
            else if (suspenso.HasValue && !suspenso.Value)
            {
                queryselecao = "   AND tbArtigos.loSuspenso!=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@suspenso", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@suspenso", "");
            }
            if (destaque.HasValue && destaque.Value)
            {
                // loWeb_Destaque follows the same three-way rule as suspenso: true keeps 1, false
                // keeps anything other than 1, and null adds nothing.
                queryselecao = "   AND tbArtigos.loWeb_Destaque=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@destaque", queryselecao);
            }
            else if (destaque.HasValue && !destaque.Value)
            {
                queryselecao = "   AND tbArtigos.loWeb_Destaque!=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@destaque", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@destaque", "");
            }

            // Applies only when catalogoReferencia1 is set. References 2 to 5 are then optional
            // extra equality conditions inside the tbCatalogos subquery, and they are ignored
            // whenever reference 1 is empty. The result keeps articles listed in tbCatalogacao
            // under any catalog whose given references all match.
            if (!string.IsNullOrEmpty(catalogoReferencia1))
            {
                queryselecao += " and tbArtigos.inNumero in  (	SELECT inArtigo  from tbCatalogacao where inCatalogo in ( select inCodigo From tbCatalogos where teReferencia1=@catalogoReferencia1";
                parametros.Add(new Connection.ParametrosSql("@catalogoReferencia1", catalogoReferencia1));

                if (!string.IsNullOrEmpty(catalogoReferencia2))
                {
                    queryselecao += " and teReferencia2=@catalogoReferencia2 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia2", catalogoReferencia2));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia3))
                {
                    queryselecao += " and teReferencia3=@catalogoReferencia3 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia3", catalogoReferencia3));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia4))
                {
                    queryselecao += " and teReferencia4=@catalogoReferencia4 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia4", catalogoReferencia4));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia5))
                {
                    queryselecao += " and teReferencia5=@catalogoReferencia5 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia5", catalogoReferencia5));
                }


                // The two closing parentheses end the inner IN over tbCatalogos and the outer IN
                // over tbCatalogacao. The template has no placeholder for this filter, so the
                // clause goes at the end of queryPrincipal, after the template text and before
                // ORDER BY.
                queryselecao += "))";
                queryPaginas += queryselecao;
                queryPrincipal += queryselecao;
            }


            if (!string.IsNullOrEmpty(teCodigoBarras))
            {
                // Looks for the input inside teCodigo_Barras, teReferencia, the five numbered
                // reference columns and teDesignacao, eight comparisons, each on the column with
                // its spaces removed. The input is bound as given.
                queryselecao = "   AND ( REPLACE(tbArtigos.teCodigo_Barras, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Primeira, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Segunda, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Terceira, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Quarta, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Quinta, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR  REPLACE(tbArtigos.teDesignacao, ' ','') LIKE '%'+@teCodigo_Barras+'%')  ";



                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teCodigo_Barras", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teCodigo_Barras", teCodigoBarras.ToString()));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teCodigo_Barras", "");
            }

            if (loCozinha.HasValue && loCozinha.Value)
            {
                // This filter only narrows. True keeps loCozinha=1 rows, while false and null both
                // remove the placeholder and return rows whatever the flag.
                queryselecao = "   AND tbArtigos.loCozinha=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loCozinha", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loCozinha", "");
            }

            // ORDER BY is always added, and the OFFSET/FETCH suffix below needs it. campoOrdenacao
            // is inserted as raw text, so it is used only when made of letters, digits and
            // underscores, and it is prefixed with "tbArtigos.". "moPreco_Venda" is used as given,
            // while an empty name or "teReferencia DESC" falls back to inNumero.
            // ordenacaoAscedente chooses ASC or DESC.
            queryPrincipal += " ORDER BY tbArtigos." + (string.IsNullOrEmpty(campoOrdenacao) || !Regex.IsMatch(campoOrdenacao, "^[A-Za-z0-9_]+$") ? "inNumero" : campoOrdenacao) + " " + (ordenacaoAscedente ? "ASC" : "DESC");


            // Stays 0 when paging is off, and that 0 is what every model built below receives.
            int totalRegistos = 0;
            // Paging needs both values, and both above zero. pagina counts from 1, so it is
            // lowered by one before the offset is computed. For pagina 3 and numeroRegistos 20,
            // inicio is 40, and the query ends with "OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY".
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int inicio = (pagina.Value) * numeroRegistos.Value;
                queryPrincipal += string.Format(" OFFSET {0} ROWS " +
                    "FETCH NEXT {1} ROWS ONLY ", inicio, numeroRegistos);

                // The COUNT query runs with the same parameter list, so its total reflects the
                // same filters. The single value it returns is read as text and parsed with
                // int.Parse.
                totalRegistos = int.Parse(coneccao.GetRegistos(queryPaginas, parametros).Tables[0].Rows[0].ItemArray[0].ToString());


                // The division is done in decimal so Ceiling sees the fraction. 45 rows at 20 per
                // page gives 2.25, rounded up to 3 pages. 40 rows gives exactly 2 pages, and 0
                // rows gives 0 pages.
                totalPaginas = (int)Math.Ceiling(totalRegistos / (decimal)numeroRegistos.Value);
                // @paginado gets the same "0 Total" fragment in both branches, so the template
                // does not depend on whether paging is on. The paging itself lives only in the
                // OFFSET/FETCH suffix.
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");



            }
            else
            {
                // Without paging, the whole result counts as one page, even when it is empty, and
                // no COUNT query runs.
                totalPaginas = 1;
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }
            // Each row becomes a tbArtigos_Model through its DataRow constructor. That constructor
            // also receives the filtered total when paging is on, and 0 otherwise.
            return coneccao.GetRegistos(queryPrincipal, parametros)
                   .Tables[0]
                   .AsEnumerable()
                   .Select(tabela => new Model.Zensazo.tbArtigos_Model(tabela, totalRegistos))
                   .ToList();
        }

        /// <summary>
        /// Runs the same search as DevolveRegistos with three differences. The contained-reference
        /// search and the barcode search leave out teDesignacao, and ordenacaoIgualReferencia can
        /// rank an exact reference match first. The extra argument comes last, after the out
        /// parameter. Placeholder handling, paging and the shared parameter list behave as in the
        /// first overload, so a change to one filter usually has to be repeated in both methods.
        /// </summary>
        public List<Model.Zensazo.tbArtigos_Model> DevolveRegistosV2(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? pagina, int? numeroRegistos, bool? generico, bool? suspenso, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica, string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string ficheiro, string teCodigoBarras, bool? loCozinha, out int totalPaginas, bool? ordenacaoIgualReferencia)
        {
            // Starts empty so the first step, idArtigo, can use += exactly as in DevolveRegistos.
            // Later steps assign a fresh clause.
            string queryselecao = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            // Built alongside the page query. Every clause that narrows queryPrincipal is appended
            // here too, so the reported page count matches the filtered rows.
            string queryPaginas = "SELECT COUNT(*) FROM tbArtigos WHERE inNumero> 0";

            // Works as in DevolveRegistos: a positive id adds one bound condition, and any other
            // value only removes the placeholder.
            if (idArtigo > 0)
            {
                queryselecao += "   AND tbArtigos.inNumero= @inNumero ";

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@inNumero", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@inNumero", idArtigo.ToString()));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inNumero", "");
            }
            if (!string.IsNullOrEmpty(referencia))
            {
                // The space-stripped value is bound here. It is also what the exact-match ordering
                // near the end compares against, so both steps see the same text.
                referencia = referencia.Replace(" ", "").Trim();

                if (referenciaContida.HasValue && referenciaContida.Value)
                {
                    // Checks teReferencia and the five numbered references, six comparisons, all
                    // with spaces removed. Unlike DevolveRegistos, a word that occurs only in the
                    // designation does not match here.
                    queryselecao = "   AND ( REPLACE(tbArtigos.teReferencia, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Primeira, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Segunda, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Terceira, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Quarta, ' ','') LIKE '%'+@teReferencia+'%' OR REPLACE(tbArtigos.teReferencia_Quinta, ' ','') LIKE '%'+@teReferencia+'%' )  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
                else if (referenciaUnica.HasValue && referenciaUnica.Value)
                {
                    // referenciaUnica is consulted only when referenciaContida is not true, as in
                    // the first overload.
                    queryselecao = "   AND (tbArtigos.teReferencia LIKE @teReferencia)  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
                else
                {
                    queryselecao = "   AND (tbArtigos.teReferencia LIKE '%'+@teReferencia+'%')  ";
                    queryPaginas += queryselecao;
                    queryPrincipal = queryPrincipal.Replace("@teReferencia", queryselecao);
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                }
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teReferencia", "");
            }

            if (!string.IsNullOrEmpty(referencia2))
            {
                // Matches a substring of teReferencia_Segunda as before, with its input bound
                // unchanged.
                queryselecao = "   AND (tbArtigos.teReferencia_Segunda LIKE '%'+@teRefSegunda+'%')  ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teRefSegunda", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teRefSegunda", referencia2));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teRefSegunda", "");
            }

            if (!string.IsNullOrEmpty(teMarca))
            {
                queryselecao = "   AND (tbArtigos.teMarca_Descricao LIKE '%'+@teMarca+'%')  ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teMarca", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teMarca", teMarca));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teMarca", "");
            }

            if (!string.IsNullOrEmpty(designacao))
            {
                queryselecao = "   AND tbArtigos.teDesignacao like '%'+@teDesignacao+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teDesignacao", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teDesignacao", designacao));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDesignacao", "");
            }

            if (inativo.HasValue)
            {
                // The inactive, internal-service and external-service flags are bound as the text
                // "1" or "0", exactly as in the first overload.
                queryselecao = "   AND tbArtigos.loInactivo like '%'+@loInativo+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loInativo", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loInativo", "");
            }
            if (servicoInterno.HasValue)
            {
                queryselecao = "   AND tbArtigos.loServico_Interno like '%'+@loServicoInterno+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loServicoInterno", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loServicoInterno", servicoInterno.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loServicoInterno", "");
            }
            if (servicoExterno.HasValue)
            {
                queryselecao = "   AND tbArtigos.loServico_Externo like '%'+@loServicoExterno+'%' ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loServicoExterno", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@loServicoExterno", servicoExterno.Value ? "1" : "0"));

            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loServicoExterno", "");
            }
            // Family, subfamily and brand ids keep the rule that null or non-positive values add
            // no condition.
            if (idFamilia.HasValue && idFamilia > 0)
            {
                queryselecao = "   AND tbArtigos.inFamilia=@idFamilia";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idFamilia", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idFamilia", idFamilia));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idFamilia", "");
            }
            if (idSubFamilia.HasValue && idSubFamilia > 0)
            {
                queryselecao = "   AND tbArtigos.inSubFamilia=@idSubFamilia";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idSubFamilia", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idSubFamilia", idSubFamilia));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idSubFamilia", "");
            }
            if (idMarca.HasValue && idMarca > 0)
            {
                queryselecao = "   AND tbArtigos.inMarca=@idMarca";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idMarca", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idMarca", idMarca));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idMarca", "");
            }

            // The parameter suffix restarts at 0 on every call, giving @marcaAuto0, @marcaAuto1
            // and so on. No other step uses that prefix, so the names cannot clash with other
            // filters.
            if (!string.IsNullOrEmpty(idMarcaAuto))
            {
                queryselecao = " AND ( ";
                int indiceMarcaAuto = 0;
                foreach (string id in idMarcaAuto.Split(';'))
                {
                    queryselecao += " SUBSTRING(teReferencia,1,2)=@marcaAuto" + indiceMarcaAuto + " OR";
                    parametros.Add(new Connection.ParametrosSql("@marcaAuto" + indiceMarcaAuto, id));
                    indiceMarcaAuto++;
                }

                queryselecao = queryselecao.Substring(0, queryselecao.Length - 2) + " ) ";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idAutoMarca", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idAutoMarca", "");
            }

            if (!string.IsNullOrEmpty(idModeloAuto))
            {
                queryselecao = " AND SUBSTRING(teReferencia,1,4)=@idModeloAuto";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idModeloAuto", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idModeloAuto", idModeloAuto));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idModeloAuto", "");
            }
            if (!string.IsNullOrEmpty(idTipoVidro))
            {
                queryselecao = " AND SUBSTRING(teReferencia,5,1)=@idTipoVidro";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@idTipoVidro", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@idTipoVidro", idTipoVidro));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@idTipoVidro", "");
            }
            // tipoStock matters only inside the generico branches. For generico true and tipoStock
            // 3, the condition becomes (loStock=1 OR byArtigo_Stock_Tipo = 3).
            if (generico.HasValue && generico.Value)
            {
                if (tipoStock.HasValue)
                {
                    queryselecao = "   AND (tbArtigos.loStock=1 OR tbArtigos.byArtigo_Stock_Tipo = @tipoStock)";
                    parametros.Add(new Connection.ParametrosSql("@tipoStock", tipoStock.Value));
                }
                else
                {
                    queryselecao = "   AND tbArtigos.loStock=1";
                }

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@generico", queryselecao);
            }
            else if (generico.HasValue && !generico.Value)
            {
                if (tipoStock.HasValue)
                {
                    queryselecao = "   AND (tbArtigos.loStock=0 OR tbArtigos.byArtigo_Stock_Tipo = @tipoStock)";
                    parametros.Add(new Connection.ParametrosSql("@tipoStock", tipoStock.Value));
                }
                else
                {
                    queryselecao = "   AND tbArtigos.loStock=0";
                }

                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@generico", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@generico", "");
            }
            // The suspended and highlight flags keep the three-way rule: true keeps 1, false keeps
            // not-1, and null adds nothing.
            if (suspenso.HasValue && suspenso.Value)
            {
                queryselecao = "   AND tbArtigos.loSuspenso=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@suspenso", queryselecao);
            }
            else if (suspenso.HasValue && !suspenso.Value)
            {
                queryselecao = "   AND tbArtigos.loSuspenso!=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@suspenso", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@suspenso", "");
            }
            if (destaque.HasValue && destaque.Value)
            {
                queryselecao = "   AND tbArtigos.loWeb_Destaque=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@destaque", queryselecao);
            }
            else if (destaque.HasValue && !destaque.Value)
            {
                queryselecao = "   AND tbArtigos.loWeb_Destaque!=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@destaque", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@destaque", "");
            }

            // Catalog matching is the same as in DevolveRegistos. The clause is appended after the
            // template text rather than replacing a placeholder.
            if (!string.IsNullOrEmpty(catalogoReferencia1))
            {
                queryselecao += " and tbArtigos.inNumero in  (	SELECT inArtigo  from tbCatalogacao where inCatalogo in ( select inCodigo From tbCatalogos where teReferencia1=@catalogoReferencia1";
                parametros.Add(new Connection.ParametrosSql("@catalogoReferencia1", catalogoReferencia1));

                if (!string.IsNullOrEmpty(catalogoReferencia2))
                {
                    queryselecao += " and teReferencia2=@catalogoReferencia2 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia2", catalogoReferencia2));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia3))
                {
                    queryselecao += " and teReferencia3=@catalogoReferencia3 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia3", catalogoReferencia3));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia4))
                {
                    queryselecao += " and teReferencia4=@catalogoReferencia4 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia4", catalogoReferencia4));
                }
                if (!string.IsNullOrEmpty(catalogoReferencia5))
                {
                    queryselecao += " and teReferencia5=@catalogoReferencia5 ";
                    parametros.Add(new Connection.ParametrosSql("@catalogoReferencia5", catalogoReferencia5));
                }


                queryselecao += "))";
                queryPaginas += queryselecao;
                queryPrincipal += queryselecao;
            }


            if (!string.IsNullOrEmpty(teCodigoBarras))
            {
                // Covers teCodigo_Barras, teReferencia and the five numbered references, seven
                // comparisons. teDesignacao is not searched in this overload.
                queryselecao = "   AND ( REPLACE(tbArtigos.teCodigo_Barras, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Primeira, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Segunda, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Terceira, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Quarta, ' ','') LIKE '%'+@teCodigo_Barras+'%' OR REPLACE(tbArtigos.teReferencia_Quinta, ' ','') LIKE '%'+@teCodigo_Barras+'%')  ";



                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@teCodigo_Barras", queryselecao);
                parametros.Add(new Connection.ParametrosSql("@teCodigo_Barras", teCodigoBarras.ToString()));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teCodigo_Barras", "");
            }

            if (loCozinha.HasValue && loCozinha.Value)
            {
                queryselecao = "   AND tbArtigos.loCozinha=1";
                queryPaginas += queryselecao;
                queryPrincipal = queryPrincipal.Replace("@loCozinha", queryselecao);
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@loCozinha", "");
            }


            // When ordenacaoIgualReferencia is true, the CASE gives 0 to rows whose space-stripped
            // teReferencia equals the searched reference and 1 to the rest. Each group then sorts
            // by inNumero ascending, and campoOrdenacao and ordenacaoAscedente are ignored.
            // Searching "AB123" in contained mode returns "AB 123" first, then "XAB1234".
            if (ordenacaoIgualReferencia.HasValue && ordenacaoIgualReferencia.Value)
            {
                queryPrincipal += " ORDER BY " +
                                  "   CASE " +
                                  "       WHEN REPLACE(tbArtigos.teReferencia, ' ', '') = @referenciaOrdenacao THEN 0 ELSE 1 END, " +
                                  "  tbArtigos.inNumero  ";
                // With no reference, the parameter is an empty string, so only rows whose stripped
                // reference is empty rank first.
                parametros.Add(new Connection.ParametrosSql("@referenciaOrdenacao", referencia ?? ""));
            }
            else
            {
                // The fallback ordering keeps the same whitelist of letters, digits and
                // underscores for campoOrdenacao as DevolveRegistos.
                queryPrincipal += " ORDER BY tbArtigos." + (string.IsNullOrEmpty(campoOrdenacao) || !Regex.IsMatch(campoOrdenacao, "^[A-Za-z0-9_]+$") ? "inNumero" : campoOrdenacao) + " " + (ordenacaoAscedente ? "ASC" : "DESC");
            }


            int totalRegistos = 0;
            // With ranking on, OFFSET counts rows in the ranked order. Exact matches therefore
            // fill the start of page 1, and later pages continue with the remaining rows in
            // inNumero order.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int inicio = (pagina.Value) * numeroRegistos.Value;
                queryPrincipal += string.Format(" OFFSET {0} ROWS " +
                    "FETCH NEXT {1} ROWS ONLY ", inicio, numeroRegistos);

                // The COUNT is unaffected by ranking, because ranking changes only the order, not
                // which rows match. The count text contains no @referenciaOrdenacao.
                totalRegistos = int.Parse(coneccao.GetRegistos(queryPaginas, parametros).Tables[0].Rows[0].ItemArray[0].ToString());


                // The page-count arithmetic is the same as in the first overload: 41 rows at 10
                // per page is 4.1, so 5 pages.
                totalPaginas = (int)Math.Ceiling(totalRegistos / (decimal)numeroRegistos.Value);
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");



            }
            else
            {
                totalPaginas = 1;
                queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");
            }
            // Rows map as in DevolveRegistos, including the total of 0 when paging is off.
            return coneccao.GetRegistos(queryPrincipal, parametros)
                   .Tables[0]
                   .AsEnumerable()
                   .Select(tabela => new Model.Zensazo.tbArtigos_Model(tabela, totalRegistos))
                   .ToList();
        }

        /// <summary>
        /// A lighter reference lookup with its own inline SELECT instead of the template. Every
        /// column is wrapped in ISNULL, so tbArtigosSimplificado_Model receives zeros or empty
        /// strings. The LEFT JOIN keeps articles whose byIva matches no tbIva row, and their
        /// TaxaIva reads 0. Results always come back ordered by teReferencia.
        /// </summary>
        public List<Model.Zensazo.tbArtigosSimplificado_Model> DevolveArtigosReferencia(string referencia, bool? pesquisaParcial)
        {
            var query = "SELECT      " +
                       "ISNULL(tbArtigos.inNumero,0)  inNumero   " +
                       ",ISNULL(tbArtigos.teDesignacao,'') teDesignacao   " +
                       ",ISNULL(tbArtigos.teReferencia,'') teReferencia   " +
                       ",ISNULL(tbArtigos.inFamilia,0)  inFamilia   " +
                       ",ISNULL(tbArtigos.inSubFamilia,0) inSubFamilia   " +
                       ",ISNULL(tbArtigos.inMarca,0) inMarca   " +
                       ",ISNULL(tbArtigos.byArmazem,0) byArmazem   " +
                       ",ISNULL(tbArtigos.moPreco_Custo,0) moPreco_Custo   " +
                       ",ISNULL(tbArtigos.moPreco_Custo_Ultimo,0) moPreco_Custo_Ultimo   " +
                       ",ISNULL(tbArtigos.moPreco_Custo_Medio,0) moPreco_Custo_Medio   " +
                       ",ISNULL(tbArtigos.moPreco_Venda,0) moPreco_Venda   " +
                       ",ISNULL(tbArtigos.moPreco_Revenda,0) moPreco_Revenda   " +
                       ",ISNULL(tbArtigos.nuStock_Real,0) nuStock_Real   " +
                       ",ISNULL(tbArtigos.nuStock_Minimo,0) nuStock_Minimo   " +
                       ",ISNULL(tbArtigos.nuStock_Maximo,0) nuStock_Maximo   " +
                       ",ISNULL(tbArtigos.nuStock_Encomenda,0) nuStock_Encomenda   " +
                       ",ISNULL(tbArtigos.inArtigo_Grupo,0) inArtigo_Grupo   " +
                       ",ISNULL(tbIva.nuTaxa,0) TaxaIva " +
                       ",ISNULL(tbArtigos.moPreco_Primeiro,0) moPreco_Primeiro " +
                       ",ISNULL(tbArtigos.moPreco_Segundo,0) moPreco_Segundo " +
                       ",ISNULL(tbArtigos.moPreco_Terceiro,0) moPreco_Terceiro " +
                       ",ISNULL(tbArtigos.teReferencia_Segunda,'') teReferencia_Segunda " +
                       ",ISNULL(tbArtigos.loStock,0) loStock " +
                       ",ISNULL(tbArtigos.teUnidade,'') teUnidade " +
                       ",ISNULL(tbArtigos.teMarca_Descricao,'') teMarca_Descricao " +
                       ",ISNULL(tbArtigos.loEcoValor,0) loEcoValor " +
                       "FROM tbArtigos  " +
                       "  LEFT JOIN tbIva on byIva=tbIva.byCodigo " +
                       "WHERE tbArtigos.inNumero>0 ";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            // pesquisaParcial chooses the match mode. True means the reference starts with the
            // input, false means exact equality, and null means the input appears anywhere. For
            // input "AB1", true matches "AB12" but not "XAB1", false matches only "AB1", and null
            // matches both.
            if (!string.IsNullOrEmpty(referencia))
            {
                if (pesquisaParcial.HasValue)
                {
                    if (pesquisaParcial.Value)
                    {
                        query += "   AND (tbArtigos.teReferencia LIKE @referencia+'%')  ";
                    }
                    else
                    {
                        query += "   AND (tbArtigos.teReferencia=@referencia)  ";
                    }
                }
                else
                {
                    query += "   AND (tbArtigos.teReferencia LIKE '%'+@referencia+'%')  ";
                }

                // Unlike DevolveRegistos, the input keeps its spaces here. Without a reference, no
                // parameter is added and every article with inNumero above 0 is returned.
                parametros.Add(new Connection.ParametrosSql("@referencia", referencia));
            }

            // Each condition above ends in spaces, and so does the base WHERE, so ORDER BY can be
            // appended with no leading blank.
            query += "ORDER BY teReferencia";

            return coneccao.GetRegistos(query, parametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => new Model.Zensazo.tbArtigosSimplificado_Model(tabela)).ToList();
        }

        /// <summary>
        /// Esta função devolve a lista de objectos do tipo Artigo, pelo número de artigo
        /// </summary>
        /// <param name="idArtigo"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<Model.Zensazo.tbArtigos_Model> DevolveRegistos(List<int> idArtigo, string ficheiro)
        {
            // An empty list returns an empty list without touching the database. Otherwise the
            // trimming below would produce a malformed condition.
            if (!idArtigo.Any())
                return new List<Model.Zensazo.tbArtigos_Model>();
            string queryselecao = " AND (";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            // For ids [5, 9], the loop builds " AND ( (tbArtigos.inNumero='5' ) OR
            // (tbArtigos.inNumero='9' ) OR". The ids are ints, so only digits and minus signs
            // reach the SQL text. A repeated id adds a redundant OR but still yields one row.
            foreach (int id in idArtigo)
            {
                queryselecao += string.Format(" (tbArtigos.inNumero='{0}' ) OR", id);
            }
            // Dropping the last two characters removes the trailing "OR", and the closing
            // parenthesis completes the group.
            queryselecao = queryselecao.Substring(0, queryselecao.Length - 2);
            queryselecao += ")";
            // The id condition goes after the template text, so like DevolveArtigoGenerico this
            // relies on the template ending inside its WHERE clause. No ORDER BY is added, so rows
            // come back in server order.
            queryPrincipal += queryselecao;

            // The placeholders are filled after the id clause is appended. This is harmless
            // because the id clause contains no placeholder names.
            queryPrincipal = queryPrincipal.Replace("@paginado", "0 Total");

            queryPrincipal = queryPrincipal.Replace("@inNumero", "");
            queryPrincipal = queryPrincipal.Replace("@teReferencia", "");
            queryPrincipal = queryPrincipal.Replace("@loInativo", "");
            queryPrincipal = queryPrincipal.Replace("@loServicoInterno", "");
            queryPrincipal = queryPrincipal.Replace("@loServicoExterno", "");
            queryPrincipal = queryPrincipal.Replace("@idFamilia", "");
            queryPrincipal = queryPrincipal.Replace("@idSubFamilia", "");
            queryPrincipal = queryPrincipal.Replace("@idMarca", "");
            queryPrincipal = queryPrincipal.Replace("@idAutoMarca", "");
            queryPrincipal = queryPrincipal.Replace("@idModeloAuto", "");
            queryPrincipal = queryPrincipal.Replace("@idTipoVidro", "");
            queryPrincipal = queryPrincipal.Replace("@generico", "");
            queryPrincipal = queryPrincipal.Replace("@suspenso", "");
            queryPrincipal = queryPrincipal.Replace("@destaque", "");
            queryPrincipal = queryPrincipal.Replace("@teDesignacao", "");
            queryPrincipal = queryPrincipal.Replace("@teRefSegunda", "");
            queryPrincipal = queryPrincipal.Replace("@teMarca", "");
            queryPrincipal = queryPrincipal.Replace("@teCodigo_Barras", "");
            queryPrincipal = queryPrincipal.Replace("@loCozinha", "");
            // The parameter list stays empty because the ids are written into the SQL. Each model
            // gets a total count of 0.
            return coneccao.GetRegistos(queryPrincipal, parametros)
                   .Tables[0]
                   .AsEnumerable()
                   .Select(tabela => new Model.Zensazo.tbArtigos_Model(tabela, 0))
                   .ToList();
        }

        /// <summary>
        /// A quick search that fills only number, reference, designation and brand text for each
        /// matching active article. filial is referenced by the SQL only in the per-warehouse
        /// branch below.
        /// </summary>
        public List<Model.Zensazo.tbArtigos_Model> DevolveRegistos_AutoComplete(string pesquisa, bool? existeStock, int filial)
        {

            // The LEFT JOIN to tbCodigos_Barras can produce one row per barcode of an article. The
            // GROUP BY at the end collapses these back to one row per article.
            var query = " SELECT tbArtigos.inNumero, tbArtigos.teReferencia, tbArtigos.teDesignacao, tbArtigos.teMarca_Descricao " +
                   " FROM tbArtigos " +
                   "        left join tbCodigos_Barras on inNumero=tbCodigos_Barras.inArtigo ";

            // The search text has its spaces removed once and is bound for every comparison. A
            // null pesquisa throws at Replace before any query runs.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("pesquisa", pesquisa.Replace(" ","").Trim())
            };


            // existeStock must have a value. Reading .Value on a null nullable throws
            // InvalidOperationException.
            if (existeStock.Value)
            {
                // Counts active warehouses that some company row points to through byArmazem. The
                // result decides whether stock is checked on the article row itself or per
                // warehouse in tbStocks.
                string queryFiliais = "select COUNT(*) " +
                                        " from tbEmpresas " +
                                        "      inner join tbArmazens on tbEmpresas.byArmazem = tbArmazens.byCodigo " +
                                        " where tbArmazens.loInactivo = 0";

                // With exactly one such warehouse, the article row's own nuStock_Real decides.
                // Rows with loStock=0 need a stock above 0, and rows with loStock=1 pass
                // regardless. Zero or several warehouses take the per-warehouse branch.
                if (int.Parse(coneccao.GetValor(queryFiliais)) == 1)
                {
                    query += " WHERE ((loStock=0 and nuStock_Real>0) OR loStock=1) ";
                    // In this branch, the text matches the stripped reference or stripped
                    // designation as a substring, or equals teCodigo_Barras exactly.
                    query += " AND (" +
                             "      REPLACE(tbArtigos.teReferencia, ' ', '') LIKE '%' + @pesquisa + '%' " +
                             "      OR REPLACE(tbArtigos.teDesignacao, ' ','') LIKE '%' + @pesquisa + '%' \t\t\t" +
                             "      OR tbArtigos.teCodigo_Barras = @pesquisa " +
                             "     )";
                    query += " AND tbArtigos.loInactivo = 0";

                    parametros.Add(new Connection.ParametrosSql("@Filial", filial));
                }
                else
                {
                    // These joins are appended after the tbCodigos_Barras join and before any
                    // WHERE. They bring in one row per stock record, which the GROUP BY later
                    // folds back into one row per article.
                    query += " LEFT JOIN tbStocks ON tbStocks.inArtigo = inNumero";
                    query += " LEFT JOIN tbArmazens ON tbArmazens.byCodigo = tbStocks.byArmazem";
                    // Keeps stock rows in warehouses whose byFilial equals the byArmazem of the
                    // company with code @Filial. Rows with loStock=0 need a tbStocks.nuStock above
                    // 0 there, while loStock=1 rows need no quantity.
                    query += " WHERE tbArmazens.byFilial = (Select tbEmpresas.byArmazem from tbEmpresas where byCodigo = @Filial)" +
                             "  AND ((tbStocks.nuStock > 0 and tbArtigos.loStock=0 ) OR loStock=1)";
                    query += " AND (" +
                             "      REPLACE(tbArtigos.teReferencia, ' ', '') LIKE '%' + @pesquisa + '%' " +
                             "      OR REPLACE(tbArtigos.teDesignacao, ' ','') LIKE '%' + @pesquisa + '%' \t\t\t" +
                             "      OR tbArtigos.teCodigo_Barras = @pesquisa " +
                             "     )";
                    query += " AND tbArtigos.loInactivo = 0";

                    parametros.Add(new Connection.ParametrosSql("@Filial", filial));
                }
            }
            else
            {
                // Without the stock check, the match rules differ. The text must match the
                // stripped reference, or a barcode on the article or in tbCodigos_Barras, as a
                // substring. The designation is not searched and no stock or warehouse condition
                // applies, but inactive articles are still excluded.
                query += " WHERE (REPLACE(tbArtigos.teReferencia, ' ', '') LIKE '%' + @pesquisa + '%' " +
                         " OR tbArtigos.teCodigo_Barras like '%' + @pesquisa + '%' " +
                         " OR tbCodigos_Barras.teCodigo_Barras like '%' + @pesquisa + '%' " +
                         ") AND tbArtigos.loInactivo = 0";

            }

            query += " group by tbArtigos.inNumero, tbArtigos.teReferencia, tbArtigos.teDesignacao, tbArtigos.teMarca_Descricao ";
            // The (string) casts expect non-NULL reference, designation and brand text. A NULL
            // arrives as DBNull, and the cast throws InvalidCastException. inNumero goes through
            // text and int.Parse.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teDesignacao = (string)t["teDesignacao"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"]
                }).ToList();
        }

        public List<Model.Zensazo.tbArtigos_Model> DevolveArtigosAlterados()
        {
            // DateTime.Now formatted as yyyy-MM-dd carries no time part. Rows changed at any time
            // since the current local day began therefore qualify, whenever in the day the method
            // is called.
            var query = " select inNumero, teReferencia, teMarca_Descricao, nuStock_Real " +
                        " FROM tbArtigos " +
                        "   where dhAlteracao_Data>= '" + DateTime.Now.ToString("yyyy-MM-dd") + "'";

            // Only number, reference, brand text and real stock are loaded, and the rest of each
            // model keeps its defaults. float.Parse reads the text with the current culture, as
            // ToString wrote it. A NULL stock becomes an empty string and makes Parse throw
            // FormatException.
            return coneccao.GetRegistos(query).Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"],
                    nuStock_Real = float.Parse(t["nuStock_Real"].ToString())
                }).ToList();
        }

        /// <summary>
        /// Looks up one article by its third reference, within a brand whose inTecDoc equals
        /// idMarca.
        /// </summary>
        public Model.Zensazo.tbArtigos_Model DevolveRegisto_Tecdoc(int idMarca, string referenciaC2)
        {
            // The INNER JOINs mean an article with no matching tbMarcas or tbIva row is never
            // returned. The reference is bound as a parameter, while idMarca, an int, is
            // concatenated as digits.
            var query = " select tbArtigos.inNumero,tbArtigos.teReferencia,tbArtigos.teDesignacao,tbArtigos.teMarca_Descricao,tbIva.nuTaxa, tbArtigos.loStock " +
                  "   from tbArtigos " +
                  "      inner join tbMarcas on tbMarcas.inCodigo = tbArtigos.inMarca " +
                  "      inner join tbIva on tbIva.byCodigo = tbArtigos.byIva " +
                  "  where teReferencia_Terceira = @referenciaC2 AND tbMarcas.inTecDoc = " + idMarca;

            // A null referenciaC2 is bound as an empty string, which then matches only articles
            // whose teReferencia_Terceira is empty.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@referenciaC2", referenciaC2 ?? "")
            };

            // If several articles match, FirstOrDefault keeps whichever the server returns first,
            // since there is no ORDER BY. No match gives null. bool.Parse accepts only the text
            // "True" or "False", which is how a Boolean value prints.
            return coneccao.GetRegistos(query, parametros).Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teDesignacao = (string)t["teDesignacao"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"],
                    nmTaxaIva = decimal.Parse(t["nuTaxa"].ToString()),
                    loStock = bool.Parse(t["loStock"].ToString())
                }).FirstOrDefault();
        }

        /// <summary>
        /// Lists every active article that has a non-empty teReferencia_Terceira and belongs to a
        /// brand with inTecDoc above 0. A NULL teReferencia_Terceira fails "!= ''" under SQL
        /// comparison rules and is excluded as well.
        /// </summary>
        public List<Model.Zensazo.tbArtigos_Model> DevolveArtigosTecdoc()
        {
            // teMarca_Descricao here comes from tbMarcas.teDescricao through an alias, not from
            // the article's own brand column. inTecDoc comes from the brand row.
            var query = " select     " +
                "tbArtigos.inNumero, " +
                "   tbArtigos.teReferencia, " +
                "    tbArtigos.teReferencia_Terceira,  " +
                "    tbArtigos.teDesignacao, " +
                "    tbArtigos.inMarca, " +
                "   tbMarcas.teDescricao teMarca_Descricao, " +
                "   tbMarcas.inTecDoc inTecDoc,  " +
                "    tbArtigos.nuStock_Real, " +
                "   tbArtigos.moPreco_Custo, " +
                "   tbArtigos.moPreco_Venda,  " +
                "    tbArtigos.moPreco_Revenda,  " +
                "    tbArtigos.moPreco_Primeiro,  " +
                "    tbArtigos.moPreco_Segundo, " +
                "   tbArtigos.moPreco_Terceiro " +
                " from tbArtigos   " +
                "   inner join tbMarcas on tbMarcas.inCodigo = tbArtigos.inMarca " +
                " where teReferencia_Terceira != '' AND tbMarcas.inTecDoc>0 and  tbArtigos.loInactivo=0";

            // Each numeric column is turned to text and parsed back with the current culture.
            // inMarca goes through short.Parse, so a value outside -32768..32767 throws
            // OverflowException. Any NULL price, stock or text column throws when parsed or cast,
            // which aborts the whole list.
            return coneccao.GetRegistos(query).Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teReferencia_Terceira = (string)t["teReferencia_Terceira"],
                    teDesignacao = (string)t["teDesignacao"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"],
                    inTecDoc = int.Parse(t["inTecDoc"].ToString()),
                    inMarca = short.Parse(t["inMarca"].ToString()),
                    nuStock_Real = float.Parse(t["nuStock_Real"].ToString()),
                    moPreco_Custo = decimal.Parse(t["moPreco_Custo"].ToString()),
                    moPreco_Venda = decimal.Parse(t["moPreco_Venda"].ToString()),
                    moPreco_Revenda = decimal.Parse(t["moPreco_Revenda"].ToString()),
                    moPreco_Primeiro = decimal.Parse(t["moPreco_Primeiro"].ToString()),
                    moPreco_Segundo = decimal.Parse(t["moPreco_Segundo"].ToString()),
                    moPreco_Terceiro = decimal.Parse(t["moPreco_Terceiro"].ToString())

                }).ToList();
        }

        /// <summary>
        /// The single-reference counterpart of DevolveArtigosTecdoc, with the same columns and
        /// mapping. It returns a list because several articles can share one third reference within
        /// a brand. It has no active-only condition.
        /// </summary>
        public List<Model.Zensazo.tbArtigos_Model> DevolveArtigoTecdoc(string refTecdoc, int idMarca)
        {
            // Spaces are removed on both sides, so input "AB 12" matches a stored "AB12" or "A
            // B12". idMarca is interpolated into the SQL as digits.
            var query = " select     " +
                        "tbArtigos.inNumero, " +
                        "   tbArtigos.teReferencia, " +
                        "    tbArtigos.teReferencia_Terceira,  " +
                        "    tbArtigos.teDesignacao, " +
                        "    tbArtigos.inMarca, " +
                        "   tbMarcas.teDescricao teMarca_Descricao, " +
                        "   tbMarcas.inTecDoc inTecDoc,  " +
                        "    tbArtigos.nuStock_Real, " +
                        "   tbArtigos.moPreco_Custo, " +
                        "   tbArtigos.moPreco_Venda,  " +
                        "    tbArtigos.moPreco_Revenda,  " +
                        "    tbArtigos.moPreco_Primeiro,  " +
                        "    tbArtigos.moPreco_Segundo, " +
                        "   tbArtigos.moPreco_Terceiro " +
                        " from tbArtigos   " +
                        "   inner join tbMarcas on tbMarcas.inCodigo = tbArtigos.inMarca " +
                        $" where REPLACE(teReferencia_Terceira,' ','') = @refTecdoc AND tbMarcas.inTecDoc={idMarca}";

            // refTecdoc must not be null, because Replace is called on it directly and would throw
            // before the query runs.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@refTecdoc", refTecdoc.Replace(" ", ""))
            };

            // Uses the same mapping as DevolveArtigosTecdoc, so the same parse rules apply:
            // decimals read with the current culture, the short range for inMarca, and no
            // tolerance for NULLs.
            return coneccao.GetRegistos(query, parametros).Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teReferencia_Terceira = (string)t["teReferencia_Terceira"],
                    teDesignacao = (string)t["teDesignacao"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"],
                    inTecDoc = int.Parse(t["inTecDoc"].ToString()),
                    inMarca = short.Parse(t["inMarca"].ToString()),
                    nuStock_Real = float.Parse(t["nuStock_Real"].ToString()),
                    moPreco_Custo = decimal.Parse(t["moPreco_Custo"].ToString()),
                    moPreco_Venda = decimal.Parse(t["moPreco_Venda"].ToString()),
                    moPreco_Revenda = decimal.Parse(t["moPreco_Revenda"].ToString()),
                    moPreco_Primeiro = decimal.Parse(t["moPreco_Primeiro"].ToString()),
                    moPreco_Segundo = decimal.Parse(t["moPreco_Segundo"].ToString()),
                    moPreco_Terceiro = decimal.Parse(t["moPreco_Terceiro"].ToString())

                }).ToList();
        }

        /// <summary>
        /// Fetches one article by number, together with nuTaxa from tbIva. The INNER JOIN means an
        /// article whose byIva has no tbIva row returns null, just as a missing number does.
        /// </summary>
        public Model.Zensazo.tbArtigos_Model DevolveRegistoInNumero(int inNumero)
        {
            var query = " select tbArtigos.inNumero,tbArtigos.teReferencia,tbArtigos.teDesignacao,tbArtigos.teMarca_Descricao,tbIva.nuTaxa, tbArtigos.loStock " +
                      "   from tbArtigos " +
                      "      inner join tbIva on tbIva.byCodigo = tbArtigos.byIva " +
                      $" where inNumero = {inNumero}";

            // Projects and parses the same way as DevolveRegisto_Tecdoc. nuTaxa goes into
            // nmTaxaIva through decimal.Parse, and FirstOrDefault yields null when no row matches.
            return coneccao.GetRegistos(query).Tables[0]
                .AsEnumerable()
                .Select(t => new Model.Zensazo.tbArtigos_Model
                {
                    inNumero = int.Parse(t["inNumero"].ToString()),
                    teReferencia = (string)t["teReferencia"],
                    teDesignacao = (string)t["teDesignacao"],
                    teMarca_Descricao = (string)t["teMarca_Descricao"],
                    nmTaxaIva = decimal.Parse(t["nuTaxa"].ToString()),
                    loStock = bool.Parse(t["loStock"].ToString())
                }).FirstOrDefault();
        }

        /// <summary>
        /// Esta função adiciona um novo artigo à tabela
        /// </summary>
        public int NovoRegisto(Model.Zensazo.tbArtigos_Model modelo, out string saiMensagem)
        {
            // Both the success path and the catch path overwrite this value, so a returning call
            // leaves either "OK" or text starting with "Erro - ".
            saiMensagem = "0";

            // The new number is the current maximum plus one, read before the insert.
            // GetMaxInCodigo runs outside the try, so a failure there throws to the caller instead
            // of becoming an "Erro - " message.
            int novoCodigo = GetMaxInCodigo();

            // Append adds no separator, so each fragment starts with spaces, a tab or a comma. A
            // fragment that began with a letter would fuse with the previous token.
            StringBuilder querySql = new StringBuilder();
            querySql.Append("INSERT INTO tbArtigos");
            // The column list and the VALUES list are positional: the nth column receives the nth
            // @name. Adding or removing a column means changing both lists at the same position
            // and adding a matching parameter below.
            querySql.Append("      (");
            querySql.Append("          inNumero");
            querySql.Append("         ,teCodigo");
            querySql.Append("         ,teDesignacao");
            querySql.Append("         ,teAbreviatura");
            querySql.Append("         ,teReferencia");
            querySql.Append("         ,inReferencia_Numerica");
            querySql.Append("         ,teCodigo_Barras");
            querySql.Append("         ,inFamilia");
            querySql.Append("         ,inSubFamilia");
            querySql.Append("         ,inMarca");
            querySql.Append("         ,teMarca_Descricao");
            querySql.Append("         ,teUnidade");
            querySql.Append("         ,byIva");
            querySql.Append("         ,inUltimo_Fornecedor");
            querySql.Append("         ,byArmazem");
            querySql.Append("         ,moPreco_Custo");
            querySql.Append("         ,moPreco_Custo_Ultimo");
            querySql.Append("         ,moPreco_Custo_Medio");
            querySql.Append("         ,moPreco_Venda");
            querySql.Append("         ,moPreco_Revenda");
            querySql.Append("         ,nuMargem_Venda");
            querySql.Append("         ,nuMargem_Revenda");
            querySql.Append("         ,nuMargem_Media_Venda");
            querySql.Append("         ,nuMargem_Media_Revenda");
            querySql.Append("         ,nuStock_Real");
            querySql.Append("         ,nuStock_Minimo");
            querySql.Append("         ,nuStock_Maximo");
            querySql.Append("         ,nuStock_Encomenda");
            querySql.Append("         ,dhData_Criacao");
            querySql.Append("         ,dhData_Entrada");
            querySql.Append("         ,dhData_Saida");
            querySql.Append("         ,teReferencia_Primeira");
            querySql.Append("         ,teReferencia_Segunda");
            querySql.Append("         ,teReferencia_Terceira");
            querySql.Append("         ,teReferencia_Quarta");
            querySql.Append("         ,teReferencia_Quinta");
            querySql.Append("         ,teTecla");
            querySql.Append("         ,meObservacoes");
            querySql.Append("         ,loInactivo");
            querySql.Append("         ,loServico_Interno");
            querySql.Append("         ,loServico_Externo");
            querySql.Append("         ,loStock");
            querySql.Append("         ,loGenerico");
            querySql.Append("         ,loNumero_Serie");
            querySql.Append("         ,nuEncomendas");
            querySql.Append("         ,nuPedidos");
            querySql.Append("         ,inPedidos_Fornecedor");
            querySql.Append("         ,loSuspenso");
            querySql.Append("         ,teLocalizacao");
            querySql.Append("         ,byDesconto_Codigo");
            querySql.Append("         ,nuDesconto_Percentagem");
            querySql.Append("         ,nuQuantidade_Movimentar");
            querySql.Append("         ,nuRequisicoes");
            querySql.Append("         ,nuFalta");
            querySql.Append("         ,inOperador_Encomendas");
            querySql.Append("         ,inFornecedor_Encomendas");
            querySql.Append("         ,dhData_Encomendas");
            querySql.Append("         ,loMovimenta_Faltas");
            querySql.Append("         ,teDesconto_Codigo");
            querySql.Append("         ,moPreco_Temporario_Custo");
            querySql.Append("         ,moPreco_Temporario_Venda");
            querySql.Append("         ,moPreco_Temporario_Revenda");
            querySql.Append("         ,loAlterado");
            querySql.Append("         ,inArtigo_Grupo");
            querySql.Append("         ,loArtigo_Stock");
            querySql.Append("         ,loEcoValor");
            querySql.Append("         ,loTexto");
            querySql.Append("         ,loRetencao");
            querySql.Append("         ,loPrecos");
            querySql.Append("         ,byServico_Interno_Tipo");
            querySql.Append("         ,byIsencao_Tipo");
            querySql.Append("         ,teImportacao");
            querySql.Append("         ,inEtiquetas_Numero_Etiquetas");
            querySql.Append("         ,inEtiquetas_Numero_Artigos");
            querySql.Append("         ,nuDesconto_Cliente_Primeiro");
            querySql.Append("         ,nuDesconto_Cliente_Segundo");
            querySql.Append("         ,nuDesconto_Cliente_Terceiro");
            querySql.Append("         ,byPreco_Desconto");
            querySql.Append("         ,teReferencia_Indice");
            querySql.Append("         ,teDesignacao_Indice");
            querySql.Append("         ,teReferencia_Segunda_Indice");
            querySql.Append("         ,teMarca_Indice");
            querySql.Append("         ,teCodigo_Indice");
            querySql.Append("         ,teReferencia_Quarta_Indice");
            querySql.Append("         ,loAlterado_Armazens");
            querySql.Append("         ,loControla_Precos");
            querySql.Append("         ,nuQuantidade_Vendida");
            querySql.Append("         ,nuMedia_Vendas");
            querySql.Append("         ,loSeleccionado");
            querySql.Append("         ,nuPreEncomendas");
            querySql.Append("         ,inPreFornecedor_Encomendas");
            querySql.Append("         ,tePreReferencia_Fornecedor_Encomendas");
            querySql.Append("         ,nuAcerto_Stock_Real");
            querySql.Append("         ,teCaminho_Imagem");
            querySql.Append("         ,tePrecos_Alteracao");
            querySql.Append("         ,moPrePreco_Encomendas");
            querySql.Append("         ,nuPreDesconto_Encomendas");
            querySql.Append("         ,nuPeso");
            querySql.Append("         ,byArtigo_Stock_Tipo");
            querySql.Append("         ,moPreco_Primeiro");
            querySql.Append("         ,moPreco_Segundo");
            querySql.Append("         ,moPreco_Terceiro");
            querySql.Append("         ,teQuantidade_Filiais");
            querySql.Append("         ,inEtiqueta_Tipo");
            querySql.Append("         ,nuMargem_Primeiro");
            querySql.Append("         ,nuMargem_Segundo");
            querySql.Append("         ,nuMargem_Terceiro");
            querySql.Append("         ,moPreco_Temporario_Primeiro");
            querySql.Append("         ,moPreco_Temporario_Segundo");
            querySql.Append("         ,moPreco_Temporario_Terceiro");
            querySql.Append("         ,teMarca_Referencia_Indice");
            querySql.Append("         ,inFornecedor_Habitual");
            querySql.Append("         ,nuMargem_Temporario_Venda");
            querySql.Append("         ,nuMargem_Temporario_Revenda");
            querySql.Append("         ,nuMargem_Temporario_Primeiro");
            querySql.Append("         ,nuMargem_Temporario_Segundo");
            querySql.Append("         ,nuMargem_Temporario_Terceiro");
            querySql.Append("         ,dhAlteracao_Data");
            querySql.Append("         ,byAlteracao_Operador");
            querySql.Append("         ,teAlteracao_Dados");
            querySql.Append("         ,teWeb_Designacao");
            querySql.Append("         ,meWeb_Observacoes");
            querySql.Append("         ,teWeb_Tag_Titulo");
            querySql.Append("         ,teWeb_Tag_Descricao");
            querySql.Append("         ,teWeb_Tag_Palavra_Chave");
            querySql.Append("         ,teWeb_Tag_Produto");
            querySql.Append("         ,loWeb");
            querySql.Append("         ,loWeb_Destaque");
            querySql.Append("         ,inWeb_Codigo");
            querySql.Append("         ,loMono_Externo");
            querySql.Append("         ,inEstado");
            querySql.Append("         ,inTecDoc");
            querySql.Append("         ,inMotivo_Isencao");
            querySql.Append("         ,teCodigo_Nomenclatura");
            querySql.Append("         ,teNumero_ONU");
            querySql.Append("         ,inLocalizacao");
            querySql.Append("		)");
            // Each @name here needs an entry of the same name in parametros. A missing one leaves
            // an undeclared variable that the server rejects, and the catch turns that into an
            // "Erro - " message.
            querySql.Append("      VALUES");
            querySql.Append("         (");
            // Bound to novoCodigo, not to modelo.inNumero, so any number already in the model is
            // ignored.
            querySql.Append("		        @inNumero");
            querySql.Append("		       ,@teCodigo");
            querySql.Append("		       ,@teDesignacao");
            querySql.Append("		       ,@teAbreviatura");
            querySql.Append("		       ,@teReferencia");
            querySql.Append("		       ,@inReferencia_Numerica");
            querySql.Append("		       ,@teCodigo_Barras");
            querySql.Append("		       ,@inFamilia");
            querySql.Append("		       ,@inSubFamilia");
            querySql.Append("		       ,@inMarca");
            querySql.Append("		       ,@teMarca_Descricao");
            querySql.Append("		       ,@teUnidade");
            querySql.Append("		       ,@byIva");
            querySql.Append("		       ,@inUltimo_Fornecedor");
            querySql.Append("		       ,@byArmazem");
            querySql.Append("		       ,@moPreco_Custo");
            querySql.Append("		       ,@moPreco_Custo_Ultimo");
            querySql.Append("		       ,@moPreco_Custo_Medio");
            querySql.Append("		       ,@moPreco_Venda");
            querySql.Append("		       ,@moPreco_Revenda");
            querySql.Append("		       ,@nuMargem_Venda");
            querySql.Append("		       ,@nuMargem_Revenda");
            querySql.Append("		       ,@nuMargem_Media_Venda");
            querySql.Append("		       ,@nuMargem_Media_Revenda");
            querySql.Append("		       ,@nuStock_Real");
            querySql.Append("		       ,@nuStock_Minimo");
            querySql.Append("		       ,@nuStock_Maximo");
            querySql.Append("		       ,@nuStock_Encomenda");
            querySql.Append("		       ,@dhData_Criacao");
            querySql.Append("		       ,@dhData_Entrada");
            querySql.Append("		       ,@dhData_Saida");
            querySql.Append("		       ,@teReferencia_Primeira");
            querySql.Append("		       ,@teReferencia_Segunda");
            querySql.Append("		       ,@teReferencia_Terceira");
            querySql.Append("		       ,@teReferencia_Quarta");
            querySql.Append("		       ,@teReferencia_Quinta");
            querySql.Append("		       ,@teTecla");
            querySql.Append("		       ,@meObservacoes");
            querySql.Append("		       ,@loInactivo");
            querySql.Append("		       ,@loServico_Interno");
            querySql.Append("		       ,@loServico_Externo");
            querySql.Append("		       ,@loStock");
            querySql.Append("		       ,@loGenerico");
            querySql.Append("		       ,@loNumero_Serie");
            querySql.Append("		       ,@nuEncomendas");
            querySql.Append("		       ,@nuPedidos");
            querySql.Append("		       ,@inPedidos_Fornecedor");
            querySql.Append("		       ,@loSuspenso");
            querySql.Append("		       ,@teLocalizacao");
            querySql.Append("		       ,@byDesconto_Codigo");
            querySql.Append("		       ,@nuDesconto_Percentagem");
            querySql.Append("		       ,@nuQuantidade_Movimentar");
            querySql.Append("		       ,@nuRequisicoes");
            querySql.Append("		       ,@nuFalta");
            querySql.Append("		       ,@inOperador_Encomendas");
            querySql.Append("		       ,@inFornecedor_Encomendas");
            querySql.Append("		       ,@dhData_Encomendas");
            querySql.Append("		       ,@loMovimenta_Faltas");
            querySql.Append("		       ,@teDesconto_Codigo");
            querySql.Append("		       ,@moPreco_Temporario_Custo");
            querySql.Append("		       ,@moPreco_Temporario_Venda");
            querySql.Append("		       ,@moPreco_Temporario_Revenda");
            querySql.Append("		       ,@loAlterado");
            querySql.Append("		       ,@inArtigo_Grupo");
            querySql.Append("		       ,@loArtigo_Stock");
            querySql.Append("		       ,@loEcoValor");
            querySql.Append("		       ,@loTexto");
            querySql.Append("		       ,@loRetencao");
            querySql.Append("		       ,@loPrecos");
            querySql.Append("		       ,@byServico_Interno_Tipo");
            querySql.Append("		       ,@byIsencao_Tipo");
            querySql.Append("		       ,@teImportacao");
            querySql.Append("		       ,@inEtiquetas_Numero_Etiquetas");
            querySql.Append("		       ,@inEtiquetas_Numero_Artigos");
            querySql.Append("		       ,@nuDesconto_Cliente_Primeiro");
            querySql.Append("		       ,@nuDesconto_Cliente_Segundo");
            querySql.Append("		       ,@nuDesconto_Cliente_Terceiro");
            querySql.Append("		       ,@byPreco_Desconto");
            querySql.Append("		       ,@teReferencia_Indice");
            querySql.Append("		       ,@teDesignacao_Indice");
            querySql.Append("		       ,@teReferencia_Segunda_Indice");
            querySql.Append("		       ,@teMarca_Indice");
            querySql.Append("		       ,@teCodigo_Indice");
            querySql.Append("		       ,@teReferencia_Quarta_Indice");
            querySql.Append("		       ,@loAlterado_Armazens");
            querySql.Append("		       ,@loControla_Precos");
            querySql.Append("		       ,@nuQuantidade_Vendida");
            querySql.Append("		       ,@nuMedia_Vendas");
            querySql.Append("		       ,@loSeleccionado");
            querySql.Append("		       ,@nuPreEncomendas");
            querySql.Append("		       ,@inPreFornecedor_Encomendas");
            querySql.Append("		       ,@tePreReferencia_Fornecedor_Encomendas");
            querySql.Append("		       ,@nuAcerto_Stock_Real");
            querySql.Append("		       ,@teCaminho_Imagem");
            querySql.Append("		       ,@tePrecos_Alteracao");
            querySql.Append("		       ,@moPrePreco_Encomendas");
            querySql.Append("		       ,@nuPreDesconto_Encomendas");
            querySql.Append("		       ,@nuPeso");
            querySql.Append("		       ,@byArtigo_Stock_Tipo");
            querySql.Append("		       ,@moPreco_Primeiro");
            querySql.Append("		       ,@moPreco_Segundo");
            querySql.Append("		       ,@moPreco_Terceiro");
            querySql.Append("		       ,@teQuantidade_Filiais");
            querySql.Append("		       ,@inEtiqueta_Tipo");
            querySql.Append("		       ,@nuMargem_Primeiro");
            querySql.Append("		       ,@nuMargem_Segundo");
            querySql.Append("		       ,@nuMargem_Terceiro");
            querySql.Append("		       ,@moPreco_Temporario_Primeiro");
            querySql.Append("		       ,@moPreco_Temporario_Segundo");
            querySql.Append("		       ,@moPreco_Temporario_Terceiro");
            querySql.Append("		       ,@teMarca_Referencia_Indice");
            querySql.Append("		       ,@inFornecedor_Habitual");
            querySql.Append("		       ,@nuMargem_Temporario_Venda");
            querySql.Append("		       ,@nuMargem_Temporario_Revenda");
            querySql.Append("		       ,@nuMargem_Temporario_Primeiro");
            querySql.Append("		       ,@nuMargem_Temporario_Segundo");
            querySql.Append("		       ,@nuMargem_Temporario_Terceiro");
            querySql.Append("		       ,@dhAlteracao_Data");
            querySql.Append("		       ,@byAlteracao_Operador");
            querySql.Append("		       ,@teAlteracao_Dados");
            querySql.Append("		       ,@teWeb_Designacao");
            querySql.Append("		       ,@meWeb_Observacoes");
            querySql.Append("		       ,@teWeb_Tag_Titulo");
            querySql.Append("		       ,@teWeb_Tag_Descricao");
            querySql.Append("		       ,@teWeb_Tag_Palavra_Chave");
            querySql.Append("		       ,@teWeb_Tag_Produto");
            querySql.Append("		       ,@loWeb");
            querySql.Append("		       ,@loWeb_Destaque");
            querySql.Append("		       ,@inWeb_Codigo");
            querySql.Append("		       ,@loMono_Externo");
            querySql.Append("		       ,@inEstado");
            querySql.Append("		       ,@inTecDoc");
            querySql.Append("		       ,@inMotivo_Isencao");
            querySql.Append("		       ,@teCodigo_Nomenclatura");
            querySql.Append("		       ,@teNumero_ONU");
            querySql.Append("		       ,@inLocalizacao");
            querySql.Append("         )");

            // Runs the stored procedure WebTrataCamposNulls with the table name in the same batch,
            // right after the insert. One SetExecuta call sends both statements.
            querySql.Append("EXEC WebTrataCamposNulls 'tbArtigos'");

            // Int, byte and boolean fields are passed as ToString text, while prices, quantities,
            // dates and strings are passed as the model value itself. Booleans therefore arrive as
            // the text "True" or "False".
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
		        new Connection.ParametrosSql("@inNumero",novoCodigo.ToString())
		       ,new Connection.ParametrosSql("@teCodigo",modelo.teCodigo)
		       ,new Connection.ParametrosSql("@teDesignacao",modelo.teDesignacao)
		       ,new Connection.ParametrosSql("@teAbreviatura",modelo.teAbreviatura)
		       ,new Connection.ParametrosSql("@teReferencia",modelo.teReferencia)
		       ,new Connection.ParametrosSql("@inReferencia_Numerica",modelo.inReferencia_Numerica.ToString())
		       ,new Connection.ParametrosSql("@teCodigo_Barras",modelo.teCodigo_Barras)
		       ,new Connection.ParametrosSql("@inFamilia",modelo.inFamilia.ToString())
		       ,new Connection.ParametrosSql("@inSubFamilia",modelo.inSubFamilia.ToString())
		       ,new Connection.ParametrosSql("@inMarca",modelo.inMarca.ToString())
		       ,new Connection.ParametrosSql("@teMarca_Descricao",modelo.teMarca_Descricao)
		       ,new Connection.ParametrosSql("@teUnidade",modelo.teUnidade)
		       ,new Connection.ParametrosSql("@byIva",modelo.byIva.ToString())
		       ,new Connection.ParametrosSql("@inUltimo_Fornecedor",modelo.inUltimo_Fornecedor.ToString())
		       ,new Connection.ParametrosSql("@byArmazem",modelo.byArmazem.ToString())
		       ,new Connection.ParametrosSql("@moPreco_Custo",modelo.moPreco_Custo)
		       ,new Connection.ParametrosSql("@moPreco_Custo_Ultimo",modelo.moPreco_Custo_Ultimo)
		       ,new Connection.ParametrosSql("@moPreco_Custo_Medio",modelo.moPreco_Custo_Medio)
		       ,new Connection.ParametrosSql("@moPreco_Venda",modelo.moPreco_Venda)
		       ,new Connection.ParametrosSql("@moPreco_Revenda",modelo.moPreco_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Venda",modelo.nuMargem_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Revenda",modelo.nuMargem_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Media_Venda",modelo.nuMargem_Media_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Media_Revenda",modelo.nuMargem_Media_Revenda)
		       ,new Connection.ParametrosSql("@nuStock_Real",modelo.nuStock_Real)
		       ,new Connection.ParametrosSql("@nuStock_Minimo",modelo.nuStock_Minimo)
		       ,new Connection.ParametrosSql("@nuStock_Maximo",modelo.nuStock_Maximo)
		       ,new Connection.ParametrosSql("@nuStock_Encomenda",modelo.nuStock_Encomenda)
		       ,new Connection.ParametrosSql("@dhData_Criacao",modelo.dhData_Criacao)
		       ,new Connection.ParametrosSql("@dhData_Entrada",modelo.dhData_Entrada)
		       ,new Connection.ParametrosSql("@dhData_Saida",modelo.dhData_Saida)
		       ,new Connection.ParametrosSql("@teReferencia_Primeira",modelo.teReferencia_Primeira)
		       ,new Connection.ParametrosSql("@teReferencia_Segunda",modelo.teReferencia_Segunda)
		       ,new Connection.ParametrosSql("@teReferencia_Terceira",modelo.teReferencia_Terceira)
		       ,new Connection.ParametrosSql("@teReferencia_Quarta",modelo.teReferencia_Quarta)
		       ,new Connection.ParametrosSql("@teReferencia_Quinta",modelo.teReferencia_Quinta)
		       ,new Connection.ParametrosSql("@teTecla",modelo.teTecla)
		       ,new Connection.ParametrosSql("@meObservacoes",modelo.meObservacoes)
		       ,new Connection.ParametrosSql("@loInactivo",modelo.loInactivo.ToString())
		       ,new Connection.ParametrosSql("@loServico_Interno",modelo.loServico_Interno.ToString())
		       ,new Connection.ParametrosSql("@loServico_Externo",modelo.loServico_Externo.ToString())
		       ,new Connection.ParametrosSql("@loStock",modelo.loStock.ToString())
		       ,new Connection.ParametrosSql("@loGenerico",modelo.loGenerico.ToString())
		       ,new Connection.ParametrosSql("@loNumero_Serie",modelo.loNumero_Serie.ToString())
		       ,new Connection.ParametrosSql("@nuEncomendas",modelo.nuEncomendas)
		       ,new Connection.ParametrosSql("@nuPedidos",modelo.nuPedidos)
		       ,new Connection.ParametrosSql("@inPedidos_Fornecedor",modelo.inPedidos_Fornecedor.ToString())
		       ,new Connection.ParametrosSql("@loSuspenso",modelo.loSuspenso.ToString())
		       ,new Connection.ParametrosSql("@teLocalizacao",modelo.teLocalizacao)
		       ,new Connection.ParametrosSql("@byDesconto_Codigo",modelo.byDesconto_Codigo.ToString())
		       ,new Connection.ParametrosSql("@nuDesconto_Percentagem",modelo.nuDesconto_Percentagem)
		       ,new Connection.ParametrosSql("@nuQuantidade_Movimentar",modelo.nuQuantidade_Movimentar)
		       ,new Connection.ParametrosSql("@nuRequisicoes",modelo.nuRequisicoes)
		       ,new Connection.ParametrosSql("@nuFalta",modelo.nuFalta)
		       ,new Connection.ParametrosSql("@inOperador_Encomendas",modelo.inOperador_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@inFornecedor_Encomendas",modelo.inFornecedor_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@dhData_Encomendas",modelo.dhData_Encomendas)
		       ,new Connection.ParametrosSql("@loMovimenta_Faltas",modelo.loMovimenta_Faltas.ToString())
		       ,new Connection.ParametrosSql("@teDesconto_Codigo",modelo.teDesconto_Codigo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Custo",modelo.moPreco_Temporario_Custo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Venda",modelo.moPreco_Temporario_Venda)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Revenda",modelo.moPreco_Temporario_Revenda)
		       ,new Connection.ParametrosSql("@loAlterado",modelo.loAlterado.ToString())
		       ,new Connection.ParametrosSql("@inArtigo_Grupo",modelo.inArtigo_Grupo.ToString())
		       ,new Connection.ParametrosSql("@loArtigo_Stock",modelo.loArtigo_Stock.ToString())
		       ,new Connection.ParametrosSql("@loEcoValor",modelo.loEcoValor.ToString())
		       ,new Connection.ParametrosSql("@loTexto",modelo.loTexto.ToString())
		       ,new Connection.ParametrosSql("@loRetencao",modelo.loRetencao.ToString())
		       ,new Connection.ParametrosSql("@loPrecos",modelo.loPrecos.ToString())
		       ,new Connection.ParametrosSql("@byServico_Interno_Tipo",modelo.byServico_Interno_Tipo.ToString())
		       ,new Connection.ParametrosSql("@byIsencao_Tipo",modelo.byIsencao_Tipo.ToString())
		       ,new Connection.ParametrosSql("@teImportacao",modelo.teImportacao)
		       ,new Connection.ParametrosSql("@inEtiquetas_Numero_Etiquetas",modelo.inEtiquetas_Numero_Etiquetas.ToString())
		       ,new Connection.ParametrosSql("@inEtiquetas_Numero_Artigos",modelo.inEtiquetas_Numero_Artigos.ToString())
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Primeiro",modelo.nuDesconto_Cliente_Primeiro)
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Segundo",modelo.nuDesconto_Cliente_Segundo)
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Terceiro",modelo.nuDesconto_Cliente_Terceiro)
		       ,new Connection.ParametrosSql("@byPreco_Desconto",modelo.byPreco_Desconto.ToString())
		       ,new Connection.ParametrosSql("@teReferencia_Indice",modelo.teReferencia_Indice)
		       ,new Connection.ParametrosSql("@teDesignacao_Indice",modelo.teDesignacao_Indice)
		       ,new Connection.ParametrosSql("@teReferencia_Segunda_Indice",modelo.teReferencia_Segunda_Indice)
		       ,new Connection.ParametrosSql("@teMarca_Indice",modelo.teMarca_Indice)
		       ,new Connection.ParametrosSql("@teCodigo_Indice",modelo.teCodigo_Indice)
		       ,new Connection.ParametrosSql("@teReferencia_Quarta_Indice",modelo.teReferencia_Quarta_Indice)
		       ,new Connection.ParametrosSql("@loAlterado_Armazens",modelo.loAlterado_Armazens.ToString())
		       ,new Connection.ParametrosSql("@loControla_Precos",modelo.loControla_Precos.ToString())
		       ,new Connection.ParametrosSql("@nuQuantidade_Vendida",modelo.nuQuantidade_Vendida)
		       ,new Connection.ParametrosSql("@nuMedia_Vendas",modelo.nuMedia_Vendas)
		       ,new Connection.ParametrosSql("@loSeleccionado",modelo.loSeleccionado.ToString())
		       ,new Connection.ParametrosSql("@nuPreEncomendas",modelo.nuPreEncomendas)
		       ,new Connection.ParametrosSql("@inPreFornecedor_Encomendas",modelo.inPreFornecedor_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@tePreReferencia_Fornecedor_Encomendas",modelo.tePreReferencia_Fornecedor_Encomendas)
		       ,new Connection.ParametrosSql("@nuAcerto_Stock_Real",modelo.nuAcerto_Stock_Real)
		       ,new Connection.ParametrosSql("@teCaminho_Imagem",modelo.teCaminho_Imagem)
		       ,new Connection.ParametrosSql("@tePrecos_Alteracao",modelo.tePrecos_Alteracao)
		       ,new Connection.ParametrosSql("@moPrePreco_Encomendas",modelo.moPrePreco_Encomendas)
		       ,new Connection.ParametrosSql("@nuPreDesconto_Encomendas",modelo.nuPreDesconto_Encomendas)
		       ,new Connection.ParametrosSql("@nuPeso",modelo.nuPeso)
		       ,new Connection.ParametrosSql("@byArtigo_Stock_Tipo",modelo.byArtigo_Stock_Tipo.ToString())
		       ,new Connection.ParametrosSql("@moPreco_Primeiro",modelo.moPreco_Primeiro)
		       ,new Connection.ParametrosSql("@moPreco_Segundo",modelo.moPreco_Segundo)
		       ,new Connection.ParametrosSql("@moPreco_Terceiro",modelo.moPreco_Terceiro)
		       ,new Connection.ParametrosSql("@teQuantidade_Filiais",modelo.teQuantidade_Filiais)
		       ,new Connection.ParametrosSql("@inEtiqueta_Tipo",modelo.inEtiqueta_Tipo.ToString())
		       ,new Connection.ParametrosSql("@nuMargem_Primeiro",modelo.nuMargem_Primeiro)
		       ,new Connection.ParametrosSql("@nuMargem_Segundo",modelo.nuMargem_Segundo)
		       ,new Connection.ParametrosSql("@nuMargem_Terceiro",modelo.nuMargem_Terceiro)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Primeiro",modelo.moPreco_Temporario_Primeiro)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Segundo",modelo.moPreco_Temporario_Segundo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Terceiro",modelo.moPreco_Temporario_Terceiro)
		       ,new Connection.ParametrosSql("@teMarca_Referencia_Indice",modelo.teMarca_Referencia_Indice)
		       ,new Connection.ParametrosSql("@inFornecedor_Habitual",modelo.inFornecedor_Habitual.ToString())
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Venda",modelo.nuMargem_Temporario_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Revenda",modelo.nuMargem_Temporario_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Primeiro",modelo.nuMargem_Temporario_Primeiro)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Segundo",modelo.nuMargem_Temporario_Segundo)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Terceiro",modelo.nuMargem_Temporario_Terceiro)
		       ,new Connection.ParametrosSql("@dhAlteracao_Data",modelo.dhAlteracao_Data)
		       ,new Connection.ParametrosSql("@byAlteracao_Operador",modelo.byAlteracao_Operador.ToString())
		       ,new Connection.ParametrosSql("@teAlteracao_Dados",modelo.teAlteracao_Dados)
		       ,new Connection.ParametrosSql("@teWeb_Designacao",modelo.teWeb_Designacao)
		       ,new Connection.ParametrosSql("@meWeb_Observacoes",modelo.meWeb_Observacoes)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Titulo",modelo.teWeb_Tag_Titulo)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Descricao",modelo.teWeb_Tag_Descricao)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Palavra_Chave",modelo.teWeb_Tag_Palavra_Chave)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Produto",modelo.teWeb_Tag_Produto)
		       ,new Connection.ParametrosSql("@loWeb",modelo.loWeb.ToString())
		       ,new Connection.ParametrosSql("@loWeb_Destaque",modelo.loWeb_Destaque.ToString())
		       ,new Connection.ParametrosSql("@inWeb_Codigo",modelo.inWeb_Codigo.ToString())
		       ,new Connection.ParametrosSql("@loMono_Externo",modelo.loMono_Externo.ToString())
		       ,new Connection.ParametrosSql("@inEstado",modelo.inEstado.ToString())
		       ,new Connection.ParametrosSql("@inTecDoc",modelo.inTecDoc.ToString())
		       ,new Connection.ParametrosSql("@inMotivo_Isencao",modelo.inMotivo_Isencao.ToString())
		       ,new Connection.ParametrosSql("@teCodigo_Nomenclatura",modelo.teCodigo_Nomenclatura)
		       ,new Connection.ParametrosSql("@teNumero_ONU",modelo.teNumero_ONU)
		       ,new Connection.ParametrosSql("@inLocalizacao",modelo.inLocalizacao)
            };

            try
            {
                // The insert and the procedure run as one call. Any exception returns 0 with the
                // message, so 0 signals failure; a successful call returns the number computed
                // before the insert.
                coneccao.SetExecuta(querySql.ToString(), parametros);

                saiMensagem = "OK";

                return novoCodigo;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Esta função altera o artigo na tabela
        /// </summary>
        public bool AtualizaRegisto(Model.Zensazo.tbArtigos_Model modelo, out string saiMensagem)
        {
            // Like NovoRegisto, this method overwrites the initial value on every returning path
            // with "OK" or an "Erro - " message.
            saiMensagem = "0";

            StringBuilder querySql = new StringBuilder();
            // As in NovoRegisto, every fragment begins with whitespace or a comma because Append
            // adds nothing between fragments. The tabs before teCodigo and inNumero are part of
            // that spacing.
            querySql.Append("UPDATE tbArtigos");
            querySql.Append("      SET");
            querySql.Append("		    teCodigo = @teCodigo");
            querySql.Append("         ,teDesignacao = @teDesignacao");
            querySql.Append("         ,teAbreviatura = @teAbreviatura");
            querySql.Append("         ,teReferencia = @teReferencia");
            querySql.Append("         ,inReferencia_Numerica = @inReferencia_Numerica");
            querySql.Append("         ,teCodigo_Barras = @teCodigo_Barras");
            querySql.Append("         ,inFamilia = @inFamilia");
            querySql.Append("         ,inSubFamilia = @inSubFamilia");
            querySql.Append("         ,inMarca = @inMarca");
            querySql.Append("         ,teMarca_Descricao = @teMarca_Descricao");
            querySql.Append("         ,teUnidade = @teUnidade");
            querySql.Append("         ,byIva = @byIva");
            querySql.Append("         ,inUltimo_Fornecedor = @inUltimo_Fornecedor");
            querySql.Append("         ,byArmazem = @byArmazem");
            querySql.Append("         ,moPreco_Custo = @moPreco_Custo");
            querySql.Append("         ,moPreco_Custo_Ultimo = @moPreco_Custo_Ultimo");
            querySql.Append("         ,moPreco_Custo_Medio = @moPreco_Custo_Medio");
            querySql.Append("         ,moPreco_Venda = @moPreco_Venda");
            querySql.Append("         ,moPreco_Revenda = @moPreco_Revenda");
            querySql.Append("         ,nuMargem_Venda = @nuMargem_Venda");
            querySql.Append("         ,nuMargem_Revenda = @nuMargem_Revenda");
            querySql.Append("         ,nuMargem_Media_Venda = @nuMargem_Media_Venda");
            querySql.Append("         ,nuMargem_Media_Revenda = @nuMargem_Media_Revenda");
            querySql.Append("         ,nuStock_Real = @nuStock_Real");
            querySql.Append("         ,nuStock_Minimo = @nuStock_Minimo");
            querySql.Append("         ,nuStock_Maximo = @nuStock_Maximo");
            querySql.Append("         ,nuStock_Encomenda = @nuStock_Encomenda");
            querySql.Append("         ,dhData_Criacao = @dhData_Criacao");
            querySql.Append("         ,dhData_Entrada = @dhData_Entrada");
            querySql.Append("         ,dhData_Saida = @dhData_Saida");
            querySql.Append("         ,teReferencia_Primeira = @teReferencia_Primeira");
            querySql.Append("         ,teReferencia_Segunda = @teReferencia_Segunda");
            querySql.Append("         ,teReferencia_Terceira = @teReferencia_Terceira");
            querySql.Append("         ,teReferencia_Quarta = @teReferencia_Quarta");
            querySql.Append("         ,teReferencia_Quinta = @teReferencia_Quinta");
            querySql.Append("         ,teTecla = @teTecla");
            querySql.Append("         ,meObservacoes = @meObservacoes");
            querySql.Append("         ,loInactivo = @loInactivo");
            querySql.Append("         ,loServico_Interno = @loServico_Interno");
            querySql.Append("         ,loServico_Externo = @loServico_Externo");
            querySql.Append("         ,loStock = @loStock");
            querySql.Append("         ,loGenerico = @loGenerico");
            querySql.Append("         ,loNumero_Serie = @loNumero_Serie");
            querySql.Append("         ,nuEncomendas = @nuEncomendas");
            querySql.Append("         ,nuPedidos = @nuPedidos");
            querySql.Append("         ,inPedidos_Fornecedor = @inPedidos_Fornecedor");
            querySql.Append("         ,loSuspenso = @loSuspenso");
            querySql.Append("         ,teLocalizacao = @teLocalizacao");
            querySql.Append("         ,byDesconto_Codigo = @byDesconto_Codigo");
            querySql.Append("         ,nuDesconto_Percentagem = @nuDesconto_Percentagem");
            querySql.Append("         ,nuQuantidade_Movimentar = @nuQuantidade_Movimentar");
            querySql.Append("         ,nuRequisicoes = @nuRequisicoes");
            querySql.Append("         ,nuFalta = @nuFalta");
            querySql.Append("         ,inOperador_Encomendas = @inOperador_Encomendas");
            querySql.Append("         ,inFornecedor_Encomendas = @inFornecedor_Encomendas");
            querySql.Append("         ,dhData_Encomendas = @dhData_Encomendas");
            querySql.Append("         ,loMovimenta_Faltas= @loMovimenta_Faltas");
            querySql.Append("         ,teDesconto_Codigo = @teDesconto_Codigo");
            querySql.Append("         ,moPreco_Temporario_Custo = @moPreco_Temporario_Custo");
            querySql.Append("         ,moPreco_Temporario_Venda = @moPreco_Temporario_Venda");
            querySql.Append("         ,moPreco_Temporario_Revenda = @moPreco_Temporario_Revenda");
            querySql.Append("         ,loAlterado = @loAlterado");
            querySql.Append("         ,inArtigo_Grupo = @inArtigo_Grupo");
            querySql.Append("         ,loArtigo_Stock = @loArtigo_Stock");
            querySql.Append("         ,loEcoValor = @loEcoValor");
            querySql.Append("         ,loTexto = @loTexto");
            querySql.Append("         ,loRetencao = @loRetencao");
            querySql.Append("         ,loPrecos = @loPrecos");
            querySql.Append("         ,byServico_Interno_Tipo = @byServico_Interno_Tipo");
            querySql.Append("         ,byIsencao_Tipo = @byIsencao_Tipo");
            querySql.Append("         ,teImportacao = @teImportacao");
            querySql.Append("         ,inEtiquetas_Numero_Etiquetas = @inEtiquetas_Numero_Etiquetas");
            querySql.Append("         ,inEtiquetas_Numero_Artigos = @inEtiquetas_Numero_Artigos");
            querySql.Append("         ,nuDesconto_Cliente_Primeiro = @nuDesconto_Cliente_Primeiro");
            querySql.Append("         ,nuDesconto_Cliente_Segundo = @nuDesconto_Cliente_Segundo");
            querySql.Append("         ,nuDesconto_Cliente_Terceiro = @nuDesconto_Cliente_Terceiro");
            querySql.Append("         ,byPreco_Desconto = @byPreco_Desconto");
            querySql.Append("         ,teReferencia_Indice = @teReferencia_Indice");
            querySql.Append("         ,teDesignacao_Indice = @teDesignacao_Indice");
            querySql.Append("         ,teReferencia_Segunda_Indice = @teReferencia_Segunda_Indice");
            querySql.Append("         ,teMarca_Indice = @teMarca_Indice");
            querySql.Append("         ,teCodigo_Indice = @teCodigo_Indice");
            querySql.Append("         ,teReferencia_Quarta_Indice = @teReferencia_Quarta_Indice");
            querySql.Append("         ,loAlterado_Armazens = @loAlterado_Armazens");
            querySql.Append("         ,loControla_Precos = @loControla_Precos");
            querySql.Append("         ,nuQuantidade_Vendida = @nuQuantidade_Vendida");
            querySql.Append("         ,nuMedia_Vendas = @nuMedia_Vendas");
            querySql.Append("         ,loSeleccionado = @loSeleccionado");
            querySql.Append("         ,nuPreEncomendas = @nuPreEncomendas");
            querySql.Append("         ,inPreFornecedor_Encomendas = @inPreFornecedor_Encomendas");
            querySql.Append("         ,tePreReferencia_Fornecedor_Encomendas = @tePreReferencia_Fornecedor_Encomendas");
            querySql.Append("         ,nuAcerto_Stock_Real = @nuAcerto_Stock_Real");
            querySql.Append("         ,teCaminho_Imagem = @teCaminho_Imagem");
            querySql.Append("         ,tePrecos_Alteracao = @tePrecos_Alteracao");
            querySql.Append("         ,moPrePreco_Encomendas = @moPrePreco_Encomendas");
            querySql.Append("         ,nuPreDesconto_Encomendas = @nuPreDesconto_Encomendas");
            querySql.Append("         ,nuPeso = @nuPeso");
            querySql.Append("         ,byArtigo_Stock_Tipo = @byArtigo_Stock_Tipo");
            querySql.Append("         ,moPreco_Primeiro = @moPreco_Primeiro");
            querySql.Append("         ,moPreco_Segundo = @moPreco_Segundo");
            querySql.Append("         ,moPreco_Terceiro = @moPreco_Terceiro");
            querySql.Append("         ,teQuantidade_Filiais = @teQuantidade_Filiais");
            querySql.Append("         ,inEtiqueta_Tipo = @inEtiqueta_Tipo");
            querySql.Append("         ,nuMargem_Primeiro = @nuMargem_Primeiro");
            querySql.Append("         ,nuMargem_Segundo = @nuMargem_Segundo");
            querySql.Append("         ,nuMargem_Terceiro = @nuMargem_Terceiro");
            querySql.Append("         ,moPreco_Temporario_Primeiro = @moPreco_Temporario_Primeiro");
            querySql.Append("         ,moPreco_Temporario_Segundo = @moPreco_Temporario_Segundo");
            querySql.Append("         ,moPreco_Temporario_Terceiro = @moPreco_Temporario_Terceiro");
            querySql.Append("         ,teMarca_Referencia_Indice = @teMarca_Referencia_Indice");
            querySql.Append("         ,inFornecedor_Habitual = @inFornecedor_Habitual");
            querySql.Append("         ,nuMargem_Temporario_Venda = @nuMargem_Temporario_Venda");
            querySql.Append("         ,nuMargem_Temporario_Revenda = @nuMargem_Temporario_Revenda");
            querySql.Append("         ,nuMargem_Temporario_Primeiro = @nuMargem_Temporario_Primeiro");
            querySql.Append("         ,nuMargem_Temporario_Segundo = @nuMargem_Temporario_Segundo");
            querySql.Append("         ,nuMargem_Temporario_Terceiro = @nuMargem_Temporario_Terceiro");
            querySql.Append("         ,dhAlteracao_Data = @dhAlteracao_Data");
            querySql.Append("         ,byAlteracao_Operador = @byAlteracao_Operador");
            querySql.Append("         ,teAlteracao_Dados = @teAlteracao_Dados");
            querySql.Append("         ,teWeb_Designacao = @teWeb_Designacao");
            querySql.Append("         ,meWeb_Observacoes = @meWeb_Observacoes");
            querySql.Append("         ,teWeb_Tag_Titulo = @teWeb_Tag_Titulo");
            querySql.Append("         ,teWeb_Tag_Descricao = @teWeb_Tag_Descricao");
            querySql.Append("         ,teWeb_Tag_Palavra_Chave = @teWeb_Tag_Palavra_Chave");
            querySql.Append("         ,teWeb_Tag_Produto = @teWeb_Tag_Produto");
            querySql.Append("         ,loWeb = @loWeb");
            querySql.Append("         ,loWeb_Destaque = @loWeb_Destaque");
            querySql.Append("         ,inWeb_Codigo = @inWeb_Codigo");
            querySql.Append("         ,loMono_Externo = @loMono_Externo");
            querySql.Append("         ,inEstado = @inEstado");
            querySql.Append("         ,inTecDoc = @inTecDoc");
            querySql.Append("         ,inMotivo_Isencao = @inMotivo_Isencao");
            querySql.Append("         ,teCodigo_Nomenclatura = @teCodigo_Nomenclatura");
            querySql.Append("         ,teNumero_ONU = @teNumero_ONU");
            // The row is chosen by modelo.inNumero alone, and every listed column is overwritten
            // with the model's value. A model filled with only a few fields, such as those built
            // by DevolveRegistos_AutoComplete, writes whatever its unset fields hold into the
            // rest.
            querySql.Append("      WHERE");
            querySql.Append("		        inNumero = @inNumero");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
		        new Connection.ParametrosSql("@inNumero",modelo.inNumero)
		       ,new Connection.ParametrosSql("@teCodigo",modelo.teCodigo)
		       ,new Connection.ParametrosSql("@teDesignacao",modelo.teDesignacao)
		       ,new Connection.ParametrosSql("@teAbreviatura",modelo.teAbreviatura)
		       ,new Connection.ParametrosSql("@teReferencia",modelo.teReferencia)
		       ,new Connection.ParametrosSql("@inReferencia_Numerica",modelo.inReferencia_Numerica.ToString())
		       ,new Connection.ParametrosSql("@teCodigo_Barras",modelo.teCodigo_Barras)
		       ,new Connection.ParametrosSql("@inFamilia",modelo.inFamilia.ToString())
		       ,new Connection.ParametrosSql("@inSubFamilia",modelo.inSubFamilia.ToString())
		       ,new Connection.ParametrosSql("@inMarca",modelo.inMarca.ToString())
		       ,new Connection.ParametrosSql("@teMarca_Descricao",modelo.teMarca_Descricao)
		       ,new Connection.ParametrosSql("@teUnidade",modelo.teUnidade)
		       ,new Connection.ParametrosSql("@byIva",modelo.byIva.ToString())
		       ,new Connection.ParametrosSql("@inUltimo_Fornecedor",modelo.inUltimo_Fornecedor.ToString())
		       ,new Connection.ParametrosSql("@byArmazem",modelo.byArmazem.ToString())
		       ,new Connection.ParametrosSql("@moPreco_Custo",modelo.moPreco_Custo)
		       ,new Connection.ParametrosSql("@moPreco_Custo_Ultimo",modelo.moPreco_Custo_Ultimo)
		       ,new Connection.ParametrosSql("@moPreco_Custo_Medio",modelo.moPreco_Custo_Medio)
		       ,new Connection.ParametrosSql("@moPreco_Venda",modelo.moPreco_Venda)
		       ,new Connection.ParametrosSql("@moPreco_Revenda",modelo.moPreco_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Venda",modelo.nuMargem_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Revenda",modelo.nuMargem_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Media_Venda",modelo.nuMargem_Media_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Media_Revenda",modelo.nuMargem_Media_Revenda)
		       ,new Connection.ParametrosSql("@nuStock_Real",modelo.nuStock_Real)
		       ,new Connection.ParametrosSql("@nuStock_Minimo",modelo.nuStock_Minimo)
		       ,new Connection.ParametrosSql("@nuStock_Maximo",modelo.nuStock_Maximo)
		       ,new Connection.ParametrosSql("@nuStock_Encomenda",modelo.nuStock_Encomenda)
		       ,new Connection.ParametrosSql("@dhData_Criacao",modelo.dhData_Criacao)
		       ,new Connection.ParametrosSql("@dhData_Entrada",modelo.dhData_Entrada)
		       ,new Connection.ParametrosSql("@dhData_Saida",modelo.dhData_Saida)
		       ,new Connection.ParametrosSql("@teReferencia_Primeira",modelo.teReferencia_Primeira)
		       ,new Connection.ParametrosSql("@teReferencia_Segunda",modelo.teReferencia_Segunda)
		       ,new Connection.ParametrosSql("@teReferencia_Terceira",modelo.teReferencia_Terceira)
		       ,new Connection.ParametrosSql("@teReferencia_Quarta",modelo.teReferencia_Quarta)
		       ,new Connection.ParametrosSql("@teReferencia_Quinta",modelo.teReferencia_Quinta)
		       ,new Connection.ParametrosSql("@teTecla",modelo.teTecla)
		       ,new Connection.ParametrosSql("@meObservacoes",modelo.meObservacoes)
		       ,new Connection.ParametrosSql("@loInactivo",modelo.loInactivo.ToString())
		       ,new Connection.ParametrosSql("@loServico_Interno",modelo.loServico_Interno.ToString())
		       ,new Connection.ParametrosSql("@loServico_Externo",modelo.loServico_Externo.ToString())
		       ,new Connection.ParametrosSql("@loStock",modelo.loStock.ToString())
		       ,new Connection.ParametrosSql("@loGenerico",modelo.loGenerico.ToString())
		       ,new Connection.ParametrosSql("@loNumero_Serie",modelo.loNumero_Serie.ToString())
		       ,new Connection.ParametrosSql("@nuEncomendas",modelo.nuEncomendas)
		       ,new Connection.ParametrosSql("@nuPedidos",modelo.nuPedidos)
		       ,new Connection.ParametrosSql("@inPedidos_Fornecedor",modelo.inPedidos_Fornecedor.ToString())
		       ,new Connection.ParametrosSql("@loSuspenso",modelo.loSuspenso.ToString())
		       ,new Connection.ParametrosSql("@teLocalizacao",modelo.teLocalizacao)
		       ,new Connection.ParametrosSql("@byDesconto_Codigo",modelo.byDesconto_Codigo.ToString())
		       ,new Connection.ParametrosSql("@nuDesconto_Percentagem",modelo.nuDesconto_Percentagem)
		       ,new Connection.ParametrosSql("@nuQuantidade_Movimentar",modelo.nuQuantidade_Movimentar)
		       ,new Connection.ParametrosSql("@nuRequisicoes",modelo.nuRequisicoes)
		       ,new Connection.ParametrosSql("@nuFalta",modelo.nuFalta)
		       ,new Connection.ParametrosSql("@inOperador_Encomendas",modelo.inOperador_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@inFornecedor_Encomendas",modelo.inFornecedor_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@dhData_Encomendas",modelo.dhData_Encomendas)
		       ,new Connection.ParametrosSql("@loMovimenta_Faltas",modelo.loMovimenta_Faltas.ToString())
		       ,new Connection.ParametrosSql("@teDesconto_Codigo",modelo.teDesconto_Codigo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Custo",modelo.moPreco_Temporario_Custo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Venda",modelo.moPreco_Temporario_Venda)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Revenda",modelo.moPreco_Temporario_Revenda)
		       ,new Connection.ParametrosSql("@loAlterado",modelo.loAlterado.ToString())
		       ,new Connection.ParametrosSql("@inArtigo_Grupo",modelo.inArtigo_Grupo.ToString())
		       ,new Connection.ParametrosSql("@loArtigo_Stock",modelo.loArtigo_Stock.ToString())
		       ,new Connection.ParametrosSql("@loEcoValor",modelo.loEcoValor.ToString())
		       ,new Connection.ParametrosSql("@loTexto",modelo.loTexto.ToString())
		       ,new Connection.ParametrosSql("@loRetencao",modelo.loRetencao.ToString())
		       ,new Connection.ParametrosSql("@loPrecos",modelo.loPrecos.ToString())
		       ,new Connection.ParametrosSql("@byServico_Interno_Tipo",modelo.byServico_Interno_Tipo.ToString())
		       ,new Connection.ParametrosSql("@byIsencao_Tipo",modelo.byIsencao_Tipo.ToString())
		       ,new Connection.ParametrosSql("@teImportacao",modelo.teImportacao)
		       ,new Connection.ParametrosSql("@inEtiquetas_Numero_Etiquetas",modelo.inEtiquetas_Numero_Etiquetas.ToString())
		       ,new Connection.ParametrosSql("@inEtiquetas_Numero_Artigos",modelo.inEtiquetas_Numero_Artigos.ToString())
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Primeiro",modelo.nuDesconto_Cliente_Primeiro)
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Segundo",modelo.nuDesconto_Cliente_Segundo)
		       ,new Connection.ParametrosSql("@nuDesconto_Cliente_Terceiro",modelo.nuDesconto_Cliente_Terceiro)
		       ,new Connection.ParametrosSql("@byPreco_Desconto",modelo.byPreco_Desconto.ToString())
		       ,new Connection.ParametrosSql("@teReferencia_Indice",modelo.teReferencia_Indice)
		       ,new Connection.ParametrosSql("@teDesignacao_Indice",modelo.teDesignacao_Indice)
		       ,new Connection.ParametrosSql("@teReferencia_Segunda_Indice",modelo.teReferencia_Segunda_Indice)
		       ,new Connection.ParametrosSql("@teMarca_Indice",modelo.teMarca_Indice)
		       ,new Connection.ParametrosSql("@teCodigo_Indice",modelo.teCodigo_Indice)
		       ,new Connection.ParametrosSql("@teReferencia_Quarta_Indice",modelo.teReferencia_Quarta_Indice)
		       ,new Connection.ParametrosSql("@loAlterado_Armazens",modelo.loAlterado_Armazens.ToString())
		       ,new Connection.ParametrosSql("@loControla_Precos",modelo.loControla_Precos.ToString())
		       ,new Connection.ParametrosSql("@nuQuantidade_Vendida",modelo.nuQuantidade_Vendida)
		       ,new Connection.ParametrosSql("@nuMedia_Vendas",modelo.nuMedia_Vendas)
		       ,new Connection.ParametrosSql("@loSeleccionado",modelo.loSeleccionado.ToString())
		       ,new Connection.ParametrosSql("@nuPreEncomendas",modelo.nuPreEncomendas)
		       ,new Connection.ParametrosSql("@inPreFornecedor_Encomendas",modelo.inPreFornecedor_Encomendas.ToString())
		       ,new Connection.ParametrosSql("@tePreReferencia_Fornecedor_Encomendas",modelo.tePreReferencia_Fornecedor_Encomendas)
		       ,new Connection.ParametrosSql("@nuAcerto_Stock_Real",modelo.nuAcerto_Stock_Real)
		       ,new Connection.ParametrosSql("@teCaminho_Imagem",modelo.teCaminho_Imagem)
		       ,new Connection.ParametrosSql("@tePrecos_Alteracao",modelo.tePrecos_Alteracao)
		       ,new Connection.ParametrosSql("@moPrePreco_Encomendas",modelo.moPrePreco_Encomendas)
		       ,new Connection.ParametrosSql("@nuPreDesconto_Encomendas",modelo.nuPreDesconto_Encomendas)
		       ,new Connection.ParametrosSql("@nuPeso",modelo.nuPeso)
		       ,new Connection.ParametrosSql("@byArtigo_Stock_Tipo",modelo.byArtigo_Stock_Tipo.ToString())
		       ,new Connection.ParametrosSql("@moPreco_Primeiro",modelo.moPreco_Primeiro)
		       ,new Connection.ParametrosSql("@moPreco_Segundo",modelo.moPreco_Segundo)
		       ,new Connection.ParametrosSql("@moPreco_Terceiro",modelo.moPreco_Terceiro)
		       ,new Connection.ParametrosSql("@teQuantidade_Filiais",modelo.teQuantidade_Filiais)
		       ,new Connection.ParametrosSql("@inEtiqueta_Tipo",modelo.inEtiqueta_Tipo.ToString())
		       ,new Connection.ParametrosSql("@nuMargem_Primeiro",modelo.nuMargem_Primeiro)
		       ,new Connection.ParametrosSql("@nuMargem_Segundo",modelo.nuMargem_Segundo)
		       ,new Connection.ParametrosSql("@nuMargem_Terceiro",modelo.nuMargem_Terceiro)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Primeiro",modelo.moPreco_Temporario_Primeiro)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Segundo",modelo.moPreco_Temporario_Segundo)
		       ,new Connection.ParametrosSql("@moPreco_Temporario_Terceiro",modelo.moPreco_Temporario_Terceiro)
		       ,new Connection.ParametrosSql("@teMarca_Referencia_Indice",modelo.teMarca_Referencia_Indice)
		       ,new Connection.ParametrosSql("@inFornecedor_Habitual",modelo.inFornecedor_Habitual.ToString())
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Venda",modelo.nuMargem_Temporario_Venda)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Revenda",modelo.nuMargem_Temporario_Revenda)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Primeiro",modelo.nuMargem_Temporario_Primeiro)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Segundo",modelo.nuMargem_Temporario_Segundo)
		       ,new Connection.ParametrosSql("@nuMargem_Temporario_Terceiro",modelo.nuMargem_Temporario_Terceiro)
		       ,new Connection.ParametrosSql("@dhAlteracao_Data",modelo.dhAlteracao_Data)
		       ,new Connection.ParametrosSql("@byAlteracao_Operador",modelo.byAlteracao_Operador.ToString())
		       ,new Connection.ParametrosSql("@teAlteracao_Dados",modelo.teAlteracao_Dados)
		       ,new Connection.ParametrosSql("@teWeb_Designacao",modelo.teWeb_Designacao)
		       ,new Connection.ParametrosSql("@meWeb_Observacoes",modelo.meWeb_Observacoes)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Titulo",modelo.teWeb_Tag_Titulo)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Descricao",modelo.teWeb_Tag_Descricao)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Palavra_Chave",modelo.teWeb_Tag_Palavra_Chave)
		       ,new Connection.ParametrosSql("@teWeb_Tag_Produto",modelo.teWeb_Tag_Produto)
		       ,new Connection.ParametrosSql("@loWeb",modelo.loWeb.ToString())
		       ,new Connection.ParametrosSql("@loWeb_Destaque",modelo.loWeb_Destaque.ToString())
		       ,new Connection.ParametrosSql("@inWeb_Codigo",modelo.inWeb_Codigo.ToString())
		       ,new Connection.ParametrosSql("@loMono_Externo",modelo.loMono_Externo.ToString())
		       ,new Connection.ParametrosSql("@inEstado",modelo.inEstado.ToString())
		       ,new Connection.ParametrosSql("@inTecDoc",modelo.inTecDoc.ToString())
		       ,new Connection.ParametrosSql("@inMotivo_Isencao",modelo.inMotivo_Isencao.ToString())
		       ,new Connection.ParametrosSql("@teCodigo_Nomenclatura",modelo.teCodigo_Nomenclatura)
		       ,new Connection.ParametrosSql("@teNumero_ONU",modelo.teNumero_ONU)
            };

            try
            {
                // Success means SetExecuta returned without throwing: the method gives true and
                // "OK". Any exception gives false, and the message carries its text.
                coneccao.SetExecuta(querySql.ToString(), parametros);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }
        /// <summary>
        /// A narrow update of nine columns keyed by inNumero: teDesignacao, inFamilia,
        /// inSubFamilia, loInactivo, loCozinha, moPreco_Venda, moPreco_Revenda, byIva and
        /// teCodigo_Barras. Every other column keeps its stored value. A partly filled model is
        /// therefore enough here, which is not the case for AtualizaRegisto.
        /// </summary>
        public bool AtualizaRegisto_Pos(Model.Zensazo.tbArtigos_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder querySql = new StringBuilder();
            querySql.Append("UPDATE tbArtigos");
            querySql.Append("      SET");
            querySql.Append("         teDesignacao = @teDesignacao");
            querySql.Append("         ,inFamilia = @inFamilia");
            querySql.Append("         ,inSubFamilia = @inSubFamilia");
            querySql.Append("         ,loInactivo = @loInactivo");
            querySql.Append("         ,loCozinha = @loCozinha");
            querySql.Append("         ,moPreco_Venda = @moPreco_Venda");
            querySql.Append("         ,moPreco_Revenda = @moPreco_Revenda");
            querySql.Append("         ,byIva = @byIva");
            querySql.Append("         ,teCodigo_Barras = @teCodigo_Barras");
            querySql.Append("      WHERE");
            querySql.Append("		        inNumero = @inNumero");

            // Binds exactly the ten names in the statement, the nine SET values plus the key,
            // using the same value conversions as AtualizaRegisto.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
		        new Connection.ParametrosSql("@inNumero",modelo.inNumero)
		       ,new Connection.ParametrosSql("@teDesignacao",modelo.teDesignacao)
		       ,new Connection.ParametrosSql("@inFamilia",modelo.inFamilia.ToString())
		       ,new Connection.ParametrosSql("@inSubFamilia",modelo.inSubFamilia.ToString())
		       ,new Connection.ParametrosSql("@loInactivo",modelo.loInactivo.ToString())
		       ,new Connection.ParametrosSql("@loCozinha",modelo.loCozinha.ToString())
		       ,new Connection.ParametrosSql("@moPreco_Venda",modelo.moPreco_Venda)
		       ,new Connection.ParametrosSql("@moPreco_Revenda",modelo.moPreco_Revenda)
		       ,new Connection.ParametrosSql("@byIva",modelo.byIva.ToString())
		       ,new Connection.ParametrosSql("@teCodigo_Barras",modelo.teCodigo_Barras)
            };

            try
            {
                // Follows the same result contract as AtualizaRegisto: true and "OK" when no
                // exception escapes SetExecuta, otherwise false with the error text.
                coneccao.SetExecuta(querySql.ToString(), parametros);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets loInactivo=0 for every listed number in one UPDATE.
        /// </summary>
        public bool AtivaArtigos(List<int> ids, out string saiMensagem)
        {
            // String.Join turns [3, 7, 9] into "3,7,9" for the IN list. The values are ints, so
            // only digits and minus signs enter the SQL. An empty list produces "IN ()", which is
            // not valid SQL. A null list makes String.Join throw ArgumentNullException before the
            // try.
            string idsString = String.Join(",", ids);
            string query = $"UPDATE tbArtigos SET loInactivo=0 WHERE inNumero IN ({idsString})";

            try
            {
                // Uses the SetExecuta overload without parameters, since every value is already in
                // the text. Any exception lands in the catch below.
                coneccao.SetExecuta(query);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        public bool ApagaArtigo(int inNumero, out string saiMensagem)
        {
            // Deletes the row with the given number rather than setting loInactivo. The number is
            // an int, so only digits and a minus sign are interpolated.
            string query = $"DELETE FROM tbArtigos WHERE inNumero={inNumero}";

            try
            {
                // Follows the same result contract as the other writers: true and "OK", or false
                // and "Erro - " with the exception text.
                coneccao.SetExecuta(query);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        #endregion

        #region Análise / Verificar métodos obsoletos
        /// <summary>
        /// Obtem o novo código do artigo
        /// </summary>
        private int GetMaxInCodigo()
        {
            // ISNULL makes an empty table yield 0, so the first article gets number 1. With a
            // highest number of 120, the next is 121.
            string query = "SELECT ISNULL(MAX(inNumero),0) from tbArtigos";
            int result = int.Parse(coneccao.GetValor(query));
            // The pre-increment returns the raised value. The text from GetValor is parsed by
            // int.Parse, which throws if the result is not an integer.
            return ++result;
        }

        #endregion
    }


}
