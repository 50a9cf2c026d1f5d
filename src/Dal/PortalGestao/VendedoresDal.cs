/*
 * Produces the sales analysis per salesperson by loading a SQL template file and filling its
 * tokens. #DATADE# and #DATAATE# take the date range, @Vendedores and @Familia take optional
 * filters, @documentosCp and @NCC take quoted type lists, and @CSU takes one document type. The
 * finished text runs with no SQL parameters, and each row becomes a VendedoresModel.
 */
using static Dal.Connection;
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Dal.PortalGestao
{
    public class VendedoresDal
    {
        //FAZER A LIGAÇÃO A BASE DE DADOS
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public VendedoresDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Ler ficheiro strings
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
        /// Obtem a análise de vendas dos vendedores
        /// </summary>
        /// <returns></returns>
        public List<VendedoresModel> GetAnaliseVendedores(DateTime dataDe,DateTime dataAte,List<int> idVendedor,int idFamilia,List<string> documentosCp, string documentoCsu, List<string> documentoNcc, string ficheiro)
        {
            string SQLQuery = QueryPrincipal(ficheiro);

            // The start keeps only its day, while the end is set to 23:59:59 of its day, so two
            // equal dates cover that whole day. The dates are inserted without quotes, so the
            // template must supply them.
            SQLQuery= SQLQuery.Replace("#DATADE#", dataDe.ToString("yyyy-MM-dd"));
            SQLQuery = SQLQuery.Replace("#DATAATE#", dataAte.ToString("yyyy-MM-dd 23:59:59"));

            if (idVendedor.Any())
            {
                // The ids are joined as integers. For example, [3,8] gives "AND Vendedor_Codigo in
                // (3,8)".
                var ids = string.Join(",", idVendedor);
                SQLQuery = SQLQuery.Replace("@Vendedores", "AND Vendedor_Codigo in (" + ids + ")");
            }
            else
                SQLQuery = SQLQuery.Replace("@Vendedores", "");

            // Only the quoted, comma-separated items are inserted, with no IN or parentheses, so
            // the template must wrap @documentosCp itself. An empty list leaves the token blank.
            // @NCC below follows the same rule.
            if (documentosCp.Any())
            {
                var stringDocs = "";
                foreach (var item in documentosCp)
                {
                    stringDocs += "'"+item?.Replace("'", "''") + "'" + ",";
                }

                SQLQuery = SQLQuery.Replace("@documentosCp", stringDocs.Substring(0, stringDocs.Length - 1));
            }
            else
                SQLQuery = SQLQuery.Replace("@documentosCp", "");

            if (idFamilia > 0)                
                SQLQuery = SQLQuery.Replace("@Familia", "AND Familia_Codigo=" + idFamilia);
            else
                SQLQuery = SQLQuery.Replace("@Familia", "");

            // The type has its quotes doubled but is not enclosed in quotes, so the template must
            // provide them. A null documentoCsu makes String.Replace remove the token.
            SQLQuery = SQLQuery.Replace("@CSU", documentoCsu?.Replace("'", "''"));

            if (documentoNcc.Any())
            {
                var stringDocs = "";
                foreach (var item in documentoNcc)
                {
                    stringDocs += "'" + item?.Replace("'", "''") + "'" + ",";
                }

                SQLQuery = SQLQuery.Replace("@NCC", stringDocs.Substring(0, stringDocs.Length - 1));
            }
            else
                SQLQuery = SQLQuery.Replace("@NCC", "");




            // The parameter list is empty, because every value is already written into the text.
            List<VendedoresModel> returnData = coneccao.GetRegistos(SQLQuery, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable().Select(tabela => new VendedoresModel(tabela)).ToList();

            return returnData;
        }


       
    }
}
