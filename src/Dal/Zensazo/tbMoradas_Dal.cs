/*
 * Lists address rows from tbMoradas for an entity and entity type, starting from a SELECT read
 * from a file that holds the @inEntidade and @teEntidade_Tipo placeholders. A placeholder becomes
 * an AND clause with its parameter when the filter is given, or an empty string otherwise. Each
 * row becomes a tbMoradas_Model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe para efetuar as operações com a tabela tbMoradas.
    /// </summary> 
    public class tbMoradas_Dal
    {
        #region Public
        #region Vars Globais
        Connection coneccao;
        #endregion
        #region Construtor
        public tbMoradas_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion
        #region Métodos
        /// <summary>
        /// Método principal filtros
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var QueryFiltro = new StringBuilder();
            // Reads the whole file; a relative path resolves against the working directory.
            StreamReader reader = new StreamReader(ficheiro);

            QueryFiltro.Append(reader.ReadToEnd());

            reader.Close();

            return QueryFiltro.ToString();
        }

        /// <summary>
        /// Método que devolve tipos de documentos de acordo com os parametros passados.
        /// </summary>
        public List<tbMoradas_Model> DevolveRegistos(int inEntidade,string teEntidade_Tipo, string ficheiro)
        {
            string Campos = "";
            var parametros = new List<ParametrosSql>();
            String Query = QueryPrincipal(ficheiro);

            // Zero or a negative inEntidade leaves the entity unfiltered.
            if (inEntidade > 0)
            {
                Campos += " AND inEntidade = @inEntidade";
                Query = Query.Replace("@inEntidade", Campos);
                parametros.Add(new ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else
                Query = Query.Replace("@inEntidade", "");

            // A whitespace-only type counts as absent, unlike the IsNullOrEmpty checks in the
            // other classes here.
            if (!string.IsNullOrWhiteSpace(teEntidade_Tipo))
            {
                Campos += " AND teEntidade_Tipo = @teEntidade_Tipo";
                Query = Query.Replace("@teEntidade_Tipo", Campos);
                parametros.Add(new ParametrosSql("@teEntidade_Tipo", teEntidade_Tipo));
            }
            else
                Query = Query.Replace("@teEntidade_Tipo", "");

            // Rows come back in the order the file's SELECT gives, as nothing is appended after
            // the placeholders.
            return coneccao.GetRegistos(Query, parametros).Tables[0]
                                   .AsEnumerable()
                                   .Select(tabela => new tbMoradas_Model(tabela))
                                   .ToList();
        }

        #endregion

        #endregion
    }
}
