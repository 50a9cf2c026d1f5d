/*
 * Lists tbTipo_Servico rows by loading a SQL template from a file and replacing its @inCodigo and
 * @teDescricao markers with filter clauses or blanks. It then orders the rows by inCodigo and maps
 * each row of the first result table to a tbTipo_Servico_Model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Gestoc;

namespace Dal.Zensazo
{
    public class tbTipo_Servico_Dal
    {
        private Connection coneccao;
        public tbTipo_Servico_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        #region Queries
        /// <summary>
        /// Returns the file text unchanged; the markers replaced by DevolveRegistos must appear in
        /// it.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var tmp = new StringBuilder();
            var leitura = new StreamReader(ficheiro);
            tmp.Append(leitura.ReadToEnd());
            leitura.Close();
            return tmp.ToString();
        }
        #endregion

        /// <summary>
        /// An id of 0 or less, or a null or empty designacao, skips that filter.
        /// </summary>
        public List<tbTipo_Servico_Model> DevolveRegistos(string designacao,int id, string ficheiro)
        {
            string filtro = "";
            List<ParametrosSql> parametross = new List<ParametrosSql>();
            string tmp = this.QueryPrincipal(ficheiro);

            #region id
            if (id > 0)
            {
                // filtro is still empty here, so += gives just this clause. Its @inCodigo survives
                // the swap and becomes the bound parameter.
                filtro += "   AND tbTipo_Servico.inCodigo= @inCodigo ";
                tmp = tmp.Replace("@inCodigo", filtro);
                parametross.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                tmp = tmp.Replace("@inCodigo", "");
            }
            #endregion

            #region Descricao
            if (!string.IsNullOrEmpty(designacao))
            {
                // filtro is overwritten here, so the id clause is not inserted a second time.
                filtro = "   AND (tbTipo_Servico.teDescricao like '%'+@teDescricao+'%') ";
                tmp = tmp.Replace("@teDescricao", filtro);
                parametross.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
            {
                tmp = tmp.Replace("@teDescricao", "");
            }
            #endregion
            tmp += " ORDER BY tbTipo_Servico.inCodigo ";

            return this.coneccao.GetRegistos(tmp, parametross).Tables[0].AsEnumerable().Select(tabela =>
                new tbTipo_Servico_Model(tabela)).ToList<tbTipo_Servico_Model>();
        }
    }
}
