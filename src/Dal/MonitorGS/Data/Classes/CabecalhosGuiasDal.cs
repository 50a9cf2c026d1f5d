/*
 * Loads a SQL template from a file and fills its document-type placeholder with a numbered,
 * parameterised IN list. It then runs the query through the shared Connection and builds one
 * CabecalhosGuiasModel per returned row. DevolveGuias calls QueryPrincipal first because it edits
 * the template text before it calls GetRegistos.
 */
using Dal.MonitorGS.Data.Interfaces;
using Dal.MonitorGS.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.MonitorGS.Data.Classes
{
    public class CabecalhosGuiasDal : ICabecalhosGuiasDal
    {
        /// <summary>
        /// Created once per instance from the bd argument and reused by every query this class
        /// runs.
        /// </summary>
        private Connection coneccao;

        public CabecalhosGuiasDal(string bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            // ficheiro is a file path; the whole file is read and returned as the raw SQL text,
            // with its placeholders still in place.
            StreamReader sr = new StreamReader(ficheiro);
            sql.Append(sr.ReadToEnd());
            sr.Close();

            return sql.ToString();
        }
        public List<CabecalhosGuiasModel> DevolveGuias(List<string> tiposDocumento, int byFilial, string ficheiro)
        {
            string queryWhere = "";
            List< Connection.ParametrosSql > listaParam = new List<Connection.ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);

            // Each type gets its own numbered parameter, e.g. ["FT","GR"] gives " AND
            // tbVendas_Cabecalhos.teDocumento_Tipo IN (@tipoDocumento0,@tipoDocumento1) " and two
            // matching entries in listaParam.
            queryWhere = " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (";
            int indice = 0;
            foreach (var item in tiposDocumento)
            {
                string nomeParametro = "@tipoDocumento" + indice++;
                queryWhere += nomeParametro;
                listaParam.Add(new Connection.ParametrosSql(nomeParametro, item));
                if(item == tiposDocumento.Last())
                {
                    queryWhere += ") ";
                    break;
                }
                queryWhere += ",";
            }
            // The token here is the lowercase @documento, and string.Replace matches case, so the
            // template must use exactly that spelling.
            sql = sql.Replace("@documento", queryWhere);
            // @byFilial is added on every call, whatever the other filters are.
            listaParam.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            return coneccao.GetRegistos(sql,listaParam).Tables[0].AsEnumerable().Select(tabela => new CabecalhosGuiasModel(tabela)).ToList();
        }
    }
}
