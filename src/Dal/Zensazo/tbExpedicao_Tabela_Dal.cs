/*
 * Lists tbExpedicao_Tabela rows from a SQL template file, optionally restricted to one
 * byMeio_Expedicao value, and maps each row to a model.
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
    public class tbExpedicao_Tabela_Dal
    {
        private Connection coneccao;

        #region Contrutor

        public tbExpedicao_Tabela_Dal(string bd)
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
        /// A byMeio above zero filters to that value; zero or less replaces the placeholder with
        /// nothing and returns every row the template selects.
        /// </summary>
        public List<tbExpedicao_Tabela_Model> DevolveRegistos(int byMeio, string ficheiro)
        {
            var parametros = new List<Connection.ParametrosSql>();
            StringBuilder sqlQuery = new StringBuilder();
            // The template is edited in place, because StringBuilder.Replace changes this builder
            // instead of producing a new string.
            sqlQuery.Append(QueryPrincipal(ficheiro));

            if (byMeio > 0)
            {
                sqlQuery.Replace("@byMeio_Expedicao", " AND tbExpedicao_Tabela.byMeio_Expedicao = @byMeio_Expedicao");
                // Binds the @byMeio_Expedicao that the clause inserted above leaves in the query.
                parametros.Add(new Connection.ParametrosSql("@byMeio_Expedicao", byMeio));
            }
            else
            {
                sqlQuery.Replace("@byMeio_Expedicao", "");
            }
            return coneccao.GetRegistos(sqlQuery.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new tbExpedicao_Tabela_Model(tabela)).ToList();
        }
        #endregion
    }
}
