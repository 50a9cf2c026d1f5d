/*
 * Loads a SQL template from a file, fills its two filter placeholders and runs it through the
 * Connection made in the constructor, returning client account line models. The template must
 * contain the tokens @inDocNumero and @teDocTipo. Each token is either replaced by an AND clause
 * that reuses it as a bound parameter, or erased.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbCCCliLinhas_Dal
    {
        #region Campos privados

        Connection coneccao;

        #endregion

        #region Construtores

        public tbCCCliLinhas_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        #endregion

        #region Metodos Private

        /// <summary>
        /// Returns the whole file text. A relative path resolves against the process working
        /// directory.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();

            using (System.IO.StreamReader sr = new System.IO.StreamReader(ficheiro))
            {
                texto.Append(sr.ReadToEnd());
                sr.Close();
                return texto.ToString();
            }
        }

        #endregion

        #region Metodos Publicos

        public List<Model.Zensazo.tbCCCliLinhas_Model> DevolveRegistos(int numeroDocumento, string tipoDocumento, string ficheiro)
        {
            string comando = "";

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();

            string sql = QueryPrincipal(ficheiro);

            // A number of zero or less means no number filter. For example, 0 erases the token,
            // while 15 inserts the AND clause with @inDocNumero bound to 15; Replace does not
            // rescan what it inserted.
            if (numeroDocumento > 0)
            {
                comando = "   AND tbCCCliLinhas.inCabNumero = @inDocNumero ";
                sql = sql.Replace("@inDocNumero", comando);
                param.Add(new Connection.ParametrosSql("@inDocNumero", numeroDocumento));
            }
            else
            {
                sql = sql.Replace("@inDocNumero", "");
            }
            // A null or empty type drops the type filter in the same way.
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                comando = "   AND tbCCCliLinhas.teCabTipo = @teDocTipo ";
                sql = sql.Replace("@teDocTipo", comando);
                param.Add(new Connection.ParametrosSql("@teDocTipo", tipoDocumento));
            }
            else
            {
                sql = sql.Replace("@teDocTipo", "");
            }



            // Each row of the first returned table becomes one model.
            return coneccao.GetRegistos(sql, param).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbCCCliLinhas_Model(tabela)).ToList();
        }
        #endregion
    }
}
