/*
 * Fetches documentation rows from a SQL template file holding two placeholders, @inCodigo and
 * @teChave, each replaced by an AND filter or removed, then maps each row of the first result
 * table to a tbDocumentacao_Model.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Model.Zensazo;
using Model;

namespace Dal.Zensazo
{
    public class tbDocumentacao_Dal
    {
        private Connection coneccao;

        public tbDocumentacao_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader re = new StreamReader(ficheiro);
            sql.Append(re.ReadToEnd());
            re.Close();
            return sql.ToString();
        }
        
        public List<tbDocumentacao_Model> DevolveRegistos(int inCodigo, string teChave, bool pesquisaChave, string ficheiro)
        {
            string sqlCodigo = "";
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();

            string strSql = QueryPrincipal(ficheiro);

            // A positive inCodigo, e.g. 12, adds a filter on inCodigo = 12; otherwise the
            // placeholder is dropped and no code filter applies.
            if (inCodigo > 0)
            {
                sqlCodigo = "  AND inCodigo = @inCodigo ";
                strSql = strSql.Replace("@inCodigo", sqlCodigo);
                listaParamSql.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
                strSql = strSql.Replace("@inCodigo", "");

            // The key filter depends on the pesquisaChave flag, not on teChave itself: with the
            // flag false teChave is ignored, and with it true teChave is bound exactly as passed.
            if (pesquisaChave == true)
            {
                sqlCodigo = "  AND teChave = @teChave ";
                strSql = strSql.Replace("@teChave", sqlCodigo);
                listaParamSql.Add(new Connection.ParametrosSql("@teChave", teChave));
            }
            else
                strSql = strSql.Replace("@teChave", "");


            return coneccao.GetRegistos(strSql, listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDocumentacao_Model(tabela)).ToList();
        }
        
    }
}
