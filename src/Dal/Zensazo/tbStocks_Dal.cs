/*
 * Reads and writes stock rows of the tbStocks table, each keyed by an article and a warehouse,
 * through one Connection built from the database name passed to the constructor. DevolveRegistos
 * loads a SQL template from a file through QueryPrincipal. It then swaps the @inArtigo and
 * @byArmazem tokens for a filter clause or for nothing, and turns each returned row into a
 * tbStocks_Model. NovoRegisto and AtualizaRegisto send all 22 columns of a model as parameters,
 * and ApagaStocksPeloArtigo deletes by article. None of the three write methods throws on a
 * database error: each catches the exception and reports it through its bool result and an out
 * message.
 */
using Model.Gestoc;
using System.Collections.Generic;
using System.Data;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbStocks_Dal
    {
        /// <summary>
        /// Created once in the constructor and reused by every query this instance runs.
        /// </summary>
        private Connection coneccao;

        public tbStocks_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path, unchanged. The caller then edits
        /// that text, so the file must hold the placeholder tokens that DevolveRegistos replaces.
        /// Nothing here catches errors, so a missing or unreadable file raises its exception
        /// straight to the caller of DevolveRegistos.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            Query.Append(sr.ReadToEnd());
            sr.Close();

            return Query.ToString();
        }

        public List<tbStocks_Model> DevolveRegistos(int inArtigo, int byArmazem, string ficheiro)
        {
            List<Connection.ParametrosSql> ParametrosCon = new List<Connection.ParametrosSql>();

            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));

            // StringBuilder.Replace changes every occurrence of the token. The inserted clause
            // keeps @inArtigo as a real SQL parameter, which the next line binds to the value.
            if (inArtigo > 0)
            {
                Query.Replace("@inArtigo", " AND tbStocks.inArtigo = @inArtigo");
                ParametrosCon.Add(new Connection.ParametrosSql("@inArtigo", inArtigo));
            }
            else
            {
                // The token must still be removed when there is no filter. Otherwise the SQL would
                // name a parameter that is never supplied.
                Query.Replace("@inArtigo", "");
            }

            if (byArmazem > 0)
            {
                Query.Replace("@byArmazem", " AND tbStocks.byArmazem = @byArmazem");
                ParametrosCon.Add(new Connection.ParametrosSql("@byArmazem", byArmazem));
            }
            else
            {
                Query.Replace("@byArmazem", "");
            }

            // Only the first table of the returned DataSet is used, so the template must put its
            // rows in its first result set.
            DataTable TabelaDados = coneccao.GetRegistos(Query.ToString(), ParametrosCon).Tables[0];

            // Each DataRow becomes one model through the model's row constructor, and no rows give
            // an empty list.
            return TabelaDados.AsEnumerable().Select(tabela => new tbStocks_Model(tabela)).ToList();
        }

        /// <summary>
        /// Novo registo
        /// </summary>
        /// <param name="modelo"> Modelo de dados </param>
        /// <param name="saiMensagem">Mensagem de erro, caso haja erro</param>
        /// <returns></returns>
        public bool NovoRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            // The column list and the VALUES list must stay in the same order and count, 22 each,
            // and every @name in VALUES needs a matching entry in listaParametros below. The
            // fragments are joined with no separator, so the leading spaces or tabs in each one
            // are what keep the SQL tokens apart.
            StringBuilder StrQuery = new StringBuilder();
            StrQuery.Append("INSERT INTO tbStocks");
            StrQuery.Append("      (");
            StrQuery.Append("           [inArtigo]");
            StrQuery.Append("\t\t    ,[byArmazem]");
            StrQuery.Append("          ,[nuStock]");
            StrQuery.Append("\t\t    ,[nuRequisicoes]");
            StrQuery.Append("\t\t    ,[nuFalta]");
            StrQuery.Append("\t\t    ,[nuPedidos]");
            StrQuery.Append("\t\t    ,[nuEncomendas]");
            StrQuery.Append("\t\t    ,[nuStock_Transito]");
            StrQuery.Append("\t\t    ,[nuStock_Minimo]");
            StrQuery.Append("\t\t    ,[dhData_Saida]");
            StrQuery.Append("\t\t    ,[nuAcerto_Stock_Real]");
            StrQuery.Append("\t\t    ,[teLocalizacao]");
            StrQuery.Append("\t\t    ,[nuPreEncomendas_Fornecedor_Quantidade]");
            StrQuery.Append("\t\t    ,[inPreEncomendas_Fornecedor_Codigo]");
            StrQuery.Append("\t\t    ,[moPreEncomendas_Fornecedor_Preco]");
            StrQuery.Append("\t\t    ,[nuPreEncomendas_Fornecedor_Desconto]");
            StrQuery.Append("\t\t    ,[tePreEncomendas_Fornecedor_Referencia]");
            StrQuery.Append("\t\t    ,[nuPreEncomendas_Cliente_Quantidade]");
            StrQuery.Append("\t\t    ,[inPreEncomendas_Cliente_Codigo]");
            StrQuery.Append("\t\t    ,[moPreEncomendas_Cliente_Preco]");
            StrQuery.Append("\t\t    ,[nuPreEncomendas_Cliente_Desconto]");
            StrQuery.Append("\t\t    ,[nuStock_Maximo]");
            StrQuery.Append("\t\t)");
            StrQuery.Append("      VALUES");
            StrQuery.Append("         (");
            StrQuery.Append("\t\t        @inArtigo");
            StrQuery.Append("\t\t       ,@byArmazem");
            StrQuery.Append("\t\t       ,@nuStock");
            StrQuery.Append("             ,@nuRequisicoes");
            StrQuery.Append("             ,@nuFalta");
            StrQuery.Append("             ,@nuPedidos");
            StrQuery.Append("             ,@nuEncomendas");
            StrQuery.Append("             ,@nuStock_Transito");
            StrQuery.Append("             ,@nuStock_Minimo");
            StrQuery.Append("             ,@dhData_Saida");
            StrQuery.Append("             ,@nuAcerto_Stock_Real");
            StrQuery.Append("             ,@teLocalizacao");
            StrQuery.Append("             ,@nuPreEncomendas_Fornecedor_Quantidade");
            StrQuery.Append("             ,@inPreEncomendas_Fornecedor_Codigo");
            StrQuery.Append("             ,@moPreEncomendas_Fornecedor_Preco");
            StrQuery.Append("             ,@nuPreEncomendas_Fornecedor_Desconto");
            StrQuery.Append("             ,@tePreEncomendas_Fornecedor_Referencia");
            StrQuery.Append("             ,@nuPreEncomendas_Cliente_Quantidade");
            StrQuery.Append("             ,@inPreEncomendas_Cliente_Codigo");
            StrQuery.Append("             ,@moPreEncomendas_Cliente_Preco");
            StrQuery.Append("             ,@nuPreEncomendas_Cliente_Desconto");
            StrQuery.Append("             ,@nuStock_Maximo");
            StrQuery.Append("         )");
            // Runs in the same command right after the INSERT, with the table name as its only
            // argument. It follows the closing parenthesis directly, and the parenthesis alone
            // separates the two statements.
            StrQuery.Append("EXEC WebTrataCamposNulls 'tbStocks'");

            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();
            // inArtigo, byArmazem and inPreEncomendas_Cliente_Codigo are passed as their
            // ToString() text, while every other value is passed as it is. AtualizaRegisto passes
            // the same three values without conversion.
            listaParametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo.ToString()));
            listaParametros.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem.ToString()));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock", modelo.nuStock));
            listaParametros.Add(new Connection.ParametrosSql("@nuRequisicoes", modelo.nuRequisicoes));
            listaParametros.Add(new Connection.ParametrosSql("@nuFalta", modelo.nuFalta));
            listaParametros.Add(new Connection.ParametrosSql("@nuPedidos", modelo.nuPedidos));
            listaParametros.Add(new Connection.ParametrosSql("@nuEncomendas", modelo.nuEncomendas));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Transito", modelo.nuStock_Transito));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Minimo", modelo.nuStock_Minimo));
            listaParametros.Add(new Connection.ParametrosSql("@dhData_Saida", modelo.dhData_Saida));
            listaParametros.Add(new Connection.ParametrosSql("@nuAcerto_Stock_Real", modelo.nuAcerto_Stock_Real));
            listaParametros.Add(new Connection.ParametrosSql("@teLocalizacao", modelo.teLocalizacao));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Fornecedor_Quantidade", modelo.nuPreEncomendas_Fornecedor_Quantidade));
            listaParametros.Add(new Connection.ParametrosSql("@inPreEncomendas_Fornecedor_Codigo", modelo.inPreEncomendas_Fornecedor_Codigo));
            listaParametros.Add(new Connection.ParametrosSql("@moPreEncomendas_Fornecedor_Preco", modelo.moPreEncomendas_Fornecedor_Preco));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Fornecedor_Desconto", modelo.nuPreEncomendas_Fornecedor_Desconto));
            listaParametros.Add(new Connection.ParametrosSql("@tePreEncomendas_Fornecedor_Referencia", modelo.tePreEncomendas_Fornecedor_Referencia));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Cliente_Quantidade", modelo.nuPreEncomendas_Cliente_Quantidade));
            listaParametros.Add(new Connection.ParametrosSql("@inPreEncomendas_Cliente_Codigo", modelo.inPreEncomendas_Cliente_Codigo.ToString()));
            listaParametros.Add(new Connection.ParametrosSql("@moPreEncomendas_Cliente_Preco", modelo.moPreEncomendas_Cliente_Preco));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Cliente_Desconto", modelo.nuPreEncomendas_Cliente_Desconto));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Maximo", modelo.nuStock_Maximo));



            // On success saiMensagem is "OK". On any exception it is "Erro - " followed by the
            // exception message. The bool always matches the message.
            try
            {
                coneccao.SetExecuta(StrQuery.ToString(), listaParametros);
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
        /// Atualiza um registo
        /// </summary>
        /// <param name="modelo"> Modelo de dados </param>
        /// <param name="saiMensagem">Mensagem de erro, caso haja erro</param>
        /// <returns></returns>
        public bool AtualizaRegisto(tbStocks_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            // Rewrites all 22 columns of the row found by the article and warehouse pair in the
            // WHERE clause, so any field left unset on the model overwrites the stored value.
            // inArtigo and byArmazem also appear in SET, but they get the same values the WHERE
            // matched, so the key does not change.
            StringBuilder StrQuery = new StringBuilder();
            StrQuery.Append("UPDATE tbStocks");
            StrQuery.Append("      SET");
            StrQuery.Append("\t\t     inArtigo = @inArtigo");
            StrQuery.Append("          ,byArmazem = @byArmazem");
            StrQuery.Append("\t\t    ,nuStock = @nuStock");
            StrQuery.Append("\t\t    ,nuRequisicoes = @nuRequisicoes");
            StrQuery.Append("\t\t    ,nuFalta = @nuFalta");
            StrQuery.Append("\t\t    ,nuPedidos = @nuPedidos");
            StrQuery.Append("\t\t    ,nuEncomendas = @nuEncomendas");
            StrQuery.Append("\t\t    ,nuStock_Transito = @nuStock_Transito");
            StrQuery.Append("\t\t    ,nuStock_Minimo = @nuStock_Minimo");
            StrQuery.Append("\t\t    ,dhData_Saida = @dhData_Saida");
            StrQuery.Append("\t\t    ,nuAcerto_Stock_Real = @nuAcerto_Stock_Real");
            StrQuery.Append("\t\t    ,teLocalizacao = @teLocalizacao");
            StrQuery.Append("\t\t    ,nuPreEncomendas_Fornecedor_Quantidade = @nuPreEncomendas_Fornecedor_Quantidade");
            StrQuery.Append("\t\t    ,inPreEncomendas_Fornecedor_Codigo = @inPreEncomendas_Fornecedor_Codigo");
            StrQuery.Append("\t\t    ,moPreEncomendas_Fornecedor_Preco = @moPreEncomendas_Fornecedor_Preco");
            StrQuery.Append("\t\t    ,nuPreEncomendas_Fornecedor_Desconto = @nuPreEncomendas_Fornecedor_Desconto");
            StrQuery.Append("\t\t    ,tePreEncomendas_Fornecedor_Referencia = @tePreEncomendas_Fornecedor_Referencia");
            StrQuery.Append("\t\t    ,nuPreEncomendas_Cliente_Quantidade = @nuPreEncomendas_Cliente_Quantidade");
            StrQuery.Append("\t\t    ,inPreEncomendas_Cliente_Codigo = @inPreEncomendas_Cliente_Codigo");
            StrQuery.Append("\t\t    ,moPreEncomendas_Cliente_Preco = @moPreEncomendas_Cliente_Preco");
            StrQuery.Append("\t\t    ,nuPreEncomendas_Cliente_Desconto = @nuPreEncomendas_Cliente_Desconto");
            StrQuery.Append("\t\t    ,nuStock_Maximo = @nuStock_Maximo");
            StrQuery.Append("      WHERE");
            // This pair is what identifies the row. Both parameters are bound once and used in SET
            // and in WHERE.
            StrQuery.Append("\t\t        inArtigo = @inArtigo  AND byArmazem = @byArmazem "); 

            // Every @name in the SET and WHERE text needs a matching entry in this list. The names
            // must match exactly, including the @ sign.
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();
            listaParametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
            listaParametros.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock", modelo.nuStock));
            listaParametros.Add(new Connection.ParametrosSql("@nuRequisicoes", modelo.nuRequisicoes));
            listaParametros.Add(new Connection.ParametrosSql("@nuFalta", modelo.nuFalta));
            listaParametros.Add(new Connection.ParametrosSql("@nuPedidos", modelo.nuPedidos));
            listaParametros.Add(new Connection.ParametrosSql("@nuEncomendas", modelo.nuEncomendas));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Transito", modelo.nuStock_Transito));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Minimo", modelo.nuStock_Minimo));
            listaParametros.Add(new Connection.ParametrosSql("@dhData_Saida", modelo.dhData_Saida));
            listaParametros.Add(new Connection.ParametrosSql("@nuAcerto_Stock_Real", modelo.nuAcerto_Stock_Real));
            listaParametros.Add(new Connection.ParametrosSql("@teLocalizacao", modelo.teLocalizacao));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Fornecedor_Quantidade", modelo.nuPreEncomendas_Fornecedor_Quantidade));
            listaParametros.Add(new Connection.ParametrosSql("@inPreEncomendas_Fornecedor_Codigo", modelo.inPreEncomendas_Fornecedor_Codigo));
            listaParametros.Add(new Connection.ParametrosSql("@moPreEncomendas_Fornecedor_Preco", modelo.moPreEncomendas_Fornecedor_Preco));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Fornecedor_Desconto", modelo.nuPreEncomendas_Fornecedor_Desconto));
            listaParametros.Add(new Connection.ParametrosSql("@tePreEncomendas_Fornecedor_Referencia", modelo.tePreEncomendas_Fornecedor_Referencia));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Cliente_Quantidade", modelo.nuPreEncomendas_Cliente_Quantidade));
            listaParametros.Add(new Connection.ParametrosSql("@inPreEncomendas_Cliente_Codigo", modelo.inPreEncomendas_Cliente_Codigo));
            listaParametros.Add(new Connection.ParametrosSql("@moPreEncomendas_Cliente_Preco", modelo.moPreEncomendas_Cliente_Preco));
            listaParametros.Add(new Connection.ParametrosSql("@nuPreEncomendas_Cliente_Desconto", modelo.nuPreEncomendas_Cliente_Desconto));
            listaParametros.Add(new Connection.ParametrosSql("@nuStock_Maximo", modelo.nuStock_Maximo));

          

            // Same result rule as NovoRegisto: true with "OK", or false with "Erro - " and the
            // exception message.
            try
            {
                coneccao.SetExecuta(StrQuery.ToString(), listaParametros);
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
        /// Apaga Stocks existentes na tabela, correspondentes ao Artigo em questão
        /// </summary>
        /// <param name="inArtigo">Identificador do artigo</param>
        /// <param name="saiMensagem">Mensagem de erro (algum existir)</param>
        /// <returns></returns>
        public bool ApagaStocksPeloArtigo(int inArtigo, out string saiMensagem)
        {
            // Removes the article's stock rows in every warehouse at once. An article with no
            // stock rows deletes nothing and still returns true.
            String QStr = "DELETE FROM tbStocks WHERE inArtigo=@inArtigo";
            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>();
            parms.Add(new Connection.ParametrosSql("@inArtigo", inArtigo));

            try
            {
                coneccao.SetExecuta(QStr.ToString(), parms);
                saiMensagem = "OK";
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
