/*
 * Reads, inserts and updates employee schedule rows in tbFuncionarios_Horario, each holding a
 * period number and a start and end time for every weekday. Reads load a SQL template from the
 * file path the caller passes, splice an employee filter into a placeholder token and turn each
 * returned row into a model through its DataRow constructor. Inserts number rows per employee:
 * GetMaxByCodigo runs first and supplies the next code, which is then written and returned. All
 * SQL goes through the one Connection built in the constructor. A failing insert or update
 * statement is reported through the out message instead of throwing.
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
    /// Holds no state besides the Connection; each method builds its own SQL text and parameter
    /// list on every call.
    /// </summary>
    public class tbFuncionarios_Horario_Dal
    {
        private Connection coneccao;

        public tbFuncionarios_Horario_Dal(string bd)
        {
            // The bd string is passed straight to Connection, and every method of this class uses
            // this one object.
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Returns the whole content of the file at the given path as the SQL template. Callers
            // then replace tokens such as @byFuncionario in it; if a token is missing, Replace
            // leaves the text as it is and that filter is simply not applied.
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());

            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Obtem registos dos funcionarios horarios
        /// </summary>
        /// <param name="idFuncionario">Codigo Funcionario</param>
        /// <param name="ficheiro">Ficheiro</param>
        /// <returns>Lista de tbFuncionarios_Horario_Model</returns>
        public List<tbFuncionarios_Horario_Model> DevolveRegistos(int idFuncionario, string ficheiro)
        {

            string queryString = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();

            string queryPrincipal = QueryPrincipal(ficheiro);
            // The clause reuses the name @byFuncionario, so after the Replace the template's token
            // becomes a real condition that binds to the parameter added below. String.Replace
            // makes a single pass, so the inserted name is not replaced again. The filter is
            // always added, so an idFuncionario of 0 only matches rows whose inFuncionario is 0.
            queryString += "   AND tbFuncionarios_Horario.inFuncionario = @byFuncionario";
            queryPrincipal = queryPrincipal.Replace("@byFuncionario", queryString);
            parametros.Add(new ParametrosSql("@byFuncionario", idFuncionario));

            // Tables[0] is the first result set; each DataRow is handed to the model's
            // constructor, and a query with no rows gives an empty list.
            return coneccao.GetRegistos(queryPrincipal, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbFuncionarios_Horario_Model(tabela);
            }).ToList();
        }
        /// <summary>
        /// Adiciona registo tbFuncionarios_Horario
        /// </summary>
        /// <param name="model">Modelo tbFuncionarios_Horario_Model</param>
        /// <param name="saiM">Ok - Sucesso senão Erro</param>
        /// <returns>int</returns>
        public int AdicionaRegisto(tbFuncionarios_Horario_Model model, out string saiM)
        {
            //Vai buscar o maximo codigo
            int inCodigo = GetMaxByCodigo(model.inFuncionario);

            // The column list and the value list must stay in the same order, with one entry in
            // parametros for each @ name. The code written is the one computed above, not
            // model.inCodigo, so whatever code the model carries is ignored on insert.
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO tbFuncionarios_Horario");
            sb.Append("      (");
            sb.Append("           [inCodigo]");
            sb.Append("		    ,[inFuncionario]");
            sb.Append("          ,[inPeriodo]");
            sb.Append("		    ,[dhSegunda_Inicio]");
            sb.Append("		    ,[dhSegunda_Fim]");
            sb.Append("		    ,[dhTerca_Inicio]");
            sb.Append("		    ,[dhTerca_Fim]");
            sb.Append("		    ,[dhQuarta_Inicio]");
            sb.Append("		    ,[dhQuarta_Fim]");
            sb.Append("		    ,[dhQuinta_Inicio]");
            sb.Append("		    ,[dhQuinta_Fim]");
            sb.Append("		    ,[dhSexta_Inicio]");
            sb.Append("		    ,[dhSexta_Fim]");
            sb.Append("		    ,[dhSabado_Inicio]");
            sb.Append("		    ,[dhSabado_Fim]");
            sb.Append("		    ,[dhDomingo_Inicio]");
            sb.Append("		    ,[dhDomingo_Fim]");
            sb.Append("		    ,[loAlterado]");
            sb.Append("		)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @inCodigo");
            sb.Append("		    ,@inFuncionario");
            sb.Append("          ,@inPeriodo");
            sb.Append("		    ,@dhSegunda_Inicio");
            sb.Append("		    ,@dhSegunda_Fim");
            sb.Append("		    ,@dhTerca_Inicio");
            sb.Append("		    ,@dhTerca_Fim");
            sb.Append("		    ,@dhQuarta_Inicio");
            sb.Append("		    ,@dhQuarta_Fim");
            sb.Append("		    ,@dhQuinta_Inicio");
            sb.Append("		    ,@dhQuinta_Fim");
            sb.Append("		    ,@dhSexta_Inicio");
            sb.Append("		    ,@dhSexta_Fim");
            sb.Append("		    ,@dhSabado_Inicio");
            sb.Append("		    ,@dhSabado_Fim");
            sb.Append("		    ,@dhDomingo_Inicio");
            sb.Append("		    ,@dhDomingo_Fim");
            sb.Append("		    ,@loAlterado");
            sb.Append("         )");
            // Sent in the same command text as the INSERT, so it runs right after the new row is
            // written and receives the table name as its argument.
            sb.Append("EXEC WebTrataCamposNulls 'tbFuncionarios_Horario'");



            // loAlterado is written from the model as it is; nothing in this method sets or
            // changes it.
            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
            new ParametrosSql("@inCodigo", inCodigo),
            new ParametrosSql("@inFuncionario", model.inFuncionario),
            new ParametrosSql("@inPeriodo", model.inPeriodo),
            new ParametrosSql("@dhSegunda_Inicio", model.dhSegunda_Inicio),
            new ParametrosSql("@dhSegunda_Fim", model.dhSegunda_Fim),
            new ParametrosSql("@dhTerca_Inicio", model.dhTerca_Inicio),
            new ParametrosSql("@dhTerca_Fim", model.dhTerca_Fim),
            new ParametrosSql("@dhQuarta_Inicio", model.dhQuarta_Inicio),
            new ParametrosSql("@dhQuarta_Fim", model.dhQuarta_Fim),
            new ParametrosSql("@dhQuinta_Inicio", model.dhQuinta_Inicio),
            new ParametrosSql("@dhQuinta_Fim", model.dhQuinta_Fim),
            new ParametrosSql("@dhSexta_Inicio", model.dhSexta_Inicio),
            new ParametrosSql("@dhSexta_Fim", model.dhSexta_Fim),
            new ParametrosSql("@dhSabado_Inicio", model.dhSabado_Inicio),
            new ParametrosSql("@dhSabado_Fim", model.dhSabado_Fim),
            new ParametrosSql("@dhDomingo_Inicio", model.dhDomingo_Inicio),
            new ParametrosSql("@dhDomingo_Fim", model.dhDomingo_Fim),
            new ParametrosSql("@loAlterado", model.loAlterado)

            };

            // Only the statement execution is guarded. On success the caller gets the new code and
            // "OK"; on an exception it gets 0 and the message after "Erro - ". An exception from
            // GetMaxByCodigo happens before this block, so it is not caught here and leaves the
            // method.
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiM = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Altera registo tbFuncionarios_Horario
        /// </summary>
        /// <param name="model">Modelo tbFuncionarios_Horario_Model</param>
        /// <param name="saiM">Ok - Sucesso senão Erro</param>
        /// <returns>bool</returns>
        public bool AlteraRegisto(tbFuncionarios_Horario_Model model, out string saiM)
        {
            // Every column, including the two key columns, is set from the model. Because the
            // WHERE matches on the same inCodigo and inFuncionario values, the key of the matched
            // row ends up unchanged.
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE tbFuncionarios_Horario");
            sb.Append("		    SET inCodigo = @inCodigo");
            sb.Append("          , inFuncionario = @inFuncionario");
            sb.Append("		    , inPeriodo=@inPeriodo");
            sb.Append("		    , dhSegunda_Inicio=@dhSegunda_Inicio");
            sb.Append("		    , dhSegunda_Fim=@dhSegunda_Fim");
            sb.Append("		    , dhTerca_Inicio=@dhTerca_Inicio");
            sb.Append("		    , dhTerca_Fim=@dhTerca_Fim");
            sb.Append("		    , dhQuarta_Inicio=@dhQuarta_Inicio");
            sb.Append("		    , dhQuarta_Fim=@dhQuarta_Fim");
            sb.Append("		    , dhQuinta_Inicio=@dhQuinta_Inicio");
            sb.Append("		    , dhQuinta_Fim=@dhQuinta_Fim");
            sb.Append("		    , dhSexta_Inicio=@dhSexta_Inicio");
            sb.Append("		    , dhSexta_Fim=@dhSexta_Fim");
            sb.Append("		    , dhSabado_Inicio=@dhSabado_Inicio");
            sb.Append("		    , dhSabado_Fim=@dhSabado_Fim");
            sb.Append("		    , dhDomingo_Inicio=@dhDomingo_Inicio");
            sb.Append("		    , dhDomingo_Fim=@dhDomingo_Fim");
            sb.Append("		    , loAlterado=@loAlterado");
            // Codes are numbered per employee, so a row is identified by the pair of inCodigo and
            // inFuncionario, not by the code alone.
            sb.Append("		    WHERE inCodigo=@inCodigo AND inFuncionario=@inFuncionario");

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
            new ParametrosSql("@inCodigo", model.inCodigo),
            new ParametrosSql("@inFuncionario", model.inFuncionario),
            new ParametrosSql("@inPeriodo", model.inPeriodo),
            new ParametrosSql("@dhSegunda_Inicio", model.dhSegunda_Inicio),
            new ParametrosSql("@dhSegunda_Fim", model.dhSegunda_Fim),
            new ParametrosSql("@dhTerca_Inicio", model.dhTerca_Inicio),
            new ParametrosSql("@dhTerca_Fim", model.dhTerca_Fim),
            new ParametrosSql("@dhQuarta_Inicio", model.dhQuarta_Inicio),
            new ParametrosSql("@dhQuarta_Fim", model.dhQuarta_Fim),
            new ParametrosSql("@dhQuinta_Inicio", model.dhQuinta_Inicio),
            new ParametrosSql("@dhQuinta_Fim", model.dhQuinta_Fim),
            new ParametrosSql("@dhSexta_Inicio", model.dhSexta_Inicio),
            new ParametrosSql("@dhSexta_Fim", model.dhSexta_Fim),
            new ParametrosSql("@dhSabado_Inicio", model.dhSabado_Inicio),
            new ParametrosSql("@dhSabado_Fim", model.dhSabado_Fim),
            new ParametrosSql("@dhDomingo_Inicio", model.dhDomingo_Inicio),
            new ParametrosSql("@dhDomingo_Fim", model.dhDomingo_Fim),
            new ParametrosSql("@loAlterado", model.loAlterado)

            };

            // true only means SetExecuta returned without an exception; the method does not report
            // how many rows were changed.
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Obtém o próximo Codigo
        /// </summary>
        /// <returns>int</returns>
        private int GetMaxByCodigo(int inFuncionario)
        {
            // Codes are per employee: the highest inCodigo among that employee's rows plus one,
            // with ISNULL turning the empty case into 0 so the first row gets 1. For example,
            // existing codes 1, 2 and 5 give 6. The employee id is an int, so it is written into
            // the SQL text directly instead of being bound as a parameter.
            return int.Parse(coneccao.GetValor($@"SELECT ISNULL(MAX(inCodigo),0) from tbFuncionarios_Horario WHERE inFuncionario = {inFuncionario}")) + 1;
        }
    }
}
