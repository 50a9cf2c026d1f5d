using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Dal.Zensazo
{
    public class tbVidros_Tipos_Dal
    {
        private Connection coneccao;

        public tbVidros_Tipos_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Le o ficheiro e devolve a string nele contida.
        /// </summary>
        /// <param name="ficheiro">Ficheiro com a Query pretendida.</param>
        /// <returns>Retorna a string da Query.</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the whole file as text. The query must contain the @teCodigo and @teDescricao
            // placeholders at a point where AND clauses are valid.
            StringBuilder parametro = new StringBuilder();

            var sr = new System.IO.StreamReader(ficheiro);
            parametro.Append(sr.ReadToEnd());
            sr.Close();

            return parametro.ToString();
        }

        /// <summary>
        /// Funcao para devolver registo(s) com os dados pretendidos.
        /// </summary>
        /// <param name="teCodigo">Campo do codigo.</param>
        /// <param name="teDescricao">Campo da descricao.</param>
        /// <param name="ficheiro">Query a usar.</param>
        /// <returns>IList com todos os campos preenchidos</returns>
        public List<Model.Zensazo.tbVidros_Tipos_Model> DevolveRegistos(string teCodigo, string teDescricao, string ficheiro)
        {
            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();

            StringBuilder query = new StringBuilder();
            query.Append(QueryPrincipal(ficheiro));

            // A null, empty or whitespace value drops the filter. The placeholder is then erased
            // so no unbound parameter is left in the SQL.
            if (!string.IsNullOrWhiteSpace(teCodigo))
            {
                // Replace does not rescan the text it inserts, so the new @teCodigo stays as a
                // real parameter.
                query.Replace("@teCodigo", " AND tbVidros_Tipos.teCodigo = @teCodigo");
                listSql.Add(new Connection.ParametrosSql("@teCodigo", teCodigo.ToString()));
            }
            else
            {
                query.Replace("@teCodigo", "");
            }

            if (!string.IsNullOrWhiteSpace(teDescricao))
            {
                // Wildcards on both sides give a substring match.
                query.Replace("@teDescricao", " AND tbVidros_Tipos.teDescricao LIKE '%'+@teDescricao+'%' ");
                listSql.Add(new Connection.ParametrosSql("@teDescricao", teDescricao.ToString()));
            }
            else {
                query.Replace("@teDescricao", "");
            }

            // Appended last, so the query file must end where ORDER BY is valid.
            query.Append(" ORDER BY tbVidros_Tipos.teCodigo");


            // Only the first result table is mapped.
            return coneccao.GetRegistos(query.ToString(), listSql).Tables[0].AsEnumerable().Select
              (
              tabela => new Model.Zensazo.tbVidros_Tipos_Model(tabela)
            ).ToList();
        }
    }
}
