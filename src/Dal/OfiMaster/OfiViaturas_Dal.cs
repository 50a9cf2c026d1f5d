/*
 * Returns vehicle history records from a SQL template file, filtered by document types, states, a
 * plate and a date range, newest first. The types and states are written into the text, while the
 * plate and the two dates are sent as SQL parameters. Each filter's token becomes an empty string
 * when its input is empty.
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
    public class OfiViaturas_Dal
    {
        Connection coneccao;

        public OfiViaturas_Dal(string bd)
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

        /// <summary>
        /// Obtem as ficas de viatura pelos filtros (Documento tipo | Estados | Matricula | Datas )
        /// </summary>
        /// <param name="estados"></param>
        /// <param name="incluiEstados"></param>
        /// <param name="documentos"></param>
        /// <param name="matricula"></param>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<OfiViaturasHistorico_Model> DevolveViaturasHistorico(List<int> estados, bool incluiEstados, List<string> documentos, string matricula, DateTime dataInicio, DateTime dataFim, String ficheiro)
        {
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            string parametros = "";
            String SQLQuery = this.QueryPrincipal(ficheiro);

            //parametro do documento 
            if (documentos.Any())
            {
                parametros = " AND teDocumento_Tipo IN (";
                foreach (var doc in documentos)
                {
                    parametros += "'" + doc?.Replace("'", "''") + "',";
                }
                parametros = parametros.Substring(0, parametros.Length - 1) + ") ";
                SQLQuery = SQLQuery.Replace("@teDocumentoTipo", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@teDocumentoTipo", "");

            //Filtro do estado
            if (estados.Any())
            {
                // When incluiEstados is true, only the listed states are kept; when false, they
                // are excluded. For example, [1,3] with false gives " AND
                // tbVendas_Cabecalhos.inEstado NOT IN (1,3) ".
                parametros = incluiEstados == true ? " AND tbVendas_Cabecalhos.inEstado IN (" : " AND tbVendas_Cabecalhos.inEstado NOT IN (";
                foreach (var item in estados)
                {
                    parametros += $"{item},";
                }
                parametros = parametros.Substring(0, parametros.Length - 1) + ") ";
                SQLQuery = SQLQuery.Replace("@teEstados", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@teEstados", "");

            //Filtro da matricula
            if (!String.IsNullOrEmpty(matricula))
            {
                // The token is replaced by a fragment that names @teProcesso again, this time as a
                // real SQL parameter; the single Replace pass leaves that new occurrence in place.
                // Hyphens are removed on both sides, so "12-AB-34" and "12AB34" match the same
                // row.
                parametros = " AND  Replace(teProcesso, '-', '') = @teProcesso";
                SQLQuery = SQLQuery.Replace("@teProcesso", parametros);
                listaParametros.Add(new Connection.ParametrosSql("@teProcesso", matricula.Replace("-", "")));
            }
            else
                SQLQuery = SQLQuery.Replace("@teProcesso", "");


            //parametro das Datas
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                parametros = " AND tbVendas_Cabecalhos.dhData_Emissao >= @dataInicio";
                SQLQuery = SQLQuery.Replace("@dataInicio", parametros);
                listaParametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio.ToString("yyyy-MM-dd") + " 00:00:00"));

                parametros = "   AND tbVendas_Cabecalhos.dhData_Emissao <= @dataFim  ";
                SQLQuery = SQLQuery.Replace("@dataFim", parametros);
                listaParametros.Add(new Connection.ParametrosSql("@dataFim", dataFim.ToString("yyyy-MM-dd") + " 23:59:59"));
            }
            else
            {
                SQLQuery = SQLQuery.Replace("@dataInicio", string.Empty);
                SQLQuery = SQLQuery.Replace("@dataFim", string.Empty);
            }
             

            // ORDER BY is appended to the end of the text, so the template must not end with its
            // own ORDER BY.
            SQLQuery = SQLQuery + " ORDER BY dhData_Emissao DESC ";

            List<OfiViaturasHistorico_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiViaturasHistorico_Model(tabela)).ToList();

            return returnData;
        }
    }
}
