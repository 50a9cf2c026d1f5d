/*
 * Lists tbTipos_Contas rows from a SQL template file whose @byCodigo and @teDescricao markers
 * become filter clauses or blanks. The @paginado marker becomes a Total column, and optional
 * OFFSET paging is added. Each row of the first result table is mapped to a tbTipos_Contas_Model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.Gestoc;
using static Dal.Connection;
using System.IO;

namespace Dal.Zensazo
{
    public class tbTipos_Contas_Dal
    {
        private Connection coneccao;
        public tbTipos_Contas_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        #region Queries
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
        /// The id is matched against the byCodigo column. Paging applies only when pagina and
        /// numeroRegistos are both positive.
        /// </summary>
        public List<tbTipos_Contas_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string filtro = "";
            List<ParametrosSql> parametross = new List<ParametrosSql>();
            string tmp = this.QueryPrincipal(ficheiro);

            #region byCodigo
            if (id > 0)
            {
                filtro = "   AND tbTipos_Contas.byCodigo = @byCodigo ";
                // The clause keeps @byCodigo, so after the swap it is the parameter bound just
                // below.
                tmp = tmp.Replace("@byCodigo", filtro);
                parametross.Add(new ParametrosSql("@byCodigo", id.ToString()));
            }
            else
            {
                tmp = tmp.Replace("@byCodigo", "");
            }
            #endregion

            #region Descricao
            if (!string.IsNullOrEmpty(designacao))
            {
                filtro = "   AND tbTipos_Contas.teDescricao LIKE '%'+@teDescricao+'%' ";
                tmp = tmp.Replace("@teDescricao", filtro);
                parametross.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
            {
                tmp = tmp.Replace("@teDescricao", "");
            }
            #endregion

            #region Paginado
            // Page 2 with 10 rows becomes 1, giving offset 10 and rows 11 to 20.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina -= 1;
                var offset = pagina * numeroRegistos;
                // No ORDER BY is added here, and SQL Server accepts OFFSET only after one, so the
                // template text must already end with an ORDER BY clause.
                tmp += $" OFFSET {offset} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // COUNT(*) OVER() counts all matching rows before OFFSET is applied; without
                // paging Total is 0.
                tmp = tmp.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                tmp = tmp.Replace("@paginado", "0 Total");
            }
            #endregion

            return this.coneccao.GetRegistos(tmp, parametross).Tables[0].AsEnumerable().Select(tabela =>
                new tbTipos_Contas_Model(tabela)
            ).ToList<tbTipos_Contas_Model>();

        }
    }
}
