/*
 * Reads occupation data from SQL template files through the shared Connection. DevolveOcupacao
 * adds an optional code filter and a fixed sort to the end of the template. DevolveRegistos
 * replaces a @funcionario token with an employee filter or with nothing. Both methods map each
 * result row to their model type.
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
    public class OfiOcupacao_Dal
    {
        Connection coneccao;

        public OfiOcupacao_Dal(string bd)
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


        public List<OfiOcupacao_Model> DevolveOcupacao(int inCodigo, String ficheiro)
        {
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            // The WHERE is appended to the end of the file text, so the template must end where a
            // WHERE clause can follow. A code of 0 or less returns all rows. For example, 7 yields
            // "... Where inCodigo = 7  ORDER BY webOrdem".
            if (inCodigo > 0) SQLQuery = SQLQuery + String.Format(" Where inCodigo = {0} ", inCodigo);
            SQLQuery = SQLQuery + " ORDER BY webOrdem";

            List<OfiOcupacao_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiOcupacao_Model(tabela)).ToList();

            return returnData;
        }

        public List<OfiUltimaOcupacao> DevolveRegistos(int funcionario, String ficheiro)
        {
            string parametros = "";
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            //parametro do funcionario
            if (funcionario >= 1)
            {
                parametros = String.Format(" AND inFuncionario = {0} ", funcionario);
                SQLQuery = SQLQuery.Replace("@funcionario", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@funcionario", "");

            List<OfiUltimaOcupacao> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiUltimaOcupacao(tabela)).ToList();

            return returnData;
        }

    }
}
