/*
 * Builds and runs a filtered, optionally paged listing of tbWebS_FamiliasStd rows. QueryPrincipal
 * loads the main SQL template from a file. DevolveRegistos then swaps the template's tokens
 * (@inCodigo, @teDescricao, @teCodigo, @teUtilizador, @paginado) for filter clauses, a total
 * column or empty text. When paging is requested it runs a separate COUNT(*) query first, then
 * maps each row of the main query to tbWebS_FamiliasStd_Model. Both queries share one parameter
 * list and the Connection created in the constructor.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;

namespace Dal.Zensazo
{
   public class tbWebS_FamiliasStd_Dal
    {
        /// <summary>
        /// Created once per instance from the bd string, and every query of this class goes through
        /// it.
        /// </summary>
        Connection coneccao;
        public tbWebS_FamiliasStd_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at ficheiro, which serves as the main query template.
        /// A missing or unreadable file throws from the StreamReader constructor or from ReadToEnd.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder strTrx = new StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);
            strTrx.Append(reader.ReadToEnd());
            reader.Close();
            return strTrx.ToString();
        }

        /// <summary>
        /// The code filter applies only when inCodigo is above zero, and each text filter only when
        /// its value is non-empty. Text filters use LIKE with % on both sides, so "ab" matches any
        /// value containing ab. Paging applies only when both pagina and numeroRegistos are above
        /// zero; otherwise totalPaginas is 1 and every matching row is returned.
        /// </summary>
        public List<tbWebS_FamiliasStd_Model> DevolveRegistos(int inCodigo, string  teDescricao, string teCodigo,string teUtilizador,int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            string strTrx = "";
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            string querPrincipal =   QueryPrincipal(ficheiro);
            // The count query's WHERE starts with inCodigo> 0 so each optional filter can be
            // appended with AND. Rows with inCodigo of zero or less are therefore never counted.
            string querySecundaria = "SELECT COUNT(*) FROM tbWebS_FamiliasStd WHERE inCodigo> 0";
            if (inCodigo>0)
            {
                strTrx += "   AND tbWebS_FamiliasStd.inCodigo= @inCodigo ";
                 querPrincipal =  querPrincipal.Replace("@inCodigo", strTrx);
                // The count query gets the code as literal text, while the main query uses the
                // @inCodigo parameter added below. Both queries run with the same param list.
                querySecundaria += string.Format("  AND tbWebS_FamiliasStd.inCodigo= {0} ", inCodigo);
                param.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                // Removing the token leaves the template's own WHERE clause unchanged when no code
                // filter is given.
                querPrincipal = querPrincipal.Replace("@inCodigo", "");
            }
            if (!string.IsNullOrEmpty(teDescricao ))
            {
                strTrx += "   AND tbWebS_FamiliasStd.teDescricao Like '%'+@teDescricao+'%' ";
                 querPrincipal =  querPrincipal.Replace("@teDescricao", strTrx);
                querySecundaria +="  AND tbWebS_FamiliasStd.teDescricao Like '%'+@teDescricao+'%' ";
                param.Add(new Connection.ParametrosSql("@teDescricao", teDescricao ));
            }
            else
            {
                querPrincipal = querPrincipal.Replace("@teDescricao", "");
            }
            if (!string.IsNullOrEmpty(teCodigo))
            {
                strTrx += "   AND tbWebS_FamiliasStd.teCodigo Like '%'+@teCodigo+'%' ";
                 querPrincipal =  querPrincipal.Replace("@teCodigo", strTrx);
                querySecundaria +="  AND tbWebS_FamiliasStd.teCodigo Like '%'+@teCodigo+'%' ";
                param.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                querPrincipal = querPrincipal.Replace("@teCodigo", "");
            }
            if (!string.IsNullOrEmpty(teUtilizador))
            {
                strTrx += "   AND tbWebS_FamiliasStd.teUtilizador Like '%'+@teUtilizador+'%' ";
                 querPrincipal =  querPrincipal.Replace("@teUtilizador", strTrx);
                querySecundaria +="  AND tbWebS_FamiliasStd.teUtilizador Like '%'+@teUtilizador+'%' ";
                param.Add(new Connection.ParametrosSql("@teUtilizador", teUtilizador));
            }
            else
            {
                querPrincipal = querPrincipal.Replace("@teUtilizador", "");
            }
            int nrRegistos = 0;
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // Pages are 1-based for the caller. For example, pagina 3 with numeroRegistos 20
                // becomes index 2, so primeiroRegisto is 40 and rows 41 to 60 are fetched.
                pagina--;
                int primeiroRegisto = pagina.Value * numeroRegistos.Value;
                // OFFSET/FETCH is appended after the whole template, so the template text must end
                // in an ORDER BY for SQL Server to accept it.
                querPrincipal += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", primeiroRegisto, numeroRegistos);
                // A windowed count puts the number of all matching rows, not just this page, into
                // a Total column on every returned row.
                querPrincipal = querPrincipal.Replace("@paginado", "Total = COUNT(*) OVER()");

                // Reads the single COUNT(*) value from the first cell of the first table. This
                // runs before the main query.
                nrRegistos = int.Parse(coneccao.GetRegistos(querySecundaria, param).Tables[0].Rows[0].ItemArray[0].ToString());

                // Rounds up: 45 rows at 20 per page gives 2.25, so 3 pages. Zero matching rows
                // gives 0 pages.
                totalPaginas = (int)Math.Ceiling((decimal)nrRegistos / numeroRegistos.Value);
            }
            else
            {
                totalPaginas = 1;
                // Without paging, the Total column is filled with the constant 0 so the result
                // keeps the same columns for the model.
                querPrincipal = querPrincipal.Replace("@paginado", "0 Total");
            }

            // Each DataRow of the first result table is passed to the model constructor, in the
            // order the query returns them.
            var sql = coneccao.GetRegistos(querPrincipal.ToString(), param).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_FamiliasStd_Model(tabela)).ToList();
            return sql;
        }
    }
}
