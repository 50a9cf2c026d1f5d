/*
 * Loads service header rows from a SQL template file, replacing each of three placeholders with an
 * equality filter when its argument is set or with nothing when it is not, then running the query
 * through the shared Connection and mapping each row of the first result table to a
 * tbCabecalhos_Servicos_Model. It adds no ordering or paging, so row order is whatever the
 * template's own SQL gives.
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
    public class tbCabecalhos_Servicos_Dal
    {
        private Connection coneccao;

        public tbCabecalhos_Servicos_Dal(string bd)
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

        public List<tbCabecalhos_Servicos_Model> DevolveRegistos(string teDocumento_Tipo, int inDocumento_Numero, int inServico, string ficheiro)
        {
            // filtro is reused for each clause; only its current value is passed to Replace, so
            // reuse does not carry clauses across.
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // A null or empty type leaves the placeholder blank, matching every type.
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                filtro = "   AND tbCabecalhos_Servicos.teDocumento_Tipo = @teDocumento_Tipo ";
                query = query.Replace("@teDocumento_Tipo", filtro);
                parametros.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
                query = query.Replace("@teDocumento_Tipo", "");

            // Numbers of zero or less mean no filter; a set number is sent as its string form.
            if (inDocumento_Numero > 0)
            {
                filtro = " AND tbCabecalhos_Servicos.inDocumento_Numero = @inDocumento_Numero ";
                query = query.Replace("@inDocumento_Numero", filtro);
                parametros.Add(new ParametrosSql("@inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
                query = query.Replace("@inDocumento_Numero", "");

            if (inServico > 0)
            {
                filtro = " AND tbCabecalhos_Servicos.inServico = @inServico ";
                query = query.Replace("@inServico", filtro);
                parametros.Add(new ParametrosSql("@inServico", inServico.ToString()));
            }
            else
                query = query.Replace("@inServico", "");

            var dt = coneccao.GetRegistos(query, parametros);

            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCabecalhos_Servicos_Model(tabela);
            }).ToList();
        }
    }
}
