/*
 * Builds and runs filtered SQL queries, optionally paged, over three sales line tables: document
 * lines, guide lines and order lines. Each result row becomes a tbWeb_DDocumentosLinhas_Model.
 * Each public method starts from a fixed SELECT and a matching COUNT(*) query with the same joins
 * and base WHERE. It appends the same optional filters to both strings and collects the values in
 * one parameter list that both queries share. When a page and a page size are given, the count
 * runs first to fill totalRegistos and then the paged select runs; otherwise totalRegistos is 0
 * and every matching line is returned. All database access goes through the Connection created in
 * the constructor.
 */
using static Dal.Connection;
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Devolucoes
{
    /// <summary>
    /// Dal para as linhas dos documentos de venda, guias e encomendas
    /// </summary>
    public class tbWeb_DDocumentosLinhas_Dal
    {
        /// <summary>
        /// Connection opened on the database named in the constructor; every query of this class
        /// runs through it.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Dal das linhas dos documentos para Devoluções
        /// </summary>
        /// <param name="bd">Base de dados a utilizar</param>
        public tbWeb_DDocumentosLinhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the base SELECT for sales document lines, already ending in a WHERE clause so
        /// callers can append " AND ..." filters directly. The inner join drops lines whose article
        /// has no row in tbArtigos. The left join keeps lines with no matching header until a
        /// filter on VendasCabecalhos columns is added.
        /// </summary>
        internal string QueryPrincipal()
        {
            string sql = "";

            sql += " SELECT";
            // isnull replaces NULLs with '', 0 or the current server time, so none of the returned
            // columns is NULL.
            sql += "       isnull(tbVendas_Linhas.inCodigo, '') Linha ";
            sql += "      ,isnull(tbVendas_Linhas.teDocumento_Tipo, '') TipoDocumento ";
            sql += "      ,isnull(tbVendas_Linhas.inDocumento_Numero, 0) NumeroDocumento ";
            sql += "      ,isnull(tbVendas_Linhas.teReferencia, '') Referencia";
            sql += "      ,isnull(tbVendas_Linhas.teDescricao, '') Descricao";
            sql += "      ,isnull(tbVendas_Linhas.nuQuantidade, 0) Quantidade ";
            // A line with no date is reported with the database's current date and time at the
            // moment the query runs.
            sql += "      ,isnull(tbVendas_Linhas.dhData, GETDATE()) DataEmissao ";
            sql += " FROM tbVendas_Linhas (nolock) ";
            sql += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Linhas.teDocumento_Tipo = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Linhas.inDocumento_Numero = VendasCabecalhos.inDocumento_Numero";
            sql += "       inner join tbArtigos Artigos on tbVendas_Linhas.inArtigo = Artigos.inNumero";
            // Base conditions require a positive document number and article, loStock = 0, and an
            // article not flagged as internal or external service. They also exclude lines whose
            // first discount percentage is exactly 0.01.
            sql += " WHERE tbVendas_Linhas.inDocumento_Numero > 0 AND tbVendas_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Linhas.inArtigo > 0 ";

            return sql;
        }

        #region Métodos

        /// <summary>
        /// Obter registos
        /// </summary>
        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sql = QueryPrincipal();
            // Repeats the FROM, joins and base WHERE of QueryPrincipal by hand; a change to one
            // must be copied to the other or totalRegistos will not match the rows that can be
            // paged through.
            string sqlCount = $@"Select Count(*) from tbVendas_Linhas  (nolock)";
            sqlCount += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Linhas.teDocumento_Tipo = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Linhas.inDocumento_Numero = VendasCabecalhos.inDocumento_Numero";
            sqlCount += "       inner join tbArtigos Artigos on tbVendas_Linhas.inArtigo = Artigos.inNumero";
            sqlCount += " WHERE tbVendas_Linhas.inDocumento_Numero > 0 AND tbVendas_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Linhas.inArtigo > 0 ";

            string s = "";
            // Builds one named parameter per type. For example, ["A","B"] gives " AND
            // tbVendas_Linhas.teDocumento_Tipo IN (@listaTipo0,@listaTipo1) ". An empty list adds
            // nothing, so every type qualifies; the list itself must not be null because Any() is
            // called on it.
            if (tipoDocumentos.Any())
            {
                s += " AND tbVendas_Linhas.teDocumento_Tipo IN (";
                int i = 0;
                foreach (var item in tipoDocumentos)
                {
                    s += "@listaTipo" + i + ",";
                    p.Add(new ParametrosSql("@listaTipo" + i, item));
                    i++;
                }
                // Substring drops the trailing comma left after the last placeholder before the
                // list is closed.
                sql += s.Substring(0, s.Length - 1) + ") ";
                sqlCount += s.Substring(0, s.Length - 1) + ") ";
            }
            // The search text is sent as a parameter and wrapped in % on the SQL side, so it
            // matches as a substring of any of the five reference, description and barcode
            // columns. Any % or _ it contains keeps its LIKE meaning.
            if (!string.IsNullOrEmpty(pesquisa))
            {
                p.Add(new ParametrosSql("@pesquisa", pesquisa));
                sql += "   AND (tbVendas_Linhas.teReferencia like '%' + @pesquisa + '%' OR tbVendas_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
                sqlCount += "   AND (tbVendas_Linhas.teReferencia like '%' + @pesquisa + '%' OR tbVendas_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
            }
            // Combined with the IN list by AND, so a line must satisfy both when both are given.
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                p.Add(new ParametrosSql("@tipoDocumento", tipoDocumento));
                sql += "   AND tbVendas_Linhas.teDocumento_Tipo = @tipoDocumento";
                sqlCount += "   AND tbVendas_Linhas.teDocumento_Tipo = @tipoDocumento";
            }
            // Zero or a negative number means no filter; otherwise the integer is written straight
            // into the SQL text.
            if (numeroDocumento >= 1)
            {
                sql += string.Format($" AND tbVendas_Linhas.inDocumento_Numero = {numeroDocumento}");
                sqlCount += string.Format($" AND tbVendas_Linhas.inDocumento_Numero = {numeroDocumento}");
            }
            // Filters on the header's entity. Because the column comes from the left-joined
            // header, lines without a matching header are excluded once this filter is active.
            if (idCliente > 0)
            {
                sql += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
                sqlCount += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
            }
            // DateTime.MinValue means no date filter. Otherwise only lines dated on or after the
            // given moment are kept, with the value written as a quoted yyyy-MM-dd HH:mm:ss
            // literal.
            if (dataEmissao != DateTime.MinValue)
            {
                sql += " AND tbVendas_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sqlCount += " AND tbVendas_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            // Paging applies only when both values are present and positive; pagina is 1-based.
            // Example: pagina 3 and numeroRegistos 20 give pagina 2 and pag 40, so OFFSET 40 ROWS
            // FETCH NEXT 20 returns rows 41 to 60 by inCodigo. The ORDER BY is added only here, so
            // unpaged results have no guaranteed order.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var pag = pagina * numeroRegistos;
                sql += string.Format($" ORDER BY tbVendas_Linhas.inCodigo ASC OFFSET {pag} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
                // The count query runs before the page query with the same parameter list. The
                // single cell of its first row is read as text and parsed to int.
                totalRegistos = int.Parse(coneccao.GetRegistos(sqlCount, p).Tables[0].Rows[0].ItemArray[0].ToString());
            }
            else
            {
                // Without paging no count is run, so callers receive 0 rather than the number of
                // rows returned.
                totalRegistos = 0;
            }

            // Runs the select and converts each DataRow through the model's DataRow constructor.
            var tabela = coneccao.GetRegistos(sql, p).Tables[0];
            List<tbWeb_DDocumentosLinhas_Model> retorno = (from DataRow tabela1 in tabela.AsEnumerable() select new tbWeb_DDocumentosLinhas_Model(tabela1)).ToList();
            return retorno;
        }

        /// <summary>
        /// Obter registos
        /// </summary>
        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Guias(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Same flow as DevolveRegistos but over guide lines: teGuia_Tipo and inGuia_Numero
            // take the place of the document type and number in the columns, the header join and
            // the filters. The SELECT is built inline rather than through QueryPrincipal.
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sql = "";
            sql += " SELECT";
            sql += "       isnull(tbVendas_Guias_Linhas.inCodigo, '') Linha ";
            sql += "      ,isnull(tbVendas_Guias_Linhas.teGuia_Tipo, '') TipoDocumento ";
            sql += "      ,isnull(tbVendas_Guias_Linhas.inGuia_Numero, 0) NumeroDocumento ";
            sql += "      ,isnull(tbVendas_Guias_Linhas.teReferencia, '') Referencia";
            sql += "      ,isnull(tbVendas_Guias_Linhas.teDescricao, '') Descricao";
            sql += "      ,isnull(tbVendas_Guias_Linhas.nuQuantidade, 0) Quantidade ";
            sql += "      ,isnull(tbVendas_Guias_Linhas.dhData,  GETDATE()) DataEmissao ";
            sql += " FROM tbVendas_Guias_Linhas (nolock) ";
            // Links each guide line to the sales header whose document type and number equal the
            // guide's type and number.
            sql += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Guias_Linhas.teGuia_Tipo = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Guias_Linhas.inGuia_Numero = VendasCabecalhos.inDocumento_Numero";
            sql += "       inner join tbArtigos Artigos on tbVendas_Guias_Linhas.inArtigo = Artigos.inNumero";
            sql += " WHERE tbVendas_Guias_Linhas.inGuia_Numero > 0 AND tbVendas_Guias_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Guias_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Guias_Linhas.inArtigo > 0 ";

            // Must keep the same FROM, joins and WHERE as the select above for the total to match
            // the paged rows.
            string sqlCount = $@"Select Count(*) from tbVendas_Guias_Linhas  (nolock)";
            sqlCount += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Guias_Linhas.teGuia_Tipo = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Guias_Linhas.inGuia_Numero = VendasCabecalhos.inDocumento_Numero";
            sqlCount += "       inner join tbArtigos Artigos on tbVendas_Guias_Linhas.inArtigo = Artigos.inNumero";
            sqlCount += " WHERE tbVendas_Guias_Linhas.inGuia_Numero > 0 AND tbVendas_Guias_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Guias_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Guias_Linhas.inArtigo > 0 ";

            string s = "";
            // Same placeholder list as in DevolveRegistos, here applied to teGuia_Tipo.
            if (tipoDocumentos.Any())
            {
                s += " AND tbVendas_Guias_Linhas.teGuia_Tipo IN (";
                int i = 0;
                foreach (var item in tipoDocumentos)
                {
                    s += "@listaTipo" + i + ",";
                    p.Add(new ParametrosSql("@listaTipo" + i, item));
                    i++;
                }
                sql += s.Substring(0, s.Length - 1) + ") ";
                sqlCount += s.Substring(0, s.Length - 1) + ") ";
            }
            if (!string.IsNullOrEmpty(pesquisa))
            {
                p.Add(new ParametrosSql("@pesquisa", pesquisa));
                sql += "   AND (tbVendas_Guias_Linhas.teReferencia like '%' + @pesquisa + '%'  OR tbVendas_Guias_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
                sqlCount += "   AND (tbVendas_Guias_Linhas.teReferencia like '%' + @pesquisa + '%'  OR tbVendas_Guias_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
            }
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                p.Add(new ParametrosSql("@tipoDocumento", tipoDocumento));
                sql += "   AND tbVendas_Guias_Linhas.teGuia_Tipo = @tipoDocumento";
                sqlCount += "   AND tbVendas_Guias_Linhas.teGuia_Tipo = @tipoDocumento";
            }
            // Matches the guide number exactly; values below 1 leave it unfiltered.
            if (numeroDocumento >= 1)
            {
                sql += string.Format($" AND tbVendas_Guias_Linhas.inGuia_Numero = {numeroDocumento}");
                sqlCount += string.Format($" AND tbVendas_Guias_Linhas.inGuia_Numero = {numeroDocumento}");
            }
            if (idCliente > 0)
            {
                sql += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
                sqlCount += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
            }
            if (dataEmissao != DateTime.MinValue)
            {
                sql += " AND tbVendas_Guias_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sqlCount += " AND tbVendas_Guias_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            // Same 1-based paging and count-first order as in DevolveRegistos, ordered by the
            // guide line's inCodigo.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var pag = pagina * numeroRegistos;
                sql += string.Format($" ORDER BY tbVendas_Guias_Linhas.inCodigo ASC OFFSET {pag} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
                totalRegistos = int.Parse(coneccao.GetRegistos(sqlCount, p).Tables[0].Rows[0].ItemArray[0].ToString());
                sql = sql.Replace("@paginado", $"0 Total");
            }
            else
            {
                totalRegistos = 0;
            }

            var tabela = coneccao.GetRegistos(sql, p).Tables[0];
            List<tbWeb_DDocumentosLinhas_Model> retorno = (from DataRow tabela1 in tabela.AsEnumerable() select new tbWeb_DDocumentosLinhas_Model(tabela1)).ToList();
            return retorno;
        }

        /// <summary>
        /// Obter registos
        /// </summary>
        public List<tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Encomendas(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Same flow again over order lines, with teEncomenda_Tipo and inEncomenda_Numero as
            // the type and number used in the header join and every filter.
            List<ParametrosSql> p = new List<ParametrosSql>();
            string sql = "";
            sql += " SELECT";
            sql += "       isnull(tbVendas_Encomendas_Linhas.inCodigo, '') Linha ";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.teEncomenda_Tipo, '') TipoDocumento ";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.inEncomenda_Numero, 0) NumeroDocumento ";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.teReferencia, '') Referencia";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.teDescricao, '') Descricao";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.nuQuantidade, 0) Quantidade ";
            sql += "      ,isnull(tbVendas_Encomendas_Linhas.dhData,  GETDATE()) DataEmissao ";
            sql += " FROM tbVendas_Encomendas_Linhas (nolock) ";
            // Links each order line to the sales header with the same type and number, so the
            // entity filter works on orders too.
            sql += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Encomendas_Linhas.teEncomenda_Tipo  = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Encomendas_Linhas.inEncomenda_Numero = VendasCabecalhos.inDocumento_Numero";
            sql += "       inner join tbArtigos Artigos on tbVendas_Encomendas_Linhas.inArtigo = Artigos.inNumero";
            sql += " WHERE tbVendas_Encomendas_Linhas.inEncomenda_Numero > 0 AND tbVendas_Encomendas_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Encomendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Encomendas_Linhas.inArtigo > 0 ";

            // Must mirror the select's FROM, joins and WHERE so totalRegistos counts the same
            // rows.
            string sqlCount = $@"Select Count(*) from tbVendas_Encomendas_Linhas  (nolock)";
            sqlCount += "       left join tbVendas_Cabecalhos VendasCabecalhos on tbVendas_Encomendas_Linhas.teEncomenda_Tipo = VendasCabecalhos.teDocumento_Tipo AND tbVendas_Encomendas_Linhas.inEncomenda_Numero = VendasCabecalhos.inDocumento_Numero";
            sqlCount += "       inner join tbArtigos Artigos on tbVendas_Encomendas_Linhas.inArtigo = Artigos.inNumero";
            sqlCount += " WHERE tbVendas_Encomendas_Linhas.inEncomenda_Numero > 0 AND tbVendas_Encomendas_Linhas.loStock = 0 AND Artigos.loServico_Interno = 0 AND Artigos.loServico_Externo = 0 AND tbVendas_Encomendas_Linhas.nuDesconto_Linha_Primeiro_Percentagem != 0.01 AND tbVendas_Encomendas_Linhas.inArtigo > 0 ";

            string s = "";
            // Builds the IN list on teEncomenda_Tipo with one parameter per type, as in the other
            // two methods.
            if (tipoDocumentos.Any())
            {
                s += " AND tbVendas_Encomendas_Linhas.teEncomenda_Tipo IN (";
                int i = 0;
                foreach (var item in tipoDocumentos)
                {
                    s += "@listaTipo" + i + ",";
                    p.Add(new ParametrosSql("@listaTipo" + i, item));
                    i++;
                }
                sql += s.Substring(0, s.Length - 1) + ") ";
                sqlCount += s.Substring(0, s.Length - 1) + ") ";
            }
            if (!string.IsNullOrEmpty(pesquisa))
            {
                p.Add(new ParametrosSql("@pesquisa", pesquisa));
                sql += "   AND (tbVendas_Encomendas_Linhas.teReferencia like '%' + @pesquisa + '%' OR tbVendas_Encomendas_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
                sqlCount += "   AND (tbVendas_Encomendas_Linhas.teReferencia like '%' + @pesquisa + '%' OR tbVendas_Encomendas_Linhas.teDescricao like '%' + @pesquisa + '%' OR Artigos.teCodigo_Barras like '%' + @pesquisa + '%' OR Artigos.teReferencia_Primeira like '%' + @pesquisa + '%' OR Artigos.teReferencia_Segunda like '%' + @pesquisa + '%')";
            }
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                p.Add(new ParametrosSql("@tipoDocumento", tipoDocumento));
                sql += "   AND tbVendas_Encomendas_Linhas.teEncomenda_Tipo = @tipoDocumento";
                sqlCount += "   AND tbVendas_Encomendas_Linhas.teEncomenda_Tipo = @tipoDocumento";
            }
            if (numeroDocumento >= 1)
            {
                sql += string.Format($" AND tbVendas_Encomendas_Linhas.inEncomenda_Numero = {numeroDocumento}");
                sqlCount += string.Format($" AND tbVendas_Encomendas_Linhas.inEncomenda_Numero = {numeroDocumento}");
            }
            if (idCliente > 0)
            {
                sql += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
                sqlCount += string.Format($" AND VendasCabecalhos.inEntidade = {idCliente}");
            }
            if (dataEmissao != DateTime.MinValue)
            {
                sql += " AND tbVendas_Encomendas_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sqlCount += " AND tbVendas_Encomendas_Linhas.dhData >= '" + dataEmissao.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            // Pages by the order line's inCodigo; for example pagina 1 and numeroRegistos 50 give
            // OFFSET 0 ROWS FETCH NEXT 50 ROWS ONLY.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var pag = pagina * numeroRegistos;
                sql += string.Format($" ORDER BY tbVendas_Encomendas_Linhas.inCodigo ASC OFFSET {pag} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
                totalRegistos = int.Parse(coneccao.GetRegistos(sqlCount, p).Tables[0].Rows[0].ItemArray[0].ToString());
                sql = sql.Replace("@paginado", $"0 Total");
            }
            else
            {
                totalRegistos = 0;
            }

            var tabela = coneccao.GetRegistos(sql, p).Tables[0];
            List<tbWeb_DDocumentosLinhas_Model> retorno = (from DataRow tabela1 in tabela.AsEnumerable() select new tbWeb_DDocumentosLinhas_Model(tabela1)).ToList();
            return retorno;
        }

        #endregion
    }
}
