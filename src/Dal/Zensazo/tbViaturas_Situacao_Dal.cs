/*
 * Reads situation rows from tbViaturas_Situacao, filtered by code and by part of the designation,
 * optionally one page at a time. A SQL template is read from ficheiro, and its placeholders are
 * replaced by AND conditions or removed. ORDER BY inCodigo and any OFFSET/FETCH are appended, and
 * each row of the first result table becomes a model.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbViaturas_Situacao_Dal
    {
        Connection coneccao;

        public tbViaturas_Situacao_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryBase = new StringBuilder();
            StreamReader leitorTexto = new StreamReader(ficheiro);
            queryBase.Append(leitorTexto.ReadToEnd());
            leitorTexto.Close();

            return queryBase.ToString();
        }

        public List<tbViaturas_Situacao_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiro)
        {
            string clausula = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (id > 0)
            {
                clausula = "   AND tbViaturas_Situacao.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", clausula);
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }
            // IsNullOrEmpty lets a whitespace-only designation through, so " " keeps only
            // designations that contain a space.
            if (!string.IsNullOrEmpty(designacao))
            {
                clausula = "   AND tbViaturas_Situacao.teDesignacao LIKE '%'+@teDesignacao+'%' ";
                query = query.Replace("@teDesignacao", clausula);
                parametros.Add(new ParametrosSql("@teDesignacao", designacao));
            }
            else
            {
                query = query.Replace("@teDesignacao", "");
            }

            // SQL Server needs this ordering before OFFSET/FETCH; it is appended without a leading
            // space, so the template must end in whitespace.
            query += $"ORDER BY inCodigo";

            if (pagina != null && pagina > 0 && numeroRegistos != null && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                // Page 1 with 25 records gives inicio 0 and rows 1 to 25; page 4 gives 3 × 25 = 75
                // skipped rows.
                int inicio = pagina.Value * numeroRegistos.Value;
                query += $" OFFSET {inicio} ROWS " +
                         $"FETCH NEXT {numeroRegistos} ROWS ONLY ";

                // The windowed count gives each row the total of all matching rows before paging;
                // unpaged results get a constant 0 instead.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable()
                                                                   .Select(tabela => new tbViaturas_Situacao_Model(tabela))
                                                                   .ToList();
        }
    }
}
