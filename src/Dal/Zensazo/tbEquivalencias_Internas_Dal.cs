/*
 * Lists rows of tbEquivalencias_Internas for an article using a SQL template read from a file,
 * where the @inArtigo placeholder becomes an article filter or is removed. The two listing methods
 * share the same flow and model mapping and differ only in which columns the filter matches.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbEquivalencias_Internas_Dal
    {
        private Connection coneccao;

        #region Contrutor

        public tbEquivalencias_Internas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos auxiliares
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader ler = new StreamReader(ficheiro);
            sb.Append(ler.ReadToEnd());
            ler.Close();
            return sb.ToString();
        }

        #endregion

        #region CRUD

        /// <summary>
        /// An idArtigo of zero or less drops the filter and returns every row the template selects;
        /// above zero keeps only the rows whose inArtigo equals it.
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistos(int idArtigo, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryPrincipal(ficheiro);
            if (idArtigo > 0)
            {
                filtro += "   AND tbEquivalencias_Internas.inArtigo=@inArtigo ";
                // The inserted clause brings back @inArtigo as a real parameter, bound by the
                // value added on the next line.
                sqlQuery = sqlQuery.Replace("@inArtigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@inArtigo", idArtigo));
            }
            else
            {
                sqlQuery = sqlQuery.Replace("@inArtigo", "");
            }
            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbEquivalencias_Internas_Model(tabela)).ToList();

        }


        /// <summary>
        /// Like DevolveRegistos, but a row matches when the article is either its inArtigo or its
        /// inComponente, so equivalences are found from both sides.
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistosV2(int idArtigo, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryPrincipal(ficheiro);
            if (idArtigo > 0)
            {
                // The single @inArtigo parameter is referenced twice in the clause, and both uses
                // bind to the same value.
                filtro += "   AND (tbEquivalencias_Internas.inArtigo=@inArtigo OR tbEquivalencias_Internas.inComponente=@inArtigo ) ";
                sqlQuery = sqlQuery.Replace("@inArtigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@inArtigo", idArtigo));
            }
            else
            {
                sqlQuery = sqlQuery.Replace("@inArtigo", "");
            }
            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbEquivalencias_Internas_Model(tabela)).ToList();

        }


        #endregion
    }
}
