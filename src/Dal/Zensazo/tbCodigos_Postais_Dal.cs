/*
 * Queries and inserts tbCodigos_Postais rows through a Connection built from the bd argument.
 * DevolveRegistos loads an SQL template file into a StringBuilder and replaces its @inCodigo,
 * @teDescricao and @paginado tokens. It then orders by inCodigo, optionally pages, and maps the
 * first result table to models. NovoCodigo_Postal takes the next code from GetMaxInCodigo and
 * inserts the row with that code. It returns the code, or 0 when the insert fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Gestoc;

namespace Dal.Zensazo {
    public class tbCodigos_Postais_Dal
    {
        private Connection coneccao;
        public tbCodigos_Postais_Dal(string bd) {
            this.coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro) {
            StringBuilder ret = new StringBuilder();

            var sr = new StreamReader(ficheiro);
            ret.Append(sr.ReadToEnd());
            sr.Close();

            return ret.ToString();
        }

        public List<tbCodigos_Postais_Model> DevolveRegistos(int inCodigo, 
                                                             string teDescricao, 
                                                             int? pagina, 
                                                             int? numeroRegistos, 
                                                             string ficheiro)  {

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));

            // A non-positive inCodigo leaves the code unfiltered. The inserted clause keeps the
            // @inCodigo parameter name because StringBuilder.Replace does not rescan the text it
            // inserts.
            if (inCodigo > 0)
            {
                Query.Replace("@inCodigo", $" AND tbCodigos_Postais.inCodigo = @inCodigo");
                param.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                Query.Replace("@inCodigo", "");
            }

            // Blank or whitespace-only descriptions skip the filter. Otherwise the value is
            // matched anywhere in teDescricao through % wildcards added in SQL.
            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                Query.Replace("@teDescricao", $" AND tbCodigos_Postais.teDescricao LIKE '%'+@teDescricao+'%' ");
                param.Add(new Connection.ParametrosSql("@teDescricao",
                    teDescricao.ToString()));
            }
            else
            {
                Query.Replace("@teDescricao", "");
            }

            //order by pela chave
            Query.Append(" ORDER BY tbCodigos_Postais.inCodigo");

            // For example, pagina 4 with numeroRegistos 25 gives OFFSET 75 ROWS FETCH NEXT 25 ROWS
            // ONLY after the ORDER BY. Otherwise every row is returned and Total is 0.
            if (((pagina ?? 0) > 0) && ((numeroRegistos ?? 0) > 0))
            {
                pagina--;
                int registo = (int)(pagina * numeroRegistos);
                Query.Append($" OFFSET {registo} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");
                // StringBuilder.Replace edits the builder in place and returns the same instance,
                // so this assignment leaves Query pointing at the same object.
                Query = Query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                Query = Query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(Query.ToString(), param).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbCodigos_Postais_Model(tabela);
            }).ToList();

        }

        #region Função que devolve devolve o valor maximo da tabela tbCodigos_Postais
        /// <summary>
        /// Função que retorna o numero mais alto da tabela
        /// </summary>
        private int GetMaxInCodigo()
        {
            // ISNULL makes an empty table yield 0, so the first code is 1; with a highest code of
            // 57 the result is 58. The value is parsed from the text GetValor returns.
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbCodigos_Postais")) + 1;
        }
        #endregion
        #region Função que adiciona Codigo_Postal à Base Dados
        /// <summary>
        /// Função que escreve um novo registo na tabela tbCodigos_Postais
        /// </summary>
        public int NovoCodigo_Postal(tbCodigos_Postais_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            // The code is taken before the try, so an exception while reading the maximum reaches
            // the caller instead of being turned into a message.
            int Codigo_Postal = GetMaxInCodigo();

            //StringBuilder que contem o comando de inserção dos valores
            StringBuilder Query = new StringBuilder();
            Query.Append("INSERT INTO tbCodigos_Postais");
            Query.Append("      (");
            Query.Append("          inCodigo");
            Query.Append("\t\t    ,teDescricao");
            Query.Append("\t\t    ,teImportacao");
            Query.Append("\t\t)");
            Query.Append("      VALUES");
            Query.Append("         (");
            Query.Append("\t\t        @inCodigo");
            Query.Append("\t\t       ,@teDescricao");
            Query.Append("\t\t       ,@teImportacao");
            Query.Append("         )");
            Query.Append("EXEC WebTrataCamposNulls 'tbCodigos_Postais'");

            //Variavel que guarda os parametros a enviar para a função de escrita dos registos
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql> {
                new Connection.ParametrosSql("@inCodigo", (object)Codigo_Postal),
                new Connection.ParametrosSql("@teDescricao", modelo.teDescricao),
                new Connection.ParametrosSql("@teImportacao", modelo.teImportacao)
            };

            try
            {
                //chama o método da classe Conneção que faz as alterações na base de dados "coneccao.SetExecuta"
                coneccao.SetExecuta(Query.ToString(), param);
                saiMensagem = "OK";
                // On success the generated code is returned, giving the caller the new row's key.
                // A return of 0 signals failure, since generated codes start at 1.
                return Codigo_Postal;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return 0;
            }
        }
        #endregion
    }
}
