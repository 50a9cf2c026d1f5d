/*
 * Searches tbCanal_Venda using a SQL template file. It fills the code and description placeholders
 * with optional filters and always sorts by code before mapping the rows to tbCanal_Venda_Model.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
   public class tbCanal_Venda_Dal
    {
        private Connection coneccao;

        public tbCanal_Venda_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);

            query.Append(reader.ReadToEnd());

            reader.Close();

            return query.ToString();
        }
        //Codigo e Designação são usados para pesquisa.
        public List<tbCanal_Venda_Model> DevolveRegistos(string designacao, int id ,string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // filtro is still empty at this point, so += gives just this clause. A positive id
            // filters by exact code; otherwise the token is removed.
            if (id > 0)
            {
                filtro += "   AND tbCanal_Venda.inCodigo= @inCodigo ";
                query = query.Replace("@inCodigo", filtro);
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                query = query.Replace("@inCodigo", "");

            if (!string.IsNullOrEmpty(designacao))
            {
                // This is a substring match: the parameter is wrapped in % inside SQL, so "web"
                // finds any description that contains it.
                filtro = "   AND (tbCanal_Venda.teDescricao like '%'+@teDescricao+'%') ";
                query = query.Replace("@teDescricao", filtro);
                parametros.Add(new ParametrosSql("@teDescricao", designacao));
            }
            else
                query = query.Replace("@teDescricao", "");



            // The leading space keeps ORDER BY apart from whatever text the template ends with.
            query += " ORDER BY tbCanal_Venda.inCodigo ";

            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCanal_Venda_Model(tabela);
            }).ToList();
        }
    }
}
