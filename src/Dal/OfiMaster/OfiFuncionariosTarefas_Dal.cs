/*
 * Loads employee task rows from a SQL template file, and can mark a task as concluded. The read
 * methods first load the template text through QueryPrincipal. They then replace placeholder
 * tokens such as @datas, @inFuncionario and @documentos with literal SQL fragments, run the query
 * through the shared Connection and map each row to OfiFuncionariosTarefas_Model. AtualizaTarefa
 * instead runs a fixed parameterized UPDATE and reports the outcome through its return value and
 * its out message.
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
    public class OfiFuncionariosTarefas_Dal
    {
        /// <summary>
        /// Created once per instance from the database name and shared by every query in the class.
        /// </summary>
        Connection coneccao;

        public OfiFuncionariosTarefas_Dal(string bd)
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
            // Returns the whole file as one string. A relative path is resolved against the
            // process working directory, and a file that is missing or cannot be read throws.
            StringBuilder consultaSql = new StringBuilder();

            System.IO.StreamReader arqLayout = new System.IO.StreamReader(ficheiro);

            consultaSql.Append(arqLayout.ReadToEnd());
            arqLayout.Close();

            return consultaSql.ToString();
        }


        public List<OfiFuncionariosTarefas_Model> DevolveRegistos(List<string> documentos, int filial, int inFuncionario, DateTime dataInicio, DateTime dataFim, String ficheiro)
        {
            string parametros = "";
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            // String.Replace changes every occurrence of the token and leaves a template without
            // the token unchanged. Both bounds are formatted to the second and compared
            // inclusively.
            SQLQuery = SQLQuery.Replace("@datas", String.Format(" AND T.dhData_Inicio >= '{0:yyyy-MM-dd HH:mm:ss}' AND T.dhData_Inicio <= '{1:yyyy-MM-dd HH:mm:ss}'", dataInicio, dataFim));
            // The employee filter is applied for every value, including 0 and negatives. The other
            // template readers here skip such a filter when the value is below 1.
            SQLQuery = SQLQuery.Replace("@inFuncionario", String.Format(" AND T.inFuncionario = {0}", inFuncionario));

            //parametro do documento 
            if (documentos.Any(x => !string.IsNullOrWhiteSpace(x)))
            {
                parametros = " AND T.teDocumento_Tipo IN (";
                foreach (var doc in documentos.Where(x => !string.IsNullOrWhiteSpace(x)))
                {
                    // Single quotes are doubled so each type stays one SQL string literal. For
                    // example, ["FT","NC"] gives " AND T.teDocumento_Tipo IN ('FT','NC')".
                    parametros += "'" + doc.Replace("'", "''") + "',";
                }
                // Removes the comma left by the last loop pass before closing the list.
                parametros = parametros.Substring(0, parametros.Length - 1) + ")";
                SQLQuery = SQLQuery.Replace("@documentos", parametros);
            }
            else
                SQLQuery = SQLQuery.Replace("@documentos", "");


            // The parameter list stays empty, because every value is already written into the
            // text.
            List<OfiFuncionariosTarefas_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiFuncionariosTarefas_Model(tabela)).ToList();

            return returnData;
        }

        public List<OfiFuncionariosTarefas_Model> TarefasEmAberto_DevolveRegistos(int inFuncionario, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>();

            String SQLQuery = this.QueryPrincipal(ficheiro);

            SQLQuery = SQLQuery.Replace("@inFuncionario", String.Format(" AND T.inFuncionario = {0}", inFuncionario));

            List<OfiFuncionariosTarefas_Model> returnData = this.coneccao.GetRegistos(SQLQuery, listaParametros).Tables[0].AsEnumerable().Select(tabela => new OfiFuncionariosTarefas_Model(tabela)).ToList();

            return returnData;
        }


        /// <summary>
        /// Sets loConcluido to 1 on the task whose inCodigo matches, passing the id as a SQL
        /// parameter. saiMensagem starts as "0". It becomes "OK" once SetExecuta returns, or "Erro
        /// - " plus the exception message when SetExecuta throws.
        /// </summary>
        public bool AtualizaTarefa(int inTarefa, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sql = new StringBuilder();
            // The pieces are appended without newlines, so the leading spaces and tabs are what
            // keep the keywords apart in the single-line statement.
            sql.Append("UPDATE tbFuncionarios_Tarefas");
            sql.Append("      SET");
            sql.Append("\t\t     loConcluido = 1");
            sql.Append("      WHERE");
            sql.Append("\t\t        inCodigo = @inCodigo");


            List<Connection.ParametrosSql> listaParametros = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inCodigo", inTarefa),
            };

            try
            {
                this.coneccao.SetExecuta(sql.ToString(), listaParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }
    }
}
