/*
 * Reads rows of tbGavetas, optionally narrowed by inCodigo, an exact teDescricao and inFilial. A
 * SQL template is loaded from a file, and three placeholder tokens in it are each replaced either
 * by an AND clause bound to a parameter or by nothing. The query then runs through Connection and
 * each returned row becomes a tbGavetas_Model. The class has no write methods.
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
    public class tbGavetas_Dal
    {
        private Connection coneccao;


        public tbGavetas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            // The interpolated string yields the path unchanged; the whole file is read as the SQL
            // template.
            StreamReader sr = new StreamReader($@"{ficheiro}");

            sb.Append(sr.ReadToEnd());

            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Obtem registos da tbGavetas
        /// </summary>
        /// <param name="inCodigo">Código</param>
        /// <param name="teDescricao">Descrição</param>
        /// <param name="inFilial">Filial</param>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>Lista de tbGavetas_Model</returns>
        public List<tbGavetas_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFilial, string ficheiro)
        {
            string queryString = "";

            List<ParametrosSql> parametros = new List<ParametrosSql>();

            string queryPrincipal = QueryPrincipal(ficheiro);
            // All three filters follow the same rule: a value of 0 or less, or a null or empty
            // description, removes the token. Otherwise the token becomes a clause that reuses the
            // same @ name, so the parameter added next binds to it. For inCodigo 4 the template
            // gets AND tbGavetas.inCodigo = @inCodigo with 4 bound.
            if (inCodigo > 0)
            {
                queryString = " AND tbGavetas.inCodigo = @inCodigo ";
                queryPrincipal = queryPrincipal.Replace("@inCodigo", queryString);
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(teDescricao))
            {
                // The description must match exactly; no LIKE pattern is used here.
                queryString = " AND tbGavetas.teDescricao = @teDescricao ";
                queryPrincipal = queryPrincipal.Replace("@teDescricao", queryString);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@teDescricao", "");
            }
            if (inFilial > 0)
            {
                queryString = " AND tbGavetas.inFilial = @inFilial ";
                queryPrincipal = queryPrincipal.Replace("@inFilial", queryString);
                parametros.Add(new ParametrosSql("@inFilial", inFilial));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inFilial", "");
            }

            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbGavetas_Model(tabela);
            }).ToList();
        }


    }
}
