/*
 * Lists, inserts, updates and deletes task rows in tbFuncionarios_Tarefas, each linked to an
 * employee, a document type and number, a date range, a description and a completed flag. Listing
 * starts from a SQL template file and lets Connection.QueryBuilder turn a list of column filters
 * into conditions and parameters. It then handles the employee group filter itself and sorts by
 * code. Inserts leave the code to the database and read it back with SCOPE_IDENTITY in the same
 * batch. Every write catches exceptions and reports them through the out message, returning 0 or
 * false.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Holds only the Connection created from bd; every method builds its own SQL and parameters
    /// per call.
    /// </summary>
    public class tbFuncionarios_Tarefas_Dal
    {
        private Connection coneccao;

        public tbFuncionarios_Tarefas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the full text of the template file at the given path. DevolveRegistos expects
            // it to contain the @inGrupo token, and passes it to QueryBuilder by ref, which may
            // rewrite it.
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());

            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Obtem registos dos funcionarios tarefas
        /// </summary>
        /// <param name="inCodigo">Codigo</param>
        /// <param name="inFuncionario">Codigo Funcionario</param>
        /// <param name="teDocumento_Tipo">Tipo Documento</param>
        /// <param name="inDocumento_Numero">Numero Documento</param>
        /// <param name="dhData_Inicio">Data inicio</param>
        /// <param name="dhData_Fim">Data Fim</param>
        /// <param name="teDescricao">Descricao</param>
        /// <param name="inGrupo"> Grupo de Funcionario </param>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>Lista de tbFuncionarios_Tarefas_Model</returns>
        public List<tbFuncionarios_Tarefas_Model> DevolveRegistos(int inCodigo, int inFuncionario, string teDocumento_Tipo, int inDocumento_Numero, DateTime dhData_Inicio, DateTime dhData_Fim, string teDescricao, int inGrupo, string ficheiro)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string queryPrincipal = QueryPrincipal(ficheiro);

            // Each entry pairs a column name, in some cases followed by a bar and a word, with the
            // value to filter on. How each entry is compared, and which values count as no filter,
            // is decided inside QueryBuilder. inGrupo is not in this list because its column
            // belongs to the Funcionarios table in the query and is handled below.
            List<(string, object)> filtros = new List<(string, object)>()
            {
              ("inCodigo", inCodigo),
              ("inFuncionario", inFuncionario),
              ("teDocumento_Tipo|IGUAL", teDocumento_Tipo),
              ("inDocumento_Numero",inDocumento_Numero),
              ("dhData_Inicio|MAIOR", dhData_Inicio),
              ("dhData_Fim|MENOR", dhData_Fim),
              ("teDescricao|CONTIDA", teDescricao)
            };

            // QueryBuilder receives the template by ref and may change it, and its returned list
            // replaces the empty one created above, so any parameter must be added after this
            // call. The ORDER BY below also qualifies the code with Tarefas, so the template must
            // give the task table that name.
            parametros = coneccao.QueryBuilder("Tarefas", filtros, ref queryPrincipal);

            // A group of 0 or less means no group filter, and the token is removed so it never
            // reaches the server as an unbound name. For inGrupo 3 the token becomes AND
            // Funcionarios.inGrupo = @inGrupo and 3 is bound to it.
            if (inGrupo > 0)
            {
                queryPrincipal = queryPrincipal.Replace("@inGrupo", " AND Funcionarios.inGrupo = @inGrupo");
                parametros.Add(new ParametrosSql("@inGrupo", inGrupo));
            }
            else
            {
                queryPrincipal = queryPrincipal.Replace("@inGrupo", string.Empty);
            }
            // Appended last, after every token has been replaced, so the template's text must end
            // where an ORDER BY can follow.
            queryPrincipal += " ORDER BY Tarefas.inCodigo ";

            // Each DataRow of the first result set becomes one model; no rows gives an empty list.
            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbFuncionarios_Tarefas_Model(tabela);
            }).ToList();
        }


        /// <summary>
        /// Adiciona registo tbFuncionarios_Tarefas
        /// </summary>
        /// <param name="modelo">Modelo tbFuncionarios_Tarefas_Model</param>
        /// <param name="saiMensagem">Ok - Sucesso senão Erro</param>
        /// <returns>int</returns>
        public int InsereRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            // Both the success and the failure branch below overwrite this value before the method
            // returns.
            saiMensagem = "0";
            StringBuilder sb = new StringBuilder();

            // inCodigo is not in the column list; it is left to the database and read back through
            // SCOPE_IDENTITY below.
            sb.Append("INSERT INTO tbFuncionarios_Tarefas          ");
            sb.Append("(                                           ");
            sb.Append("   teDocumento_Tipo                         ");
            sb.Append("   ,inFuncionario                           ");
            sb.Append("   ,inDocumento_Numero                      ");
            sb.Append("   ,dhData_Inicio                           ");
            sb.Append("   ,dhData_Fim                              ");
            sb.Append("   ,teDescricao                             ");
            sb.Append("   ,loConcluido                             ");
            sb.Append(")                                           ");
            sb.Append("VALUES                                      ");
            sb.Append("(                                           ");
            sb.Append("	@teDocumento_Tipo                         ");
            sb.Append("   ,@inFuncionario                          ");
            sb.Append("   ,@inDocumento_Numero                     ");
            sb.Append("   ,@dhData_Inicio                          ");
            sb.Append("   ,@dhData_Fim                             ");
            sb.Append("   ,@teDescricao                            ");
            sb.Append("   ,@loConcluido                            ");
            sb.Append(")                                           ");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            parametros.Add(new ParametrosSql("@inFuncionario", modelo.inFuncionario));
            parametros.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            parametros.Add(new ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio));
            parametros.Add(new ParametrosSql("@dhData_Fim", modelo.dhData_Fim));
            parametros.Add(new ParametrosSql("@teDescricao", modelo.teDescricao));
            parametros.Add(new ParametrosSql("@loConcluido", modelo.loConcluido));

            try
            {
                // The SELECT is appended to the same command so it runs in the same scope as the
                // INSERT. SCOPE_IDENTITY then gives the identity value created by this insert, and
                // ISNULL maps a missing value to 0. The first column of the first row is parsed,
                // so a new row with code 42 returns 42 and "OK".
                sb.Append("; SELECT CAST(ISNULL(SCOPE_IDENTITY(),0) AS INT)");
                string saiResultado = coneccao.GetRegistos(sb.ToString(), parametros).Tables[0].Rows[0][0].ToString();
                saiMensagem = "OK";
                return int.Parse(saiResultado);
            }
            catch (Exception ex)
            {
                // Any failure, in the insert or in reading the result, returns 0 with the message
                // after "Erro - ". A 0 together with "OK" can also occur when no identity value
                // was produced.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Altera registo tbFuncionarios_Tarefas
        /// </summary>
        /// <param name="modelo">Modelo tbFuncionarios_Tarefas_Model</param>
        /// <param name="saiMensagem">Ok - Sucesso senão Erro</param>
        /// <returns>bool</returns>
        public bool AlteraRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder sb = new StringBuilder();

            // Every column except inCodigo is overwritten from the model, including inFuncionario,
            // so the update can move a task to another employee. The row is found by inCodigo
            // alone.
            sb.Append("UPDATE tbFuncionarios_Tarefas                 ");
            sb.Append("SET                                           ");
            sb.Append("   teDocumento_Tipo = @teDocumento_Tipo       ");
            sb.Append("   ,inFuncionario = @inFuncionario            ");
            sb.Append("   ,inDocumento_Numero = @inDocumento_Numero  ");
            sb.Append("   ,dhData_Inicio = @dhData_Inicio            ");
            sb.Append("   ,dhData_Fim = @dhData_Fim                  ");
            sb.Append("   ,teDescricao = @teDescricao                ");
            sb.Append("   ,loConcluido = @loConcluido                ");
            sb.Append("WHERE                                         ");
            sb.Append("  inCodigo = @inCodigo                        ");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            parametros.Add(new ParametrosSql("@inFuncionario", modelo.inFuncionario));
            parametros.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            parametros.Add(new ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio));
            parametros.Add(new ParametrosSql("@dhData_Fim", modelo.dhData_Fim));
            parametros.Add(new ParametrosSql("@teDescricao", modelo.teDescricao));
            parametros.Add(new ParametrosSql("@loConcluido", modelo.loConcluido));

            // true only means SetExecuta returned without an exception; the number of changed rows
            // is not checked.
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Apaga registo tbFuncionarios_Tarefas
        /// </summary>
        /// <param name="inCodigo">Codigo</param>
        /// <param name="saiMensagem">Ok - Sucesso senão Erro</param>
        /// <returns>bool</returns>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder sb = new StringBuilder();

            // Removes the rows whose inCodigo equals the given code; the value is bound as a
            // parameter rather than placed in the text.
            sb.Append("DELETE FROM tbFuncionarios_Tarefas   WHERE inCodigo = @inCodigo");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", inCodigo));

            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
