/*
 * Builds and runs the SQL for vehicle, article, tax-band and extras lookups, and for updates to
 * order lines, guide lines and proposal state. All of it goes through one Connection made from the
 * database name. Each lookup reads a SQL text file through QueryPrincipal and replaces every
 * placeholder token with either a filter clause or an empty string, collecting the matching
 * parameters as it goes. It then maps the first returned table to model objects row by row.
 * Optional paging appends OFFSET/FETCH and fills the @paginado token with a total-count column.
 * The update methods build fixed statements and report the outcome through a bool and an out
 * message.
 */
using static Dal.Connection;
using Model.Solrovo;
using Model.Viaturas;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Viaturas
{
    public class Viaturas_Dal
    {
        /// <summary>
        /// Shared by every method of this instance and created once from the database name passed
        /// to the constructor.
        /// </summary>
        private Connection coneccao;

        public Viaturas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the given file as the SQL to run. Every lookup method starts
        /// from this text and then rewrites its placeholder tokens.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();

            StreamReader sr = new StreamReader(ficheiro);

            sb.Append(sr.ReadToEnd());

            sr.Close();

            return sb.ToString();
        }

        public List<Viaturas_Model> DevolveRegistos(string matricula, int inEstado, bool stock, int inArtigo, int inMarca, int inModelo, string teChassi, string teCilindrada, string teTipo,
            string teCombustivel, decimal? moPrecoInicial, decimal? moPrecoFinal, int pagina, int registosPPagina, int byFilial, string ficheiro)
        {
            string condicao = "";
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inEstado > 0)
            {
                condicao = " AND tbViaturas.inEstado = @byEstado";
                query = query.Replace("@byEstado", condicao);
                parametrosSql.Add(new ParametrosSql("@byEstado", inEstado));
            }
            else
            {
                query = query.Replace("@byEstado", "");
            }


            if (!string.IsNullOrEmpty(matricula))
            {
                condicao = " AND tbViaturas.teMatricula = @teMatricula";
                query = query.Replace("@teMatricula", condicao);
                parametrosSql.Add(new ParametrosSql("@teMatricula", matricula));
            }
            else
            {
                query = query.Replace("@teMatricula", "");
            }

            // The stock filter compares against a constant, so it adds no parameter.
            if (stock)
            {
                condicao = " AND tbArtigos.nuStock_Real > 0";
                query = query.Replace("@stock", condicao);
            }
            else
            {
                query = query.Replace("@stock", "");
            }

            if (inArtigo > 0)
            {
                condicao = " AND tbViaturas.inArtigo = @inArtigo";
                query = query.Replace("@inArtigo", condicao);
                parametrosSql.Add(new ParametrosSql("@inArtigo", inArtigo));
            }
            else
            {
                query = query.Replace("@inArtigo", "");
            }


            if (inMarca > 0)
            {
                condicao = " AND tbViaturas.inMarca = @inMarca";
                query = query.Replace("@inMarca", condicao);
                parametrosSql.Add(new ParametrosSql("@inMarca", inMarca));
            }
            else
            {
                query = query.Replace("@inMarca", "");
            }


            if (inModelo > 0)
            {
                condicao = " AND tbViaturas.inModelo = @inModelo";
                query = query.Replace("@inModelo", condicao);
                parametrosSql.Add(new ParametrosSql("@inModelo", inModelo));
            }
            else
            {
                query = query.Replace("@inModelo", "");
            }

            // The chassis filter is a substring match, so 'AB1' matches any chassis that contains
            // it anywhere.
            if (!string.IsNullOrEmpty(teChassi))
            {
                condicao = " AND tbViaturas.teChassi LIKE '%'+@teChassi+'%' ";
                query = query.Replace("@teChassi", condicao);
                parametrosSql.Add(new ParametrosSql("@teChassi", teChassi));
            }
            else
            {
                query = query.Replace("@teChassi", "");
            }

            if (!string.IsNullOrEmpty(teCilindrada))
            {
                condicao = " AND tbViaturas.teCilindrada = @teCilindrada ";
                query = query.Replace("@teCilindrada", condicao);
                parametrosSql.Add(new ParametrosSql("@teCilindrada", teCilindrada));
            }
            else
            {
                query = query.Replace("@teCilindrada", "");
            }

            if (!string.IsNullOrEmpty(teTipo))
            {
                condicao = " AND tbViaturas.teTipo = @teTipo ";
                query = query.Replace("@teTipo", condicao);
                parametrosSql.Add(new ParametrosSql("@teTipo", teTipo));
            }
            else
            {
                query = query.Replace("@teTipo", "");
            }

            if (!string.IsNullOrEmpty(teCombustivel))
            {
                condicao = " AND tbViaturas.teCombustivel = @teCombustivel ";
                query = query.Replace("@teCombustivel", condicao);
                parametrosSql.Add(new ParametrosSql("@teCombustivel", teCombustivel));
            }
            else
            {
                query = query.Replace("@teCombustivel", "");
            }

            // The single @moFiltroPreco token takes one of four forms, and only the bounds that
            // are given get bound as parameters. Both bounds are inclusive, so 10000 and 15000
            // keep prices from 10000 to 15000.
            if (moPrecoInicial != null && moPrecoFinal != null)
            {
                condicao = " AND tbArtigos.moPreco_Venda >= @moPrecoInicial AND  tbArtigos.moPreco_Venda <= @moPrecoFinal";
                query = query.Replace("@moFiltroPreco", condicao);
                parametrosSql.Add(new ParametrosSql("@moPrecoInicial", moPrecoInicial));
                parametrosSql.Add(new ParametrosSql("@moPrecoFinal", moPrecoFinal));
            }
            else if (moPrecoInicial != null && moPrecoFinal == null)
            {
                condicao = " AND tbArtigos.moPreco_Venda >= @moPrecoInicial";
                query = query.Replace("@moFiltroPreco", condicao);
                parametrosSql.Add(new ParametrosSql("@moPrecoInicial", moPrecoInicial));
            }
            else if (moPrecoInicial == null && moPrecoFinal != null)
            {
                // With only an upper bound, the clause also requires a price of zero or more, so
                // negative prices are left out in this case only.
                condicao = " AND tbArtigos.moPreco_Venda >= 0 and tbArtigos.moPreco_Venda <= @moPrecoFinal";
                query = query.Replace("@moFiltroPreco", condicao);
                parametrosSql.Add(new ParametrosSql("@moPrecoFinal", moPrecoFinal));
            }
            else
            {
                query = query.Replace("@moFiltroPreco", "");
            }


            // A branch of zero or below adds no branch filter, so vehicles of every branch are
            // returned.
            if (byFilial > 0)
            {
                condicao = " AND tbViaturas.byFilial = @byFilial";
                query = query.Replace("@byFilial", condicao);
                parametrosSql.Add(new ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }

            // Pages are counted from 1. Page 3 with 20 per page becomes index 2 and start row 40,
            // and fetches rows 41 to 60. The OFFSET/FETCH text is appended to the end of the
            // file's query, and SQL Server accepts it only after an ORDER BY, so the file's query
            // has to end in one. A page or page size of zero or below skips paging and returns all
            // rows.
            if (pagina > 0 && registosPPagina > 0)
            {
                pagina--;

                int linhaInicial = pagina * registosPPagina;

                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhaInicial, registosPPagina);
                // COUNT(*) OVER() is computed before OFFSET/FETCH, so every returned row carries
                // the total number of matches across all pages.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Keeps a column named Total, always 0, so the result has the same shape as in the
                // paged case.
                query = query.Replace("@paginado", "0 Total");
            }

            // Only the first table of the result is read. Each row is passed to the model's
            // constructor, and the list is empty when no row matches.
            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Viaturas.Viaturas_Model(tabela)).ToList();
            return result;

        }

        public List<ViaturasArtigos_Model> DevolveRegistos_Artigos(string teReferencia, int inArtigo, bool stock, int inArtigoDiversos, int? pagina, int? numeroRegistos, int? inMarca, int? inModelo, string ficheiro)
        {
            string condicao = "";
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();

            string query = QueryPrincipal(ficheiro);

            if (stock)
            {
                condicao = " AND tbArtigos.nuStock_Real > 0";
                query = query.Replace("@stock", condicao);
            }
            else
            {
                query = query.Replace("@stock", "");
            }

            if (!string.IsNullOrEmpty(teReferencia))
            {
                // Substring match on the reference, so '123' matches 'AB1234'.
                condicao = "   AND tbArtigos.teReferencia LIKE '%'+@teReferencia+'%'";
                query = query.Replace("@Referencia", condicao);
                parametrosSql.Add(new ParametrosSql("@teReferencia", teReferencia));
            }
            else
            {
                query = query.Replace("@Referencia", "");
            }

            // This clause starts with OR rather than AND, so it lets rows whose article number
            // equals the given value through in addition to the other conditions. How far it
            // reaches depends on where the token and any parentheses sit in the file.
            if (inArtigoDiversos > 0)
            {
                condicao = " OR tbArtigos.inNumero = @inArtigoDiversos";
                query = query.Replace("@inArtigoDiversos", condicao);
                parametrosSql.Add(new ParametrosSql("@inArtigoDiversos", inArtigoDiversos));
            }
            else
            {
                query = query.Replace("@inArtigoDiversos", "");
            }

            if (inArtigo > 0)
            {
                condicao = " AND tbArtigos.inNumero = @inArtigoPesq";
                query = query.Replace("@inArtigoPesq", condicao);
                parametrosSql.Add(new ParametrosSql("@inArtigoPesq", inArtigo));
            }
            else
            {
                query = query.Replace("@inArtigoPesq", "");
            }

            // The nullable marca and modelo filters are on only when a value is given and it is
            // above zero; a null value compares as false here.
            if (inMarca != null && inMarca > 0)
            {
                condicao = " AND tbViaturas.inMarca = @inMarca";
                query = query.Replace("@inMarca", condicao);
                parametrosSql.Add(new ParametrosSql("@inMarca", inMarca));
            }
            else
            {
                query = query.Replace("@inMarca", "");
            }

            if (inModelo != null && inModelo > 0)
            {
                condicao = " AND tbViaturas.inModelo = @inModelo";
                query = query.Replace("@inModelo", condicao);
                parametrosSql.Add(new ParametrosSql("@inModelo", inModelo));
            }
            else
            {
                query = query.Replace("@inModelo", "");
            }


            // Same 1-based paging as DevolveRegistos, but with both values nullable. A null or
            // non-positive page or page size returns every row; page 2 with 50 per page starts at
            // row 50.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina--;

                int linhaInicial = (int)pagina * (int)numeroRegistos;

                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhaInicial, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Viaturas.ViaturasArtigos_Model(tabela)).ToList();
            return result;
        }

        /// <summary>
        /// Looks up displacement bands for the ISV article, optionally restricted by article and by
        /// a displacement ceiling.
        /// </summary>
        public List<ArtigosISV_Model> DevolveRegistos_Artigosisv(int inArtigoISV, int? cilindrada, string ficheiro)
        {
            string condicao = "";
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inArtigoISV > 0)
            {
                condicao = " AND tbViaturas_Cilindradas.inArtigo = @inArtigoISV";
                query = query.Replace("@inArtigoISV", condicao);
                parametrosSql.Add(new ParametrosSql("@inArtigoISV", inArtigoISV));
            }
            else
            {
                query = query.Replace("@inArtigoISV", "");
            }

            // The ceiling compares the band description cast to an integer, so 1600 keeps bands
            // described 1000 or 1600 but not 1800. The clause carries its own ORDER BY, so the
            // @cilindrada token has to be the last part of the query; when cilindrada is null, no
            // ordering is added. A value of 0 is still applied as a ceiling, since only null turns
            // the filter off.
            if (cilindrada != null)
            {
                condicao = " AND CAST(tbViaturas_Cilindradas.teDescricao AS INT) <= @cilindrada ORDER BY teCilindrada";
                query = query.Replace("@cilindrada", condicao);
                parametrosSql.Add(new ParametrosSql("@cilindrada", cilindrada));
            }
            else
            {
                query = query.Replace("@cilindrada", "");
            }


            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Viaturas.ArtigosISV_Model(tabela)).ToList();
            return result;
        }

        /// <summary>
        /// Mirrors DevolveRegistos_Artigosisv but filters on the inArtigo_IUC column, with its own
        /// token and parameter names.
        /// </summary>
        public List<ArtigosIUC_Model> DevolveRegistos_ArtigosIUC(int inArtigoIUC, int? cilindrada, string ficheiro)
        {
            string condicao = "";
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inArtigoIUC > 0)
            {
                condicao = " AND tbViaturas_Cilindradas.inArtigo_IUC = @inArtigoIUC";
                query = query.Replace("@inArtigoIUC", condicao);
                parametrosSql.Add(new ParametrosSql("@inArtigoIUC", inArtigoIUC));
            }
            else
            {
                query = query.Replace("@inArtigoIUC", "");
            }

            // Same integer ceiling and trailing ORDER BY as the ISV lookup, with the same rule
            // that a null cilindrada adds no ordering.
            if (cilindrada != null)
            {
                condicao = " AND CAST(tbViaturas_Cilindradas.teDescricao AS INT) <= @cilindrada ORDER BY teCilindrada";
                query = query.Replace("@cilindrada", condicao);
                parametrosSql.Add(new ParametrosSql("@cilindrada", cilindrada));
            }
            else
            {
                query = query.Replace("@cilindrada", "");
            }


            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Viaturas.ArtigosIUC_Model(tabela)).ToList();
            return result;
        }

        /// <summary>
        /// Searches extras by reference, either as a space-insensitive substring or as an exact
        /// match, with optional 1-based paging.
        /// </summary>
        public List<ArtigosExtras_Model> DevolveRegistos_Extras(string referencia, bool? referenciaContida, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string condicao = "";
            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);


            if (!string.IsNullOrEmpty(referencia))
            {
                // Every space is stripped from the search text before either match, so 'AB 12' is
                // searched as 'AB12'. Trim then drops any other surrounding whitespace, such as
                // tabs.
                referencia = referencia.Replace(" ", "").Trim();
                // Only an explicit true selects the substring form; null and false both give the
                // exact match.
                if (referenciaContida != null && referenciaContida == true)
                {
                    // The column's spaces are removed too, so 'AB12' matches a stored 'X AB 12 Y'
                    // as well as 'AB12'.
                    condicao = "   AND REPLACE(tbArtigos.teReferencia, ' ','') LIKE '%'+@teReferencia+'%'";
                    query = query.Replace("@teReferencia", condicao);
                    parametrosSql.Add(new ParametrosSql("@teReferencia", referencia));
                }
                else
                {

                    // The exact form compares against the raw column, so it matches only stored
                    // references that have no spaces where the search text had them.
                    condicao = "   AND (tbArtigos.teReferencia =@teReferencia)  ";
                    query = query.Replace("@teReferencia", condicao);
                    parametrosSql.Add(new ParametrosSql("@teReferencia", referencia));
                }
            }
            else
            {
                query = query.Replace("@teReferencia", "");
            }



            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina--;

                int linhaInicial = (int)pagina * (int)numeroRegistos;

                // Unlike the other lookups, paging here supplies its own ORDER BY, shortest
                // reference first, so the file's query must not end in one. Without paging the
                // appended clause is absent, and no order is imposed here.
                query += string.Format(" ORDER BY LEN(tbArtigos.teReferencia) OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linhaInicial, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            var result = coneccao.GetRegistos(query, parametrosSql).Tables[0].AsEnumerable().Select(tabela => new Model.Viaturas.ArtigosExtras_Model(tabela)).ToList();
            return result;
        }

        /// <summary>
        /// Deletes an order line when asked to and its quantity is zero; otherwise it overwrites
        /// the line's quantity, guide link and flags. The line is found by inCodigo in both cases.
        /// The result is true with 'OK', or false with the message of any exception raised by the
        /// database call.
        /// </summary>
        public bool Vendas_Encomendas_AlteraLinha(Model.Gestoc.tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();

            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();

            // Both conditions are needed: when apagaSeQuantidadeZero is false, a zero quantity is
            // saved by the UPDATE instead.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                sb.Append("DELETE FROM tbVendas_Encomendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // The fragments are appended with no line breaks, so the leading spaces and tabs
                // in each one are what keep the SQL keywords and column names apart.
                sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
                sb.Append("      SET");
                sb.Append("\t\t     [nuQuantidade] = @nuQuantidade");
                sb.Append("\t\t     ,[inGuia_Codigo] = @inGuia_Codigo");
                sb.Append("\t\t     ,[inGuia_Numero] = @inGuia_Numero");
                sb.Append("\t\t     ,[teGuia_Tipo] = @teGuia_Tipo");
                sb.Append("\t\t     ,[loIntegrado] = @loIntegrado");
                sb.Append("\t\t     ,[loGuia_Saida] = @loGuia_Saida");
                sb.Append("\t\t     ,[loStock] = @loStock");
                sb.Append("\t\tWHERE inCodigo = @inCodigo");


                // Values are passed as their text forms, and the database converts them to the
                // column types.
                parametrosSql.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                parametrosSql.Add(new ParametrosSql("@inGuia_Codigo", modelo.inGuia_Codigo.ToString()));
                parametrosSql.Add(new ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero.ToString()));
                parametrosSql.Add(new ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                parametrosSql.Add(new ParametrosSql("@loIntegrado", modelo.loIntegrado.ToString()));
                parametrosSql.Add(new ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida.ToString()));
                parametrosSql.Add(new ParametrosSql("@loStock", modelo.loStock.ToString()));
            }

            // Added in both branches because the DELETE and the UPDATE both select the row by
            // @inCodigo.
            parametrosSql.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(sb.ToString(), parametrosSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same delete-or-update rule as Vendas_Encomendas_AlteraLinha, applied to guide lines.
        /// </summary>
        public bool Vendas_Guias_AlteraLinha(Model.Gestoc.tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();

            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();

            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                sb.Append("DELETE FROM tbVendas_Guias_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                sb.Append("UPDATE [tbVendas_Guias_Linhas]");
                sb.Append("      SET");
                sb.Append("\t\t     [nuQuantidade] = @nuQuantidade");
                // The table's inGuia_Codigo, inGuia_Numero and teGuia_Tipo columns are filled from
                // the model's inDocumento_Codigo, inDocumento_Numero and teDocumento_Tipo, through
                // parameters named after the model.
                sb.Append("\t\t     ,[inGuia_Codigo] = @inDocumento_Codigo");
                sb.Append("\t\t     ,[inGuia_Numero] = @inDocumento_Numero");
                sb.Append("\t\t     ,[teGuia_Tipo] = @teDocumento_Tipo");
                sb.Append("\t\t     ,[loIntegrado] = @loIntegrado");
                sb.Append("\t\t     ,[loDocumento_Saida] = @loDocumento_Saida");
                sb.Append("\t\t     ,[loStock] = @loStock");
                sb.Append("\t\tWHERE inCodigo = @inCodigo");


                parametrosSql.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                parametrosSql.Add(new ParametrosSql("@inDocumento_Codigo", modelo.inDocumento_Codigo.ToString()));
                parametrosSql.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
                parametrosSql.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                parametrosSql.Add(new ParametrosSql("@loIntegrado", modelo.loIntegrado.ToString()));
                parametrosSql.Add(new ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida.ToString()));
                parametrosSql.Add(new ParametrosSql("@loStock", modelo.loStock.ToString()));

            }

            parametrosSql.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(sb.ToString(), parametrosSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets inEstado on every proposal row with the given document number and type. Success
        /// means only that no exception was thrown, since the number of rows changed is not
        /// checked.
        /// </summary>
        public bool Proposta_AlteraEstado(Model.Gestoc.tbViatura_Propostas_Model modelo, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();

            List<ParametrosSql> parametrosSql = new List<ParametrosSql>();

          
            sb.Append("UPDATE [tbViatura_Propostas]");
            sb.Append("      SET");
            sb.Append("\t\t     [inEstado] = @inEstado");
            sb.Append("\t\tWHERE inDocumento_Numero = @inDocumento_Numero  AND  teDocumento_Tipo = @teDocumento_Tipo");


            // The numbers are passed as objects here rather than as the text forms used by the
            // line-update methods.
            parametrosSql.Add(new ParametrosSql("@inDocumento_Numero", (object)modelo.inDocumento_Numero));
            parametrosSql.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            parametrosSql.Add(new ParametrosSql("@inEstado", (object)modelo.inEstado));

            try
            {
                coneccao.SetExecuta(sb.ToString(), parametrosSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

    }
}
