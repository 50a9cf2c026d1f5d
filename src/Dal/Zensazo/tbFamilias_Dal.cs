/*
 * Reads and updates tbFamilias with SQL built in code instead of template files. The two paged
 * listing methods follow one pattern. Filters are appended to a base query that already ends in a
 * WHERE clause, and the same filters and parameters go onto a COUNT query. When paging is
 * requested, that count is run first to work out the number of pages. Another query lists only
 * families linked to articles, optionally for one article group, and one method updates a family's
 * description and order.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;


namespace Dal.Zensazo
{
    public class tbFamilias_Dal
    {
        private Connection coneccao;

        #region Contrutor

        public tbFamilias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region SQL

        internal string QueryPrincipal()
        {

            string sql = "";
            sql += "SELECT ";
            sql += "      isnull(inCodigo, 0) inCodigo, ";
            sql += "      isnull(teDescricao, '') teDescricao, ";
            sql += "      isnull(teCaminho_Imagem, '') teCaminho_Imagem, ";
            sql += "      isnull(inOrdem, '') inOrdem, ";
            // nmTemArtigos is 1 when at least one tbArtigos row with loInactivo = 0 points to the
            // family through inFamilia, and 0 otherwise, cast to BIT.
            sql += "      CAST((SELECT CASE WHEN EXISTS(SELECT inCodigo FROM tbArtigos WHERE tbArtigos.loInactivo = 0 and tbArtigos.inFamilia = tbFamilias.inCodigo) THEN 1 ELSE 0 END) AS BIT) nmTemArtigos, ";
            sql += "      @paginado ";
            sql += "FROM tbFamilias ";
            sql += " WHERE teDescricao != '' ";
            return sql;
        }

        /// <summary>
        /// Only families joined to at least one tbArtigos row appear, whether that article is
        /// active or not; DISTINCT collapses the one row per article that the join produces, so a
        /// family with five articles appears once.
        /// </summary>
        internal string QueryFamiliasProdutos()
        {

            string sql = "";
            sql += "SELECT DISTINCT ";
            sql += "      isnull(inCodigo, 0) inCodigo, ";
            sql += "      isnull(teDescricao, '') teDescricao, ";
            sql += "      isnull(tbFamilias.teCaminho_Imagem, '') teCaminho_Imagem, ";
            sql += "      isnull(inOrdem, '') inOrdem ";
            sql += "FROM tbFamilias ";
            sql += "INNER JOIN tbArtigos on tbFamilias.inCodigo = tbArtigos.inFamilia ";
            sql += " WHERE teDescricao != ''";
            return sql;
        }

        #endregion

        #region CRUD

        /// <summary>
        /// id above zero and a non-empty designacao each narrow the result, and both can apply
        /// together; the list is returned and the page count comes back through totalPaginas.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryPrincipal();
            string sqlQueryCount = "SELECT COUNT(*) FROM tbFamilias WHERE teDescricao != '' ";

            if (id > 0)
            {
                sqlQuery += "   AND inCodigo= @inCodigo ";
                // The count query gets the same clause so that the page total describes the same
                // filtered set.
                sqlQueryCount += "   AND inCodigo= @inCodigo ";
                parametros.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }

            if (!string.IsNullOrEmpty(designacao))
            {
                sqlQuery += "   AND teDescricao like '%'+@teDescricao+'%' ";
                sqlQueryCount += "   AND teDescricao like '%'+@teDescricao+'%' ";
                // One parameter list serves both the count query and the main query.
                parametros.Add(new Connection.ParametrosSql("@teDescricao", designacao));
            }

            sqlQuery += " ORDER BY teDescricao ";

            int totalRegistos = 0;
            // Runs only when both values are present and positive, and the count query is executed
            // first. For example, 45 matching rows at 20 per page gives Math.Ceiling(45 / 20) = 3
            // pages, and page 2 uses offset 20. The decimal cast keeps the division from
            // truncating to 2.
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var inOffset = (pagina.Value) * numeroRegistos.Value;
                sqlQuery += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inOffset, numeroRegistos);
                sqlQuery = sqlQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
                //Buscar total de registos  
                totalRegistos = Int32.Parse(coneccao.GetRegistos(sqlQueryCount, parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                //Calular nº total de páginas  
                totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)numeroRegistos.Value);
            }
            else
            {
                // Unpaged calls report a single page, and totalRegistos stays 0 for the models.
                totalPaginas = 1;
                sqlQuery = sqlQuery.Replace("@paginado", "0 Total");
            }

            // Each model receives the count from the separate COUNT query, or 0 when the call is
            // unpaged.
            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbFamilias_Model(tabela, totalRegistos)).ToList();

        }

        /// <summary>
        /// Same filtering, ordering and paging as DevolveRegistos, but the inline query leaves out
        /// the nmTemArtigos column and so skips the EXISTS check on tbArtigos for each row.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistosFiltro(string designacao, int id, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = "";
            sqlQuery += "SELECT ";
            sqlQuery += "      isnull(inCodigo, 0) inCodigo, ";
            sqlQuery += "      isnull(teDescricao, '') teDescricao, ";
            sqlQuery += "      isnull(teCaminho_Imagem, '') teCaminho_Imagem, ";
            sqlQuery += "      isnull(inOrdem, '') inOrdem, ";
            sqlQuery += "      @paginado ";
            sqlQuery += "FROM tbFamilias ";
            sqlQuery += " WHERE teDescricao != '' ";
            string sqlQueryCount = "SELECT COUNT(*) FROM tbFamilias WHERE teDescricao != '' ";

            if (id > 0)
            {
                sqlQuery += "   AND inCodigo= @inCodigo ";
                sqlQueryCount += "   AND inCodigo= @inCodigo ";
                parametros.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }

            if (!string.IsNullOrEmpty(designacao))
            {
                sqlQuery += "   AND teDescricao like '%'+@teDescricao+'%' ";
                sqlQueryCount += "   AND teDescricao like '%'+@teDescricao+'%' ";
                parametros.Add(new Connection.ParametrosSql("@teDescricao", designacao));
            }

            sqlQuery += " ORDER BY teDescricao ";

            int totalRegistos = 0;
            if (pagina.HasValue && numeroRegistos.HasValue && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                var inOffset = (pagina.Value) * numeroRegistos.Value;
                sqlQuery += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", inOffset, numeroRegistos);
                sqlQuery = sqlQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
                //Buscar total de registos  
                totalRegistos = Int32.Parse(coneccao.GetRegistos(sqlQueryCount, parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                //Calular nº total de páginas  
                totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)numeroRegistos.Value);
            }
            else
            {
                totalPaginas = 1;
                sqlQuery = sqlQuery.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbFamilias_Model(tabela, totalRegistos)).ToList();

        }
        /// <summary>
        /// No paging here; a grupo of zero or less lists every family linked to articles, and every
        /// model gets a total of 0.
        /// </summary>
        public List<tbFamilias_Model> DevolveRegistosPorGrupoArtigo(int grupo)
        {
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryFamiliasProdutos();

            if (grupo > 0)
            {
                // Appended after the WHERE of QueryFamiliasProdutos; a family stays when any of
                // its joined articles has that inArtigo_Grupo, and DISTINCT still lists it only
                // once.
                sqlQuery += "   AND inArtigo_Grupo= @inArtigo_Grupo ";
                parametros.Add(new Connection.ParametrosSql("@inArtigo_Grupo", grupo.ToString()));
            }
            sqlQuery += " ORDER BY teDescricao ";

            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbFamilias_Model(tabela, 0)).ToList();
        }
        /// <summary>
        /// Updates teDescricao and inOrdem for the row matching model.inCodigo and leaves
        /// teCaminho_Imagem unchanged; success depends only on whether SetExecuta throws, and saiM
        /// then holds "OK" or the exception text.
        /// </summary>
        public bool AlteraRegisto(tbFamilias_Model model, out string saiM)
        {
            StringBuilder sqlQuery = new StringBuilder();

            sqlQuery.Append("UPDATE tbFamilias");
            // The tabs and spaces only pad the statement; each appended fragment starts with
            // whitespace so the words don't run together.
            sqlQuery.Append("\t\t    SET teDescricao = @teDescricao");
            sqlQuery.Append("          , inOrdem = @inOrdem");
            sqlQuery.Append("\t\t    WHERE inCodigo=@inCodigo");
            var parametros = new List<Connection.ParametrosSql> {
                new Connection.ParametrosSql("@inCodigo", model.inCodigo),
                new Connection.ParametrosSql("@teDescricao", model.teDescricao),
                new Connection.ParametrosSql("@inOrdem", model.inOrdem)
            };
            try
            {
                coneccao.SetExecuta(sqlQuery.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }
        #endregion
    }
}
