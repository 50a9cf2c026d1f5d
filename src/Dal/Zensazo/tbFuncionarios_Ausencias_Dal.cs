/*
 * Reads, inserts, updates and deletes rows of the tbFuncionarios_Ausencias table through one
 * Connection built from the string given to the constructor. The two read methods load a SQL
 * template from a file, swap each named placeholder for either an AND clause with its parameter or
 * an empty string, optionally append OFFSET/FETCH paging, and turn each row of the first returned
 * table into a model. They differ only in the date clause: one keeps absences lying wholly inside
 * the range, the other keeps any absence that overlaps it. Insert first computes the next code as
 * MAX+1, while update and delete match on inCodigo. All three writes catch exceptions and report
 * through an out message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Ausencias_Dal
    {
        #region Inicializacões
        /// <summary>
        /// Shared by every method of this instance; each query and command goes through this one
        /// object.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// bd is handed unchanged to Connection; this class never reads it again.
        /// </summary>
        public tbFuncionarios_Ausencias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Funções Internas
        /// <summary>
        /// Returns the whole file at path ficheiro as one string, with no caching, so the template
        /// is reread on every call. A missing or unreadable file throws here, and the read methods
        /// do not catch it.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder textQuery = new StringBuilder();
            using (StreamReader sr = new StreamReader(ficheiro))
            {
                textQuery.Append(sr.ReadToEnd());
                sr.Close();
            }

            return textQuery.ToString();
        }
        #endregion

        #region DevolveRegistos
        /// <summary>
        /// Devolver uma lista de registos
        /// </summary>
        /// <param name="inCodigo">inCodigo - Codigo</param>
        /// <param name="inFuncionario">inFuncionario - Codigo do funcionario</param> 
        /// <param name="inMotivo">inMotivo - Codigo do motivo</param> 
        /// <param name="pagina">Pagina a mostrar</param>
        /// <param name="registosPPagina">Numero da registos por pagina</param>
        /// <param name="dataInicio">data de inicio do periodo de validacao</param>
        /// <param name="dataFim">data de fim do periodo de validacao</param>
        /// <param name="loAprovado">Se a proporta foi aprovada ou nao</param>
        public List<Model.Zensazo.tbFuncionarios_Ausencias_Model> DevolveRegistos(int inCodigo,
                                                                    int inFuncionario,
                                                                    int inMotivo,
                                                                    int pagina,
                                                                    int registosPPagina,
                                                                    DateTime dataInicio,
                                                                    DateTime dataFim,
                                                                    bool? loAprovado,
                                                                    bool? loRejeitado,
                                                                    string ficheiro)
        {
            // Collects only the parameters whose clauses are actually placed into the SQL, so the
            // parameter list always matches the placeholders that were filled.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder textQuery = new StringBuilder();
            // The template is expected to contain the placeholders @inCodigo, @inFuncionario,
            // @inMotivo, @datas, @loAprovado, @loRejeitado and @paginado. A placeholder missing
            // from the file is silently skipped by Replace, and its filter is lost.
            textQuery.Append(QueryPrincipal(ficheiro));

            #region Filtros

            // Zero or negative means no filter on the code. The inserted clause reuses the
            // placeholder text as the SQL parameter name, which works because no later Replace in
            // this method looks for @inCodigo again.
            if (inCodigo > 0)
            {
                textQuery.Replace("@inCodigo", " AND tbFuncionarios_Ausencias.inCodigo = @inCodigo");
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                textQuery.Replace("@inCodigo", "");
            }

            // Same rule as the code filter: zero or negative leaves every employee in the result.
            if (inFuncionario > 0)
            {
                textQuery.Replace("@inFuncionario", " AND tbFuncionarios_Ausencias.inFuncionario = @inFuncionario");
                parametros.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
            }
            else
            {
                textQuery.Replace("@inFuncionario", "");
            }

            // Same rule: zero or negative leaves every reason in the result.
            if (inMotivo > 0)
            {
                textQuery.Replace("@inMotivo", " AND tbFuncionarios_Ausencias.inMotivo = @inMotivo");
                parametros.Add(new Connection.ParametrosSql("@inMotivo", inMotivo));
            }
            else
            {
                textQuery.Replace("@inMotivo", "");
            }


            // Both dates must be set; if either is DateTime.MinValue, no date filter applies. The
            // test is containment: an absence from the 3rd to the 5th with a range from the 1st to
            // the 4th is left out, because its end (5th) is after dataFim (4th).
            if ((dataInicio != DateTime.MinValue) && (dataFim != DateTime.MinValue))
            {
                textQuery.Replace("@datas", " AND tbFuncionarios_Ausencias.dhData_Inicio >= @dataInicio AND tbFuncionarios_Ausencias.dhData_Fim<=@dataFim ");
                parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                textQuery.Replace("@datas", "");
            }

            // Null means no filter, while true and false both filter. StringBuilder.Replace
            // returns the same builder, so assigning it back changes nothing.
            if (loAprovado != null)
            {
                textQuery = textQuery.Replace("@loAprovado", " AND tbFuncionarios_Ausencias.loAprovado = @loAprovado ");
                parametros.Add(new Connection.ParametrosSql("@loAprovado", loAprovado));
            }
            else
            {
                textQuery = textQuery.Replace("@loAprovado", "");
            }

            // Same three-way rule as loAprovado: null ignores the column, true or false must
            // match.
            if (loRejeitado != null)
            {
                textQuery = textQuery.Replace("@loRejeitado", " AND tbFuncionarios_Ausencias.loRejeitado = @loRejeitado ");
                parametros.Add(new Connection.ParametrosSql("@loRejeitado", loRejeitado));
            }
            else
            {
                textQuery = textQuery.Replace("@loRejeitado", "");
            }

            #endregion

            #region Paginado

            // Paging applies only when both values are positive, and pagina counts from 1.
            // Example: pagina 3 with 20 per page becomes index 2, so skip is 40 and rows 41 to 60
            // are returned.
            if ((pagina > 0) && (registosPPagina > 0))
            {
                pagina--;
                int skip = pagina * registosPPagina;

                // Added to the very end of the template text. SQL Server accepts OFFSET/FETCH only
                // after an ORDER BY, so the file has to end with one.
                textQuery.Append(string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip, registosPPagina));

                // COUNT(*) OVER() is evaluated before OFFSET/FETCH. Each returned row therefore
                // carries the number of rows matching all filters, not just the page size. Without
                // paging, the column is a constant 0, so the Total column is always present.
                textQuery = textQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                textQuery = textQuery.Replace("@paginado", "0 Total");
            }
            #endregion

            // Uses only the first table of the result. Each row becomes one model through its
            // DataRow constructor, and no rows gives an empty list.
            return coneccao.GetRegistos(textQuery.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbFuncionarios_Ausencias_Model(tabela)).ToList();
        }

        /// <summary>
        /// Devolve uma lista de ausências caso seja feito um pedido de ausência que exista uma que ocupe os mesmos dias solicitados 
        /// </summary>
        /// <param name="inCodigo">inCodigo - Codigo da ausencia</param>
        /// <param name="inFuncionario">inFuncionario - Codigo do funcionario</param>
        /// <param name="inMotivo">inMotivo - Codigo do motivo</param>
        /// <param name="pagina">Pagina a mostrar</param>
        /// <param name="registosPPagina">Numero da registos por pagina</param>
        /// <param name="dataInicio">data de inicio do periodo de validacao</param>
        /// <param name="dataFim">data de fim do periodo de validacao</param>
        /// <param name="loAprovado">Se a proporta foi aprovada ou nao</param>
        public List<Model.Zensazo.tbFuncionarios_Ausencias_Model> DevolveRegistosExisteAusencia(int inCodigo,
                                                                    int inFuncionario,
                                                                    int inMotivo,
                                                                    int pagina,
                                                                    int registosPPagina,
                                                                    DateTime dataInicio,
                                                                    DateTime dataFim,
                                                                    bool? loAprovado,
                                                                    bool? loRejeitado,
                                                                    string ficheiro)
        {
            // Builds the query exactly as DevolveRegistos does. The only difference is the date
            // clause, which tests overlap instead of containment.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder textQuery = new StringBuilder();
            textQuery.Append(QueryPrincipal(ficheiro));

            #region Filtros

            if (inCodigo > 0)
            {
                textQuery.Replace("@inCodigo", " AND tbFuncionarios_Ausencias.inCodigo = @inCodigo");
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                textQuery.Replace("@inCodigo", "");
            }

            if (inFuncionario > 0)
            {
                textQuery.Replace("@inFuncionario", " AND tbFuncionarios_Ausencias.inFuncionario = @inFuncionario");
                parametros.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
            }
            else
            {
                textQuery.Replace("@inFuncionario", "");
            }

            if (inMotivo > 0)
            {
                textQuery.Replace("@inMotivo", " AND tbFuncionarios_Ausencias.inMotivo = @inMotivo");
                parametros.Add(new Connection.ParametrosSql("@inMotivo", inMotivo));
            }
            else
            {
                textQuery.Replace("@inMotivo", "");
            }


            if ((dataInicio != DateTime.MinValue) && (dataFim != DateTime.MinValue))
            {
                // Inclusive overlap test. An existing absence from the 3rd to the 5th matches a
                // request from the 4th to the 8th (3rd <= 8th and 5th >= 4th). It also matches a
                // request that starts on the 5th, because touching on one day counts.
                textQuery.Replace("@datas", " AND(tbFuncionarios_Ausencias.dhData_Inicio <= @dataFim AND tbFuncionarios_Ausencias.dhData_Fim >= @dataInicio) ");
                parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                textQuery.Replace("@datas", "");
            }

            // Null ignores approval, while true or false narrows the conflicting absences to that
            // state.
            if (loAprovado != null)
            {
                textQuery = textQuery.Replace("@loAprovado", " AND tbFuncionarios_Ausencias.loAprovado = @loAprovado ");
                parametros.Add(new Connection.ParametrosSql("@loAprovado", loAprovado));
            }
            else
            {
                textQuery = textQuery.Replace("@loAprovado", "");
            }

            if (loRejeitado != null)
            {
                textQuery = textQuery.Replace("@loRejeitado", " AND tbFuncionarios_Ausencias.loRejeitado = @loRejeitado ");
                parametros.Add(new Connection.ParametrosSql("@loRejeitado", loRejeitado));
            }
            else
            {
                textQuery = textQuery.Replace("@loRejeitado", "");
            }

            #endregion

            #region Paginado

            // Same paging arithmetic and Total column as DevolveRegistos.
            if ((pagina > 0) && (registosPPagina > 0))
            {
                pagina--;
                int skip = pagina * registosPPagina;

                textQuery.Append(string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip, registosPPagina));

                textQuery = textQuery.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                textQuery = textQuery.Replace("@paginado", "0 Total");
            }
            #endregion

            return coneccao.GetRegistos(textQuery.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbFuncionarios_Ausencias_Model(tabela)).ToList();
        }
        #endregion

        #region Altera,Apaga e Adiciona Registos
        /// <summary>
        /// Adiciona um registo novo à tabela tbFuncionarios_Ausencias
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="saiMensagem">Mensagem de erro</param>
        public int AdicionaRegisto(Model.Zensazo.tbFuncionarios_Ausencias_Model model, out string saiMensagem)
        {

            // Ends as "OK" on success or the raw exception message on failure, with no "Erro - "
            // prefix, unlike the update and delete methods.
            saiMensagem = "";
            string query = "";
            // The new code comes from a separate query run before the insert, and model.inCodigo
            // is ignored. An empty table gives ISNULL 0 and therefore code 1, while a highest code
            // of 41 gives 42.
            int codMax = GetMaxInCodigo();
            query = @"INSERT INTO tbFuncionarios_Ausencias
          (
              inCodigo 
             ,inFuncionario 
             ,inMotivo 
             ,inOperador 
             ,dhData_Inicio 
             ,dhData_Fim 
             ,dhData_Insercao 
             ,teObservacao 
             ,loAprovado 
             ,dhData_Inicio_Proposta 
             ,dhData_Fim_Proposta 
             ,teObservacoesGestor 
             ,loRejeitado 
             ,dhData_Rejeitado 
             ,inUtilizador 
          )
       VALUES
          (
              @inCodigo 
             ,@inFuncionario 
             ,@inMotivo 
             ,@inOperador 
             ,@dhData_Inicio 
             ,@dhData_Fim 
             ,@dhData_Insercao 
             ,@teObservacao 
             ,@loAprovado 
             ,@dhData_Inicio_Proposta 
             ,@dhData_Fim_Proposta 
             ,@teObservacoesGestor 
             ,@loRejeitado 
             ,@dhData_Rejeitado 
             ,@inUtilizador 
          )";



            // Parameters are matched to the SQL by name, so their order in this list does not
            // matter.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
           new Connection.ParametrosSql("@inCodigo" , codMax)
           ,new Connection.ParametrosSql("@inFuncionario" , model.inFuncionario)
           ,new Connection.ParametrosSql("@inMotivo" , model.inMotivo)
           ,new Connection.ParametrosSql("@inOperador" , model.inOperador)
           ,new Connection.ParametrosSql("@dhData_Inicio" , model.dhData_Inicio)
           ,new Connection.ParametrosSql("@dhData_Fim" , model.dhData_Fim)
           ,new Connection.ParametrosSql("@dhData_Insercao" , model.dhData_Insercao)
           ,new Connection.ParametrosSql("@teObservacao" , model.teObservacao)
           ,new Connection.ParametrosSql("@loAprovado" , model.loAprovado)
           ,new Connection.ParametrosSql("@dhData_Inicio_Proposta" , model.dhData_Inicio_Proposta)
           ,new Connection.ParametrosSql("@dhData_Fim_Proposta" , model.dhData_Fim_Proposta)
           ,new Connection.ParametrosSql("@teObservacoesGestor" , model.teObservacoesGestor)
           ,new Connection.ParametrosSql("@loRejeitado" , model.loRejeitado)
           ,new Connection.ParametrosSql("@dhData_Rejeitado" , model.dhData_Rejeitado)
           ,new Connection.ParametrosSql("@inUtilizador" , model.inUtilizador)
            };

            try
            {
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "OK";

                // Returns the code that was written. A return of 0 means failure, which any code
                // above an existing non-negative maximum cannot be.
                return codMax;
            }
            catch (Exception ex)
            {
                // Any exception from the insert is turned into a 0 return. Callers must check the
                // return value or the message, because nothing is rethrown.
                saiMensagem = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Altera um registo na tabela tbFuncionarios_Ausencias
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="saiMensagem">Recebe em string a mensagem de erro</param>
        public bool AlteraRegisto(Model.Zensazo.tbFuncionarios_Ausencias_Model model, out string saiMensagem)
        {
            // Overwritten on both paths below, so "0" is never what the caller receives.
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();

            // The fragments are joined with no separator. Each one starts with spaces or a tab so
            // that words such as the table name and SET stay apart, and a new fragment needs the
            // same leading whitespace.
            query.Append(@"UPDATE tbFuncionarios_Ausencias");
            query.Append(@"      SET");
            // Every column other than inCodigo is overwritten, so the model must carry the full
            // record. Any field left at its default is written as that default.
            query.Append(@"		     inFuncionario = @inFuncionario ");
            query.Append(@"		    ,inMotivo = @inMotivo ");
            query.Append(@"		    ,inOperador = @inOperador ");
            query.Append(@"		    ,dhData_Inicio = @dhData_Inicio ");
            query.Append(@"		    ,dhData_Fim = @dhData_Fim ");
            query.Append(@"		    ,dhData_Insercao = @dhData_Insercao ");
            query.Append(@"		    ,teObservacao = @teObservacao ");
            query.Append(@"		    ,loAprovado = @loAprovado ");
            query.Append(@"		    ,dhData_Inicio_Proposta = @dhData_Inicio_Proposta ");
            query.Append(@"		    ,dhData_Fim_Proposta = @dhData_Fim_Proposta ");
            query.Append(@"		    ,teObservacoesGestor = @teObservacoesGestor ");
            query.Append(@"		    ,loRejeitado = @loRejeitado ");
            query.Append(@"		    ,dhData_Rejeitado = @dhData_Rejeitado ");
            query.Append(@"		    ,inUtilizador = @inUtilizador ");
            query.Append(@"      WHERE");
            query.Append(@"		        inCodigo = @inCodigo ");

            // The order differs from the SET list, which is harmless because binding is by name.
            // inCodigo selects the row and is never changed.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
            new Connection.ParametrosSql("@inCodigo" , model.inCodigo)
           ,new Connection.ParametrosSql("@inMotivo" , model.inMotivo)
           ,new Connection.ParametrosSql("@inFuncionario" , model.inFuncionario)
           ,new Connection.ParametrosSql("@inOperador" , model.inOperador)
           ,new Connection.ParametrosSql("@dhData_Inicio" , model.dhData_Inicio)
           ,new Connection.ParametrosSql("@dhData_Fim" , model.dhData_Fim)
           ,new Connection.ParametrosSql("@dhData_Insercao" , model.dhData_Insercao)
           ,new Connection.ParametrosSql("@teObservacao" , model.teObservacao)
           ,new Connection.ParametrosSql("@loAprovado" , model.loAprovado)
           ,new Connection.ParametrosSql("@dhData_Inicio_Proposta" , model.dhData_Inicio_Proposta)
           ,new Connection.ParametrosSql("@dhData_Fim_Proposta" , model.dhData_Fim_Proposta)
           ,new Connection.ParametrosSql("@teObservacoesGestor" , model.teObservacoesGestor)
           ,new Connection.ParametrosSql("@loRejeitado" , model.loRejeitado)
           ,new Connection.ParametrosSql("@dhData_Rejeitado" , model.dhData_Rejeitado)
           ,new Connection.ParametrosSql("@inUtilizador" , model.inUtilizador)
            };

            try
            {
                // Success here means only that no exception was thrown. The shown code does not
                // check how many rows changed, so an unknown inCodigo still returns true.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";


                return true;
            }
            catch (Exception ex)
            {
                // The message starts with "Erro - " followed by the exception text, and the method
                // returns false.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Apaga um registo na tabela tbFuncionarios_Ausencias
        /// </summary>
        /// <param name="inCodigo">inCodigo -  Codigo a ser apagado</param>
        /// <param name="saiMensagem">Recebe em string a mensagem de erro</param>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {

            // Removes every row whose inCodigo matches, which is at most one if codes are unique.
            string query = "DELETE FROM tbFuncionarios_Ausencias WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
             new Connection.ParametrosSql("@inCodigo" , inCodigo)
            };


            try
            {
                // As with the update, a code that matches no row still reaches the success
                // message, since only exceptions signal failure.
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "Registo apagado com sucesso!";

                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gera o inCodigo da tabela tbFuncionarios_Ausencias
        /// </summary> 
        private int GetMaxInCodigo()
        {
            // ISNULL turns the empty-table NULL into 0, so Parse always gets a number and the
            // first code is 1. Parse throws if GetValor returns something other than an integer
            // string, and AdicionaRegisto does not catch that, because this call sits before its
            // try block.
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbFuncionarios_Ausencias")) + 1;
        }

        #endregion
    }
}
