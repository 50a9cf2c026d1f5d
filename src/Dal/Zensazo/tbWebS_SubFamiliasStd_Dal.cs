/*
 * Loads a SQL template from a file for tbWebS_SubFamiliasStd and fills in its placeholders so the
 * results can be filtered and optionally paged. A placeholder such as @inCodigo is either swapped
 * for filter text or removed. A separate COUNT query gets the same filters so the number of pages
 * can be worked out. Each resulting row is mapped to a tbWebS_SubFamiliasStd_Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWebS_SubFamiliasStd_Dal
    {
        private Connection coneccao;

        public tbWebS_SubFamiliasStd_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a query principal de acordo com o ficheiro recebido por parametro
        /// </summary>
        internal String QueryPrincipal(String ficheiro)
        {
            // Reads the whole file as text. Its placeholders @inCodigo, @inFamiliaStd,
            // @teDescricao, @teCodigo, @teUtilizador and @paginado are replaced later by
            // DevolveRegistos.
            StringBuilder query = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            query.Append((reader.ReadToEnd()).ToString());

            reader.Close();

            return query.ToString();
        }


        /// <summary>
        /// Devolve registos da tabela tbWebS_SubFamiliasStd
        /// </summary>
        public List<tbWebS_SubFamiliasStd_Model> DevolveRegistos(
            int inCodigo,
            int inFamiliaStd,
            string teDescricao,
            string teCodigo,
            string teUtilizador,
            int? pagina,
            int? numeroRegistos,
            out int totalPaginas,
            string ficheiro)
        {
            // Filter text grows from step to step, so each placeholder gets every condition built
            // so far. For example, with inCodigo and teDescricao both set, @teDescricao is
            // replaced by both AND clauses.
            String condicao = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            String comando = QueryPrincipal(ficheiro);
            // Count query built in parallel with the template. Its leading inCodigo > 0 lets every
            // filter be added as an extra AND.
            String comandoCount = "SELECT COUNT(*) FROM tbWebS_SubFamiliasStd WHERE inCodigo> 0";

            // A value of 0 or less means no filter on the code, and the placeholder is then
            // removed.
            if (inCodigo > 0)
            {
                condicao += "   AND tbWebS_SubFamiliasStd.inCodigo= @inCodigo ";
                comando = comando.Replace("@inCodigo", condicao);

                // The count query takes the integer filters as literals, while the text filters
                // below go in as parameters that it shares with the main query.
                comandoCount += string.Format("  AND tbWebS_SubFamiliasStd.inCodigo= {0} ", inCodigo);

                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));

            }
            else
            {
                comando = comando.Replace("@inCodigo", "");
            }

            if (inFamiliaStd > 0)
            {
                condicao += "   AND tbWebS_SubFamiliasStd.inFamiliaStd= @inFamiliaStd ";
                comando = comando.Replace("@inFamiliaStd", condicao);

                comandoCount += string.Format("  AND tbWebS_SubFamiliasStd.inFamiliaStd= {0} ", inFamiliaStd);

                parametros.Add(new ParametrosSql("@inFamiliaStd", inFamiliaStd));

            }
            else
            {
                comando = comando.Replace("@inFamiliaStd", "");
            }

            // Text filters match any value that contains the given text. Null and empty both mean
            // no filter.
            if (!String.IsNullOrEmpty(teDescricao))
            {
                condicao += "   AND tbWebS_SubFamiliasStd.teDescricao Like '%'+@teDescricao+'%' ";
                comando = comando.Replace("@teDescricao", condicao);

                comandoCount += "  AND tbWebS_SubFamiliasStd.teDescricao Like '%'+@teDescricao+'%' ";

                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));

            }
            else
            {
                comando = comando.Replace("@teDescricao", "");
            }

            if (!String.IsNullOrEmpty(teCodigo))
            {
                condicao += "   AND tbWebS_SubFamiliasStd.teCodigo Like '%'+@teCodigo+'%' ";
                comando = comando.Replace("@teCodigo", condicao);

                comandoCount += "  AND tbWebS_SubFamiliasStd.teCodigo Like '%'+@teCodigo+'%' ";

                parametros.Add(new ParametrosSql("@teCodigo", teCodigo));

            }
            else
            {
                comando = comando.Replace("@teCodigo", "");
            }

            if (!String.IsNullOrEmpty(teUtilizador))
            {
                condicao += "   AND tbWebS_SubFamiliasStd.teUtilizador Like '%'+@teUtilizador+'%' ";
                comando = comando.Replace("@teUtilizador", condicao);

                comandoCount += "  AND tbWebS_SubFamiliasStd.teUtilizador Like '%'+@teUtilizador+'%' ";

                parametros.Add(new ParametrosSql("@teUtilizador", teUtilizador));

            }
            else
            {
                comando = comando.Replace("@teUtilizador", "");
            }


            int numTotalRegistos = 0;
            // Paging only happens when both values are present and positive. Otherwise every
            // matching row is returned as a single page.
            if (pagina.HasValue && numeroRegistos.HasValue && (pagina > 0) && (numeroRegistos > 0))
            {

                //paginas começam em 0
                pagina = pagina - 1;
                // The caller's page numbers start at 1. For example, page 3 with 20 rows per page
                // becomes 2 * 20 = 40 rows skipped.
                int offSet = pagina.Value * numeroRegistos.Value;

                // Appended to the end of the template, so the file text has to end in a form where
                // OFFSET/FETCH is valid, which in SQL Server means an ORDER BY.
                condicao = string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offSet, numeroRegistos);

                comando += condicao;

                // Adds a Total column to each row holding the full match count before the page was
                // cut.
                comando = comando.Replace("@paginado", "Total = COUNT(*) OVER()");

                numTotalRegistos = Int32.Parse(coneccao.GetRegistos(comandoCount, parametros).Tables[0].Rows[0].ItemArray[0].ToString());

                // Rounds up. For example, 45 matches at 20 per page gives 2.25, which becomes 3
                // pages. With no matches the result is 0 pages.
                totalPaginas = (int)Math.Ceiling((decimal)numTotalRegistos / (decimal)numeroRegistos.Value);

            }
            else
            {
                totalPaginas = 1;
                // The Total column still exists when there is no paging, but it is filled with 0
                // so the model can read the same columns either way.
                comando = comando.Replace("@paginado", "0 Total");
            }


            return (from DataRow tabela in coneccao.GetRegistos(comando.ToString(), parametros).Tables[0].AsEnumerable()
                    select new tbWebS_SubFamiliasStd_Model(tabela)).ToList();
        }









    }
}
