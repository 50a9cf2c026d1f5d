/*
 * Reads and updates rows of tbGlobais, named values keyed by teDesignacao. The base SELECT is
 * built in code rather than read from a file, with ISNULL giving an empty-string or zero default
 * for each column. An optional exact name filter is appended before sorting by name. The update
 * changes only teValor for the given name.
 */
using static Dal.Connection;
using Model.Zensazo;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe tbGlobais_Dal
    /// </summary>
    public class tbGlobais_Dal
    {
        private Connection coneccao;

        /// <summary>
        /// Inicializa a classe tbGlobais_Dal
        /// </summary>
        /// <param name="bd">String de Ligação da bd</param>
        public tbGlobais_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }


        /// <summary>
        /// Query principal
        /// </summary>
        /// <returns>string</returns>
        internal string QueryPrincipal()
        {
            // ISNULL keeps every column non-null, so the model constructor gets '' or 0 instead of
            // NULL. The WHERE clause lets later filters always start with AND; it also drops rows
            // whose teDesignacao is empty or NULL, since a comparison with NULL is not true.
            string complemento = "";
            complemento += "SELECT ";
            complemento += "      isnull(teDesignacao, '') teDesignacao, ";
            complemento += "      isnull(teValor, '') teValor, ";
            complemento += "      isnull(teIdentificacao, '') teIdentificacao, ";
            complemento += "      isnull(teDescricao, '') teDescricao, ";
            complemento += "      isnull(loInterna, 0) loInterna, ";
            complemento += "      isnull(teGrupo, '') teGrupo, ";
            complemento += "      isnull(teCategoria, '') teCategoria ";
            complemento += "FROM tbGlobais ";
            complemento += " WHERE teDesignacao != '' ";
            return complemento;
        }

        /// <summary>
        /// Obtem registos da tbGlobais
        /// </summary>
        /// <param name="designacao">teDesignacao</param>
        /// <returns>Lista de tbGlobais_Model</returns>
        public List<tbGlobais_Model> DevolveRegistos(string designacao)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();

            string queryString = QueryPrincipal();

            // A null or empty name lists every row; otherwise only the exact name matches, bound
            // as a parameter.
            if (!string.IsNullOrEmpty(designacao))
            {
                queryString = queryString + "   AND teDesignacao =@teDesignacao ";
                parametros.Add(new ParametrosSql("@teDesignacao", designacao));
            }

            // Added last, after the optional filter, because ORDER BY must close the statement.
            queryString += " ORDER BY teDesignacao ";

            return coneccao.GetRegistos(queryString, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbGlobais_Model(tabela);
            }).ToList();
        }


        /// <summary>
        /// Alterar Registo da tbGlobais
        /// </summary>
        /// <param name="model">model</param>
        /// <returns>bool true ou false</returns>
        public bool AlteraRegisto(tbGlobais_Model model)
        {
            // Only teValor changes; teDesignacao is the key and is used only in the WHERE.
            string sb = string.Empty;

            sb += $"UPDATE tbGlobais ";
            sb += "      SET teValor = @teValor ";
            sb += "WHERE teDesignacao = @teDesignacao";

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
            new ParametrosSql("@teValor", model.teValor),
            new ParametrosSql("@teDesignacao", model.teDesignacao)
             };

            // Any exception is caught and turned into false with no message kept; true only means
            // SetExecuta returned without an exception.
            try
            {
                coneccao.SetExecuta(sb, parametros);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
