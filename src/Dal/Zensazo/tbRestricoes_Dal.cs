/*
 * Reads, inserts and updates rows of the tbRestricoes table through a Connection built from the
 * database name given to the constructor. Reads start from a SQL template file whose placeholder
 * tokens are either replaced by optional AND filters or erased, and the rows of the first result
 * table are mapped to tbRestricoes_Model. Inserts choose the next code themselves with a MAX query
 * before the INSERT. Updates run one statement per model and collect per-row errors instead of
 * stopping.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe de acesso aos dados
    /// </summary>
    public class tbRestricoes_Dal
    {
        #region Variaveis

        /// <summary>
        /// Single connection wrapper used by every query of this instance; it is set once in the
        /// constructor.
        /// </summary>
        Connection coneccao;

        #endregion

        #region Construtores

        /// <summary>
        /// Inicialização de componentes
        /// </summary>
        public tbRestricoes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Método que vai buscar o ficheiro SQL com a query para ser alterado conforme o método
        /// </summary>
        /// <param name="ficheiro">Caminho do ficheiro</param>
        /// <returns>Devolve uma string com a Query</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryString = new StringBuilder();
            // Reads the whole template file as text; a relative path resolves against the
            // process's current directory, and a missing file throws to the caller.
            StreamReader querySql = new StreamReader(ficheiro);
            queryString.Append(querySql.ReadToEnd());
            querySql.Close();
            return queryString.ToString();
        }

        #endregion

        #region Métodos Públicos



        /// <summary>
        /// Método que vai buscar os restricoes
        /// </summary>
        /// <param name="ficheiro">Ficheiro com a Query SQL</param>
        /// <returns>Retornar uma lista com e restricoes existentes</returns>
        public List<tbRestricoes_Model> DevolveRegistos(int inCodigo, int inEntidade, int byTipo, string teEntidade_Tipo, string ficheiro)
        {
            // A parameter is added only for an active filter, so the list always matches the
            // conditions written into the query.
            List<ParametrosSql> list = new List<ParametrosSql>();
            StringBuilder sb = new StringBuilder();
            sb.Append(QueryPrincipal(ficheiro));

            // Every filter follows the same rule: a positive number or non-empty text replaces its
            // token with an AND condition that reuses the token as the parameter name; zero,
            // negative, null or empty erases the token so no condition is added. For example,
            // inCodigo 5 with the others 0 or empty leaves one clause and one parameter with value
            // "5".
            if (inCodigo > 0)
            {
                // StringBuilder.Replace does not rescan inserted text, so the @inCodigo inside the
                // new clause survives as the parameter reference.
                sb.Replace("@inCodigo", " AND tbRestricoes.inCodigo = @inCodigo");
                list.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                sb.Replace("@inCodigo", "");
            }

            if (inEntidade > 0)
            {
                sb.Replace("@inEntidade", " AND tbRestricoes.inEntidade = @inEntidade");
                list.Add(new ParametrosSql("@inEntidade", inEntidade.ToString()));
            }
            else
            {
                sb.Replace("@inEntidade", "");
            }

            if (byTipo > 0)
            {
                sb.Replace("@byTipo", " AND tbRestricoes.byTipo = @byTipo");
                list.Add(new ParametrosSql("@byTipo", byTipo.ToString()));
            }
            else
            {
                sb.Replace("@byTipo", "");
            }

            // IsNullOrEmpty lets whitespace-only text through, so such a value still becomes a
            // filter.
            if (!string.IsNullOrEmpty(teEntidade_Tipo))
            {
                sb.Replace("@teEntidade_Tipo", " AND tbRestricoes.teEntidade_Tipo = @teEntidade_Tipo");
                list.Add(new ParametrosSql("@teEntidade_Tipo", teEntidade_Tipo.ToString()));
            }
            else
            {
                sb.Replace("@teEntidade_Tipo", "");
            }

            // order by
            sb.Append(" ORDER BY tbRestricoes.inCodigo");

             // ORDER BY is appended at the very end, so the template has to finish with its WHERE
             // part. Only Tables[0] is mapped, and an empty result gives an empty list.
             return coneccao.GetRegistos(sb.ToString(), list).Tables[0].AsEnumerable().Select(tabela => new tbRestricoes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Método que vai inserir os dados de novos restricoes
        /// </summary>
        /// <param name="modelo">Modelo do restricoes a inserir os dados</param>
        /// <returns>Retornar o código atribuido ao restricoes</returns>
        public int NovaRestricao(tbRestricoes_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            // The next code is the highest inCodigo plus one: an empty table gives 1, and a table
            // whose maximum is 41 gives 42. This lookup sits outside the try, so a failure here
            // throws to the caller instead of returning 0.
            var inCodigo = int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbRestricoes"))+1;
            var queryString = new StringBuilder();
            queryString.Append("INSERT INTO tbRestricoes");
            queryString.Append("      (");
            queryString.Append("          inCodigo");
            queryString.Append("\t\t    ,byTipo");
            queryString.Append("          ,teEntidade_Tipo");
            queryString.Append("\t\t    ,inEntidade");
            queryString.Append("          ,loSuspenso");
            queryString.Append("          ,loCredito");
            queryString.Append("          ,byCondicao_Pagamento");
            queryString.Append("          ,moLimite_Dinheiro");
            queryString.Append("          ,inLimite_Dias");
            queryString.Append("\t\t)");
            queryString.Append("      VALUES");
            queryString.Append("         (");
            queryString.Append("\t\t        @inCodigo");
            queryString.Append("\t\t       ,@byTipo");
            queryString.Append("             ,@teEntidade_Tipo");
            queryString.Append("             ,@inEntidade");
            queryString.Append("\t\t       ,@loSuspenso");
            queryString.Append("             ,@loCredito");
            queryString.Append("             ,@byCondicao_Pagamento");
            queryString.Append("             ,@moLimite_Dinheiro");
            queryString.Append("             ,@inLimite_Dias");
            queryString.Append("         )");
            var parametros = new List<ParametrosSql>
            {
                new ParametrosSql("@inCodigo", inCodigo),
                new ParametrosSql("@byTipo", modelo.byTipo),
            new ParametrosSql("@teEntidade_Tipo", modelo.teEntidade_Tipo),
                new ParametrosSql("@inEntidade", modelo.inEntidade.ToString()),
                new ParametrosSql("@loSuspenso", modelo.loSuspenso),
                new ParametrosSql("@loCredito", modelo.loCredito),
                new ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento.ToString()),
                new ParametrosSql("@moLimite_Dinheiro", modelo.moLimite_Dinheiro.ToString()),
                new ParametrosSql("@inLimite_Dias", modelo.inLimite_Dias.ToString())
            };

            // On success the code computed above is returned with "OK". Any exception from the
            // insert returns 0 with a message prefixed "Erro - ".
            try
            {
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Método que vai atualizar os dados das restricoes
        /// </summary>
        /// <param name="modelo">Lista de restricoes a atualizar os dados</param>
        /// <returns>Retornar os códigos das restricoes atualizadas</returns>
        public List<int> AtualizaRestricoes(List<tbRestricoes_Model> modelo, out List<string> saiMensagem)
        {
            // Both outputs start empty, so an empty input list returns no codes and no messages.
            saiMensagem = new List<string>();
            var saiLista = new List<int>();
            // Each model is updated in its own call, so one failure neither stops nor undoes the
            // others.
            foreach (var item in modelo)
            {
                var queryString = new StringBuilder();
                queryString.Append("UPDATE tbRestricoes");
                queryString.Append("      SET");
                queryString.Append("\t\t    byTipo = @byTipo");
                queryString.Append("\t\t    ,teEntidade_Tipo = @teEntidade_Tipo");
                queryString.Append("\t\t    ,inEntidade = @inEntidade");
                queryString.Append("\t\t    ,loSuspenso = @loSuspenso");
                queryString.Append("\t\t    ,loCredito = @loCredito");
                queryString.Append("\t\t    ,byCondicao_Pagamento = @byCondicao_Pagamento");
                queryString.Append("\t\t    ,moLimite_Dinheiro = @moLimite_Dinheiro");
                queryString.Append("\t\t    ,inLimite_Dias = @inLimite_Dias");
                queryString.Append("      WHERE");
                queryString.Append("\t\t        inCodigo = @inCodigo");
                // The same batch runs WebTrataCamposNulls for the table right after the UPDATE.
                queryString.Append("      EXEC WebTrataCamposNulls 'tbRestricoes'");

                var parametros = new List<ParametrosSql>
                {
                new ParametrosSql("@inCodigo", item.inCodigo),
                    new ParametrosSql("@byTipo", item.byTipo),
                new ParametrosSql("@teEntidade_Tipo", item.teEntidade_Tipo),
                    new ParametrosSql("@inEntidade", item.inEntidade),
                    new ParametrosSql("@loSuspenso", item.loSuspenso),
                    new ParametrosSql("@loCredito", item.loCredito),
                    new ParametrosSql("@byCondicao_Pagamento", item.byCondicao_Pagamento),
                    new ParametrosSql("@moLimite_Dinheiro", item.moLimite_Dinheiro),
                    new ParametrosSql("@inLimite_Dias", item.inLimite_Dias)
                };

                try
                {
                    coneccao.SetExecuta(queryString.ToString(), parametros);
                    // A code is recorded once the batch runs without an exception, even when no
                    // row has that inCodigo.
                    saiLista.Add(item.inCodigo);
                }
                catch (Exception ex)
                {
                    // A failed row is reported only here, with its code and the exception text,
                    // and is left out of the returned list.
                    saiMensagem.Add("Erro - Restrição nº " + item.inCodigo.ToString() + "    EX: " + ex.Message);
                }
            }

            // Comparing the returned codes with the input shows which rows failed.
            return saiLista;
        }

        #endregion
    }
}
