/*
 * Lists service documents by loading a SQL template file and replacing its @documentos and @filial
 * tokens with inline filters on tbVendas_Cabecalhos. Each row is then mapped to OfiServicos_Model.
 * A filter is dropped when its list is empty or its branch number is below 1.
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
    public class OfiServicos_Dal
    {
        Connection coneccao;

        public OfiServicos_Dal(string bd)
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


        public List<OfiServicos_Model> DevolveRegistos(List<string> documentos, int filial, String ficheiro)
        {
            string parametros = "";
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            //parametro do documento 
            if (documentos.Any())
            {
                parametros = " AND tbVendas_Cabecalhos.teDocumento_Tipo IN (";
                foreach (var doc in documentos)
                {
                    parametros += "'" + doc?.Replace("'", "''") + "',";
                }
                // Cuts the trailing comma. For example, ["OR"] gives " AND
                // tbVendas_Cabecalhos.teDocumento_Tipo IN ('OR') ".
                parametros = parametros.Substring(0, parametros.Length - 1) + ") ";
                SQLQuery = SQLQuery.Replace("@documentos", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@documentos", "");

            //parametro da filial
            if (filial >= 1)
            {
                // The parametros variable is reused here, which is harmless because the document
                // fragment has already been written into SQLQuery.
                parametros = String.Format(" AND tbVendas_Cabecalhos.byFilial = {0} ", filial);
                SQLQuery = SQLQuery.Replace("@filial", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@filial", "");

            // All values are written into the text, so the parameter list passed stays empty.
            List<OfiServicos_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiServicos_Model(tabela)).ToList();

            return returnData;
        }
    }
}
