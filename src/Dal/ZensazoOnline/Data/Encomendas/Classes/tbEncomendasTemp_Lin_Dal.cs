/*
 * Reads, inserts, updates and deletes order lines in tbEncomendasTemp_Lin, each line found by the
 * pair of its header id (IdEncomendasTemp_Cab) and its IdLinha. One Connection, made from the
 * database name passed to the constructor, runs every statement. DevolveRegistos reads its SELECT
 * from a file via QueryPrincipal and replaces marker words with optional conditions before running
 * it; NovaLinha, AlteraLinha and RemoveLinha build fixed parameterised statements. The three write
 * methods share one convention: true with saiMensagem 'OK' when execution succeeds, false with
 * 'Erro - ' plus the exception message when it throws, so callers must check the bool rather than
 * catch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Dal.GestocOnline.Data.Encomendas.Interfaces;
using Dal.GestocOnline.Model.Encomendas;

namespace Dal.ZensazoOnline.Data.Encomendas.Classes
{
    public class tbEncomendasTemp_Lin_Dal: ItbEncomendasTemp_Lin_Dal
    {
        #region Varibaveis
        /// <summary>
        /// Built once in the constructor and shared by every statement this instance runs.
        /// </summary>
        Connection coneccao;
        #endregion

        public tbEncomendasTemp_Lin_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path, used unchanged as the SQL
        /// template; the caller chooses the file, so the columns and base conditions of the query
        /// live there.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);

            sql.Append(sr.ReadToEnd());

            sr.Close();

            return sql.ToString();
        }

        public List<tbEncomendasTemp_Lin_Model> DevolveRegistos(int idCabecalho, int?[] idLinha, string ficheiro)
        {
            string sql = "";
            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();

            string strsql = QueryPrincipal(ficheiro);

            if (idCabecalho > 0)
            {
                // The header condition stays a named parameter, and its text also stays in sql, so
                // the @IdLinha marker below receives it a second time when both filters are used.
                sql += $"   AND IdEncomendasTemp_Cab= @IdCabecalho";
                strsql = strsql.Replace("@IdCabecalho", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@IdCabecalho", idCabecalho));
            }
            else
            {
                strsql = strsql.Replace("@IdCabecalho", "");
            }

            if (idLinha != null && idLinha.Length > 0)
            {
                // Line numbers go into the text itself, not as parameters: { 1, 2, 5 } gives
                // '1,2,5' and the clause '   AND IdLinha in (1,2,5) '. With idCabecalho 3 as well,
                // the @IdLinha marker becomes '   AND IdEncomendasTemp_Cab= @IdCabecalho   AND
                // IdLinha in (1,2,5) ', and only @IdCabecalho is bound as a parameter.
                var linhas = string.Join(",", idLinha);

                sql += $"   AND IdLinha in ({linhas}) ";
                strsql = strsql.Replace("@IdLinha", sql);
            }
            else
            {
                strsql = strsql.Replace("@IdLinha", "");
            }

            // Only the first table of the result is read, and every DataRow becomes one line model
            // through the model's constructor.
            var tabela = coneccao.GetRegistos(strsql, parametrosSql);
            var registos = tabela.Tables[0]
                .AsEnumerable().Select(tabelaCell =>
                {
                    return new tbEncomendasTemp_Lin_Model(tabelaCell);
                }).ToList();

            return registos;
        }

        /// <summary>
        /// Every column, IdLinha included, is taken straight from the model; no line number is
        /// computed or read back here, so the caller picks it. AlteraLinha and RemoveLinha match on
        /// header id and IdLinha alone, so two lines sharing that pair would be updated and deleted
        /// together.
        /// </summary>
        public bool NovaLinha(tbEncomendasTemp_Lin_Model linhaModel, out string saiMensagem)
        {
            string sql = "";
            // The column list and the VALUES list are positional: a column added to one must be
            // added at the same place in the other and given a parameter below with the matching @
            // name.
            sql += $"INSERT INTO tbEncomendasTemp_Lin ";
            sql += $"( ";
            sql += $"    IdEncomendasTemp_Cab ";
            sql += $"    , IdLinha ";
            sql += $"    , IdProduto ";
            sql += $"    , IdProdutoAssociado ";
            sql += $"    , Referencia ";
            sql += $"    , Designacao ";
            sql += $"    , IdArmazem ";
            sql += $"    , Quantidade ";
            sql += $"    , PrecoUni ";
            sql += $"    , PrecoUniDescontado ";
            sql += $"    , PrecoUniComIva ";
            sql += $"    , DscCliente ";
            sql += $"    , TotalDscClienteUni ";
            sql += $"    , TotalDscCliente ";
            sql += $"    , DscPrimeiro ";
            sql += $"    , TotalPrimeiroDscUni ";
            sql += $"    , TotalPrimeiroDsc ";
            sql += $"    , DscSegundo ";
            sql += $"    , TotalDscSegundoUni ";
            sql += $"    , TotalDscSegundo ";
            sql += $"    , DscTerceiro ";
            sql += $"    , TotalDscTerceiroUni ";
            sql += $"    , TotalDscTerceiro ";
            sql += $"    , DscQuarto ";
            sql += $"    , TotalDscQuartoUni ";
            sql += $"    , TotalDscQuarto ";
            sql += $"    , DscQuinto ";
            sql += $"    , TotalDscQuintoUni ";
            sql += $"    , TotalDscQuinto ";
            sql += $"    , TotalIliquido ";
            sql += $"    , PercentagemDescontosLin ";
            sql += $"    , PercentagemDescontosTot ";
            sql += $"    , TotalDescontos ";
            sql += $"    , TotalLiquido ";
            sql += $"    , TaxaIva ";
            sql += $"    , TotalIvaUn ";
            sql += $"    , TotalIva ";
            sql += $"    , Total ";
            sql += $"    , Matricula ";
            sql += $"    , Peso ";
            sql += $"    , Referencia2 ";
            sql += $"    , Diversos ";
            sql += $"    , PrecoCompra ";
            sql += $"    , DescCompra ";
            sql += $") ";
            sql += $"VALUES ";
            sql += $"( ";
            sql += $"    @IdEncomendasTemp_Cab ";
            sql += $"    , @IdLinha ";
            sql += $"    , @IdProduto ";
            sql += $"    , @IdProdutoAssociado ";
            sql += $"    , @Referencia ";
            sql += $"    , @Designacao ";
            sql += $"    , @IdArmazem ";
            sql += $"    , @Quantidade ";
            sql += $"    , @PrecoUni ";
            sql += $"    , @PrecoUniDescontado ";
            sql += $"    , @PrecoUniComIva ";
            sql += $"    , @DscCliente ";
            sql += $"    , @TotalDscClienteUni ";
            sql += $"    , @TotalDscCliente ";
            sql += $"    , @DscPrimeiro ";
            sql += $"    , @TotalPrimeiroDscUni ";
            sql += $"    , @TotalPrimeiroDsc ";
            sql += $"    , @DscSegundo ";
            sql += $"    , @TotalDscSegundoUni ";
            sql += $"    , @TotalDscSegundo ";
            sql += $"    , @DscTerceiro ";
            sql += $"    , @TotalDscTerceiroUni ";
            sql += $"    , @TotalDscTerceiro ";
            sql += $"    , @DscQuarto ";
            sql += $"    , @TotalDscQuartoUni ";
            sql += $"    , @TotalDscQuarto ";
            sql += $"    , @DscQuinto ";
            sql += $"    , @TotalDscQuintoUni ";
            sql += $"    , @TotalDscQuinto ";
            sql += $"    , @TotalIliquido ";
            sql += $"    , @PercentagemDescontosLin ";
            sql += $"    , @PercentagemDescontosTot ";
            sql += $"    , @TotalDescontos ";
            sql += $"    , @TotalLiquido ";
            sql += $"    , @TaxaIva ";
            sql += $"    , @TotalIvaUn ";
            sql += $"    , @TotalIva ";
            sql += $"    , @Total ";
            sql += $"    , @Matricula ";
            sql += $"    , @Peso ";
            sql += $"    , @Referencia2 ";
            sql += $"    , @Diversos ";
            sql += $"    , @PrecoCompra ";
            sql += $"    , @DescCompra ";
            sql += $") ";

            // Model values are passed as they are, with no rounding or recalculation of discounts,
            // Iva or totals, so the caller supplies figures that already agree with each other.
            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();
            parametrosSql.Add(new Connection.ParametrosSql("@IdEncomendasTemp_Cab", linhaModel.IdEncomendasTemp_Cab));
            parametrosSql.Add(new Connection.ParametrosSql("@IdLinha", linhaModel.IdLinha));
            parametrosSql.Add(new Connection.ParametrosSql("@IdProduto", linhaModel.IdProduto));
            parametrosSql.Add(new Connection.ParametrosSql("@IdProdutoAssociado", linhaModel.IdProdutoAssociado));
            parametrosSql.Add(new Connection.ParametrosSql("@Referencia", linhaModel.Referencia));
            parametrosSql.Add(new Connection.ParametrosSql("@Designacao", linhaModel.Designacao));
            parametrosSql.Add(new Connection.ParametrosSql("@IdArmazem", linhaModel.IdArmazem));
            parametrosSql.Add(new Connection.ParametrosSql("@Quantidade", linhaModel.Quantidade));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUni", linhaModel.PrecoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUniDescontado", linhaModel.PrecoUniDescontado));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUniComIva", linhaModel.PrecoUniComIva));
            parametrosSql.Add(new Connection.ParametrosSql("@DscCliente", linhaModel.DscCliente));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscClienteUni", linhaModel.TotalDscClienteUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscCliente", linhaModel.TotalDscCliente));
            parametrosSql.Add(new Connection.ParametrosSql("@DscPrimeiro", linhaModel.DscPrimeiro));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalPrimeiroDscUni", linhaModel.TotalPrimeiroDscUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalPrimeiroDsc", linhaModel.TotalPrimeiroDsc));
            parametrosSql.Add(new Connection.ParametrosSql("@DscSegundo", linhaModel.DscSegundo));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscSegundoUni", linhaModel.TotalDscSegundoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscSegundo", linhaModel.TotalDscSegundo));
            parametrosSql.Add(new Connection.ParametrosSql("@DscTerceiro", linhaModel.DscTerceiro));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscTerceiroUni", linhaModel.TotalDscTerceiroUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscTerceiro", linhaModel.TotalDscTerceiro));
            parametrosSql.Add(new Connection.ParametrosSql("@DscQuarto", linhaModel.DscQuarto));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscQuartoUni", linhaModel.TotalDscQuartoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscQuarto", linhaModel.TotalDscQuarto));
            parametrosSql.Add(new Connection.ParametrosSql("@DscQuinto", linhaModel.DscQuinto));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscQuintoUni", linhaModel.TotalDscQuintoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscQuinto", linhaModel.TotalDscQuinto));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIliquido", linhaModel.TotalIliquido));
            parametrosSql.Add(new Connection.ParametrosSql("@PercentagemDescontosLin", linhaModel.PercentagemDescontosLin));
            parametrosSql.Add(new Connection.ParametrosSql("@PercentagemDescontosTot", linhaModel.PercentagemDescontosTot));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDescontos", linhaModel.TotalDescontos));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalLiquido", linhaModel.TotalLiquido));
            parametrosSql.Add(new Connection.ParametrosSql("@TaxaIva", linhaModel.TaxaIva));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIvaUn", linhaModel.TotalIvaUn));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIva", linhaModel.TotalIva));
            parametrosSql.Add(new Connection.ParametrosSql("@Total", linhaModel.Total));
            parametrosSql.Add(new Connection.ParametrosSql("@Matricula", linhaModel.Matricula));
            parametrosSql.Add(new Connection.ParametrosSql("@Peso", linhaModel.Peso));
            parametrosSql.Add(new Connection.ParametrosSql("@Referencia2", linhaModel.Referencia2));
            parametrosSql.Add(new Connection.ParametrosSql("@Diversos", linhaModel.Diversos));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoCompra", linhaModel.PrecoCompra));
            parametrosSql.Add(new Connection.ParametrosSql("@DescCompra", linhaModel.DescCompra));

            try
            {
                // The result of SetExecuta is not used; success means only that no exception was
                // thrown.
                coneccao.SetExecuta(sql.ToString(), parametrosSql);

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
        /// Deletes the line matched by header id and line number. Other lines keep their IdLinha
        /// values, since nothing renumbers them here, and the result is true also when no line
        /// matched.
        /// </summary>
        public bool RemoveLinha(int idCabecalho, int idLinha, out string saiMensagem)
        {
            string sql = "";
            sql += $"DELETE FROM tbEncomendasTemp_Lin ";
            sql += $"WHERE IdEncomendasTemp_Cab = @IdCabecalho AND IdLinha = @IdLinha";

            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();
            parametrosSql.Add(new Connection.ParametrosSql("@IdCabecalho", idCabecalho));
            parametrosSql.Add(new Connection.ParametrosSql("@IdLinha", idLinha));

            try
            {
                coneccao.SetExecuta(sql.ToString(), parametrosSql);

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
        /// Rewrites only quantity, the unit prices, the first and second discounts with their
        /// totals, the overall totals and Peso. Columns such as DscCliente, the third to fifth
        /// discounts, TotalPrimeiroDscUni, TaxaIva, the percentage fields and the product data keep
        /// their stored values whatever the model holds, so changing them needs another statement.
        /// </summary>
        public bool AlteraLinha(tbEncomendasTemp_Lin_Model linhaModel, out string saiMensagem)
        {
            string sql = "";
            sql += $"UPDATE tbEncomendasTemp_Lin ";
            sql += $"SET ";
            sql += $"      Quantidade = @Quantidade ";
            sql += $"    , PrecoUni = @PrecoUni ";
            sql += $"    , PrecoUniDescontado = @PrecoUniDescontado ";
            sql += $"    , PrecoUniComIva = @PrecoUniComIva ";
            sql += $"    , DscPrimeiro = @DscPrimeiro ";
            sql += $"    , DscSegundo = @DscSegundo ";
            sql += $"    , TotalPrimeiroDsc = @TotalPrimeiroDsc ";
            sql += $"    , TotalDscSegundo = @TotalDscSegundo ";
            sql += $"    , TotalDscSegundoUni = @TotalDscSegundoUni ";
            sql += $"    , TotalDescontos = @TotalDescontos ";
            sql += $"    , TotalIliquido = @TotalIliquido ";
            sql += $"    , TotalLiquido = @TotalLiquido ";
            sql += $"    , TotalIvaUn = @TotalIvaUn ";
            sql += $"    , TotalIva = @TotalIva ";
            sql += $"    , Total = @Total ";
            sql += $"    , Peso = @Peso ";
            // IdEncomendasTemp_Cab and IdLinha appear only in WHERE, never in SET, so this update
            // cannot move a line to another header or change its number.
            sql += $"WHERE IdEncomendasTemp_Cab = @IdEncomendasTemp_Cab AND IdLinha = @IdLinha ";

            // Each SET and WHERE marker has one entry here; a column added to SET needs its own
            // parameter with the same @ name.
            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();
            parametrosSql.Add(new Connection.ParametrosSql("@IdEncomendasTemp_Cab", linhaModel.IdEncomendasTemp_Cab));
            parametrosSql.Add(new Connection.ParametrosSql("@IdLinha", linhaModel.IdLinha));
            parametrosSql.Add(new Connection.ParametrosSql("@Quantidade", linhaModel.Quantidade));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUni", linhaModel.PrecoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUniDescontado", linhaModel.PrecoUniDescontado));
            parametrosSql.Add(new Connection.ParametrosSql("@PrecoUniComIva", linhaModel.PrecoUniComIva));
            parametrosSql.Add(new Connection.ParametrosSql("@DscPrimeiro", linhaModel.DscPrimeiro));
            parametrosSql.Add(new Connection.ParametrosSql("@DscSegundo", linhaModel.DscSegundo));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalPrimeiroDsc", linhaModel.TotalPrimeiroDsc));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscSegundo", linhaModel.TotalDscSegundo));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDscSegundoUni", linhaModel.TotalDscSegundoUni));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIliquido", linhaModel.TotalIliquido));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalDescontos", linhaModel.TotalDescontos));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalLiquido", linhaModel.TotalLiquido));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIvaUn", linhaModel.TotalIvaUn));
            parametrosSql.Add(new Connection.ParametrosSql("@TotalIva", linhaModel.TotalIva));
            parametrosSql.Add(new Connection.ParametrosSql("@Total", linhaModel.Total));
            parametrosSql.Add(new Connection.ParametrosSql("@Peso", linhaModel.Peso));

            try
            {
                // The affected-row count is not checked: a model whose pair matches no line still
                // returns true with 'OK'.
                coneccao.SetExecuta(sql.ToString(), parametrosSql);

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
