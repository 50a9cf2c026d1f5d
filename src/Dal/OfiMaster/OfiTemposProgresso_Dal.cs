/*
 * Returns time-progress rows for documents by loading a SQL template file and replacing four
 * tokens, each with an AND condition or with nothing. The filters are independent, so passing 0,
 * 0, null and 0 returns the template's rows with no extra filter. The template must contain a
 * WHERE for the AND fragments to attach to.
 */
using Model.OfiMaster;
using System.IO;
using System.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dal.OfiMaster
{
    public class OfiTemposProgresso_Dal
    {
        Connection coneccao;

        public OfiTemposProgresso_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Ler o Ficheiro e retornar o conteudo do ficheiro
        /// </summary>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder consultaSql = new StringBuilder();

            System.IO.StreamReader arqLayout = new System.IO.StreamReader(ficheiro);

            consultaSql.Append(arqLayout.ReadToEnd());
            arqLayout.Close();

            return consultaSql.ToString();
        }

        public List<OfiTemposProgresso_Model> DevolveRegistos(int filial, int numeroDocumento, string tipoDocumento, int funcionario, String ficheiro)
        {
            string parametros = "";
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            //parametro da filial
            if (filial >= 1)
            {
                parametros = String.Format(" AND byFilial = {0} ", filial);
                SQLQuery = SQLQuery.Replace("@filial", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@filial", "");

            //parametro do documento 
            if (numeroDocumento >= 1)
            {
                parametros = string.Format(" AND inDocumento_Numero = {0} ", numeroDocumento);
                SQLQuery = SQLQuery.Replace("@numeroDocumento", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@numeroDocumento", "");

            //parametro do tipo de documento 
            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                // Quotes in the type are doubled. For example, FT gives " AND teDocumento_Tipo =
                // 'FT' ".
                parametros = " AND teDocumento_Tipo = '" + tipoDocumento.Replace("'", "''") + "' ";
                SQLQuery = SQLQuery.Replace("@tipoDocumento", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@tipoDocumento", "");

            //parametro do funcionario
            if (funcionario >= 1)
            {
                // Only this condition is qualified with tbTempos, so the template must use that
                // table name or alias.
                parametros = String.Format(" AND tbTempos.inFuncionario = {0} ", funcionario);
                SQLQuery = SQLQuery.Replace("@funcionario", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@funcionario", "");

            // The parameter list stays empty, because all values are written into the text.
            List<OfiTemposProgresso_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiTemposProgresso_Model(tabela)).ToList();

            return returnData;
        }
    }
}
