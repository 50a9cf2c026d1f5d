/*
 * Reads and updates the sub-families held in tbSubFamilias. DevolveRegistos fills the placeholder
 * tokens of a template read from a file, and adds each active filter to a separate COUNT query as
 * well so both count the same rows. With paging it runs that count first to work out the number of
 * pages, then runs the page query. AlteraRegisto changes only the description and the order of one
 * sub-family.
 */
using Model.Gestoc;
using System.Collections.Generic;
using System.Data;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbSubFamilias_Dal
    {
        private Connection coneccao;

        public tbSubFamilias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the full text of the template file. Any error opening or reading the file is
        /// raised to the caller.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            Query.Append(sr.ReadToEnd());
            sr.Close();

            return Query.ToString();
        }

        /// <summary>
        /// Consulta do registos
        /// </summary>
        /// <param name="inCodigo">codigo</param>
        /// <param name="teDescricao">descrição</param>
        /// <param name="ficheiro">caminho para ficheiro com a query principal</param>
        /// <returns></returns>
        public List<tbSubFamilias_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFamilia,
            int? pagina, int? numeroRegistos, string ficheiro, out int totalPaginas)
        {
            List<Connection.ParametrosSql> ParametrosCon = new List<Connection.ParametrosSql>();

            StringBuilder Query = new StringBuilder();
            Query.Append(QueryPrincipal(ficheiro));

            // The fixed "WHERE inCodigo> 0" lets each filter be added as a plain " AND ..."
            // clause. Both queries are sent with the same parameter list.
            string QueryCount = "SELECT COUNT(*) FROM tbSubFamilias WHERE inCodigo> 0";

            if (inCodigo > 0)
            {
                Query.Replace("@inCodigo", " AND tbSubFamilias.inCodigo = @inCodigo");
                QueryCount += " AND tbSubFamilias.inCodigo = @inCodigo";
                ParametrosCon.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                Query.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(teDescricao))
            {
                // The '%' on both sides matches the text anywhere in the description. Because the
                // value is bound as a parameter, any % or _ the user types still acts as a LIKE
                // wildcard.
                Query.Replace("@teDescricao", " AND tbSubFamilias.teDescricao like '%'+@teDescricao+'%'");
                QueryCount += " AND tbSubFamilias.teDescricao like '%'+@teDescricao+'%'";
                ParametrosCon.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                Query.Replace("@teDescricao", "");
            }
            if (inFamilia > 0)
            {
                Query.Replace("@inFamilia", " AND tbSubFamilias.inFamilia = @inFamilia");
                QueryCount += " AND tbSubFamilias.inFamilia = @inFamilia";
                ParametrosCon.Add(new Connection.ParametrosSql("@inFamilia", inFamilia));
            }
            else
            {
                Query.Replace("@inFamilia", "");
            }

            // ORDER BY is appended after all the tokens have been replaced, so the template must
            // not end with its own ORDER BY. OFFSET/FETCH below needs this ORDER BY to come before
            // it.
            Query.Append("   ORDER BY tbSubFamilias.teDescricao");

            int totalRegistos = 0;

            // Paging applies only when both values are given and positive. For example, pagina = 3
            // and numeroRegistos = 20 give pagina 2 and skiprows 40, which is rows 41 to 60. If 45
            // rows match, Ceiling(45 / 20) gives 3 pages. The decimal cast is what rounds up,
            // since integer division would give 2.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina -= 1;
                var skiprows = pagina * numeroRegistos;

                Query.Append($" OFFSET {skiprows} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");

                // The template must hold @paginado where a column can go. Here it becomes a window
                // count named Total, and without paging it becomes the constant 0 Total.
                Query = Query.Replace("@paginado", $"Total = COUNT(*) OVER()");
                // A separate round trip that runs before the page query. Its first cell is parsed
                // as the number of matching rows.
                totalRegistos = int.Parse(coneccao.GetRegistos(QueryCount, ParametrosCon).Tables[0].Rows[0].ItemArray[0].ToString());

                totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)numeroRegistos.Value);
            }
            else
            {
                // Without paging, one page is reported and totalRegistos stays 0. That 0 is what
                // each model receives.
                totalPaginas = 1;
                Query = Query.Replace("@paginado", $"0 Total");
            }

            DataTable TabelaDados = coneccao.GetRegistos(Query.ToString(), ParametrosCon).Tables[0];

            // Every model gets the same totalRegistos value, taken from the count query.
            return TabelaDados.AsEnumerable().Select(tabela => new tbSubFamilias_Model(tabela, totalRegistos)).ToList();
        }

        /// <summary>
        /// Changes teDescricao and inOrdem only on the row that matches both inCodigo and
        /// inFamilia. If the model's inFamilia differs from the stored one, no row is updated.
        /// Errors come back as false with "Erro - " and the exception message.
        /// </summary>
        public bool AlteraRegisto(tbSubFamilias_Model model, out string saiM)
        {
            StringBuilder StrQuery = new StringBuilder();
            StrQuery.Append("UPDATE tbSubFamilias");
            StrQuery.Append("\t\t    SET teDescricao = @teDescricao");
            StrQuery.Append("          , inOrdem = @inOrdem");
            StrQuery.Append("\t\t    WHERE inCodigo=@inCodigo and inFamilia = @inFamilia");

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo",model.inCodigo),
                new Connection.ParametrosSql("@teDescricao",model.teDescricao),
                new Connection.ParametrosSql("@inOrdem",model.inOrdem),
                new Connection.ParametrosSql("@inFamilia", model.inFamilia)
            };

            try
            {
                coneccao.SetExecuta(StrQuery.ToString(), parms);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = $"Erro - {ex.Message}";
                return false;
            }
        }
    }
}
