/*
 * Lists VAT exemption reasons from tbMotivos_Isencao_IVA by appending optional AND filters on code
 * and text code to a SELECT read from a file, then ordering by teCodigo. The classes that use
 * placeholders fill them inside the file text, but this one adds its conditions at the end, so the
 * file must end inside a WHERE clause.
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
    /// Classe para efetuar as operações com a tabela tbMotivos_Isencao_IVA.
    /// </summary> 
    public class tbMotivos_Isencao_IVA_Dal
    {
        #region Public

        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Construtor
        public tbMotivos_Isencao_IVA_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos

        /// <summary>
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
        /// Método que devolve registos da tabela tbMotivos_Isencao_IVA.
        /// </summary> 
        public List<tbMotivos_Isencao_IVA_Model> DevolveRegistos(int inCodigo, string teCodigo, string ficheiro)
        {
            var parametros = new List<ParametrosSql>();
            string Query = QueryPrincipal(ficheiro);

            // Zero or a negative inCodigo adds no condition.
            if (inCodigo > 0)
            {
                Query += "   AND inCodigo = @inCodigo ";
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            // Exact teCodigo match; null or empty adds none.
            if (!String.IsNullOrEmpty(teCodigo))
            {
                Query += "   AND teCodigo = @teCodigo ";
                parametros.Add(new ParametrosSql("@teCodigo", teCodigo));
            }

            // Always appended, so results are sorted by teCodigo whether or not a filter is set.
            Query += " ORDER BY teCodigo ";

            // Each row of the first result table becomes one model.
            return coneccao.GetRegistos(Query, parametros).Tables[0]
                                             .AsEnumerable()
                                             .Select(tabela => new tbMotivos_Isencao_IVA_Model(tabela))
                                             .ToList();
        }
        #endregion

        #endregion
    }
}
