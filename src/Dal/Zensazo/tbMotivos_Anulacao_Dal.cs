/*
 * Lists cancellation reasons from tbMotivos_Anulacao, reading the base SELECT from a file with
 * @inCodigo and @teDescricao placeholders. Each placeholder becomes an AND clause plus parameter
 * when its filter is given, or an empty string, and the rows become tbMotivos_Anulacao_Model.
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
    /// Classe para efetuar as operações com a tabela tbMotivos_Anulacao.
    /// </summary> 
    public class tbMotivos_Anulacao_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMotivos_Anulacao_Dal(String bd)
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
        public List<tbMotivos_Anulacao_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiro)
        {
            string Campos = "";
            var parametros = new List<ParametrosSql>();
            String Query = QueryPrincipal(ficheiro);

            // Codes of zero or below mean no code filter; the int is passed to ParametrosSql as
            // is.
            if (inCodigo > 0)
            {
                Campos = " AND tbMotivos_Anulacao.inCodigo = @inCodigo ";
                Query = Query.Replace("@inCodigo", Campos);
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
                Query = Query.Replace("@inCodigo", "");

            // Exact match on the description; null or empty drops the filter.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                Campos = " AND tbMotivos_Anulacao.teDescricao = @teDescricao ";
                Query = Query.Replace("@teDescricao", Campos);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
                Query = Query.Replace("@teDescricao", "");

            // With both filters set the conditions are joined by AND; no ORDER BY is added, so row
            // order comes from the file text.
            return coneccao.GetRegistos(Query, parametros).Tables[0].AsEnumerable().Select(linha => new tbMotivos_Anulacao_Model(linha)).ToList();
        }

        #endregion

        #endregion
    }
}
