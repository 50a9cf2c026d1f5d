/*
 * Lists tbMeiLiquidacao rows using a SELECT read from a file with the placeholders @byCodigo,
 * @loFinanceira and @loWeb_Ativo. Each is replaced by an AND clause with a matching parameter when
 * its filter is set, or by an empty string. The result is mapped to tbMeiLiquidacao_Model with no
 * ordering or paging added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe para efetuar as operações com a tabela tbMeiLiquidacao.
    /// </summary> 
    public class tbMeiLiquidacao_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMeiLiquidacao_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos

        // <summary>
        /// Método para devolver o Query principal.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var QueryFiltro = new StringBuilder();
            // Reads the whole file; a relative path resolves against the working directory.
            StreamReader reader = new StreamReader(ficheiro);

            QueryFiltro.Append(reader.ReadToEnd());

            reader.Close();

            return QueryFiltro.ToString();
        }
        /// <summary>
        /// byCodigo of zero or below means no code filter.
        /// </summary>
        public List<tbMeiLiquidacao_Model> DevolveRegistos(short byCodigo, bool? loFinanceira, bool? loWeb_Ativo, string ficheiro)
        {
            string Campos = "";
            var parametros = new List<ParametrosSql>();
            String Query = QueryPrincipal(ficheiro);

            if (byCodigo > 0)
            {
                // Campos is still empty here, so += gives the same clause as =.
                Campos += " AND tbMeiLiquidacao.byCodigo = @byCodigo ";
                Query = Query.Replace("@byCodigo", Campos);
                parametros.Add(new ParametrosSql("@byCodigo", byCodigo.ToString()));
            }
            else
                Query = Query.Replace("@byCodigo", "");

            // Null means no filter; false still filters, to rows where the flag is 0.
            if (loFinanceira.HasValue)
            {
                Campos = " AND tbMeiLiquidacao.loFinanceira = @loFinanceira ";
                Query = Query.Replace("@loFinanceira", Campos);
                // The flag is sent as "1" or "0".
                parametros.Add(new ParametrosSql("@loFinanceira", loFinanceira.Value ? "1" : "0"));
            }
            else
                Query = Query.Replace("@loFinanceira", "");

            if (loWeb_Ativo.HasValue)
            {
                Campos = " AND tbMeiLiquidacao.loWeb_Ativo = @loWeb_Ativo ";
                Query = Query.Replace("@loWeb_Ativo", Campos);
                parametros.Add(new ParametrosSql("@loWeb_Ativo", loWeb_Ativo.Value ? "1" : "0"));
            }
            else
                Query = Query.Replace("@loWeb_Ativo", "");

            // Rows come back in whatever order the file's SELECT gives, since no ORDER BY is
            // appended.
            return coneccao.GetRegistos(Query, parametros).Tables[0].AsEnumerable().Select(linha => new tbMeiLiquidacao_Model(linha)).ToList();
        }

        #endregion

        #endregion

        #region Private

        #region Métodos
        #endregion
        #endregion
    }
}
