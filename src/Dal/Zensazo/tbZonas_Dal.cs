/*
 * Lists zones from tbZonas by loading a SQL template and filling or blanking its @byCodigo,
 * @teDescricao and @paginado tokens. It then appends ordering and optional OFFSET/FETCH paging
 * before mapping each row to a tbZonas_Model.
 */
namespace Dal.Zensazo
{
    using static Dal.Connection;
    using Model.Zensazo;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web;

    public class tbZonas_Dal
    {
        private Connection coneccao;

        public tbZonas_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

    

        internal String QueryPrincipal(String ficheiro)
        {
            StringBuilder str = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);
            str.Append(reader.ReadToEnd());
            reader.Close();

            return str.ToString();
        }

        public List<tbZonas_Model> DevolveRegistos(int byCodigo, string descricao, int? pagina, int? numeroRegistos, String ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);

            if (byCodigo > 0)
            {
                sql = sql.Replace("@byCodigo", "   AND tbZonas.byCodigo = @byCodigo ");
                parametros.Add(new ParametrosSql("@byCodigo", byCodigo.ToString()));
            }
            else
            {
                sql = sql.Replace("@byCodigo", "");
            }

            if (!String.IsNullOrEmpty(descricao))
            {
                // Matches the description anywhere in the text; any % or _ the caller passes acts
                // as a LIKE wildcard.
                sql = sql.Replace("@teDescricao", "   AND tbZonas.teDescricao LIKE '%'+@teDescricao+'%' ");
                parametros.Add (new ParametrosSql("@teDescricao", descricao));
            }
            else
            {
                sql = sql.Replace("@teDescricao", "");
            }


            // ORDER BY goes on the end of the template text, and SQL Server's OFFSET/FETCH needs
            // it there.
            sql += " ORDER BY tbZonas.byCodigo ";

            // Paging applies only when both values are positive; otherwise every matching row is
            // returned.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = (pagina != null) ? pagina - 1 : pagina = null;
                // Pages count from 1: page 3 with 20 rows per page gives skip 40 and returns rows
                // 41 to 60.
                var skip = pagina.Value * numeroRegistos.Value;

                sql += String.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip, numeroRegistos);

                // COUNT(*) OVER() gives every row the match count before OFFSET cuts the page,
                // which is enough to compute the number of pages; unpaged results carry Total 0.
                sql = sql.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                sql = sql.Replace("@paginado", "0 Total");
            }
            
            var registos = coneccao.GetRegistos(sql, parametros);
         
            return registos.Tables[0].AsEnumerable().Select(
                tabela => new tbZonas_Model(tabela)).ToList();

        }
    }
}
