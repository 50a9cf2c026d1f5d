/*
 * Reads, inserts, updates and deletes the line rows of a check-up document in table
 * tbWeb_DocumentoCheckUpLin, each identified by document number, document type and check-up item
 * id. Reads start from a SQL text file loaded by QueryPrincipal. DevolveRegistos replaces each
 * placeholder token in that file with an optional AND filter or with nothing, and each row of the
 * first result table becomes a model. Writes build parameterised SQL in code and run it through
 * the Connection created in the constructor. The write methods report through a bool plus an out
 * message instead of throwing: database errors are caught and turned into text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    /// <summary>
    /// CRUD - Checkup - tbWeb_DocumentoCheckUpLin
    /// </summary>
    public class tbWeb_DocumentoCheckUpLin_Dal
    {
        /// <summary>
        /// Connection to the database named in the constructor; every query in this class goes
        /// through it, so one instance talks to one database only.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public tbWeb_DocumentoCheckUpLin_Dal(string bd)
        {
            // bd is passed straight to Connection and no query runs here, so a bad value shows up
            // only when a method is called.
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve o texto do ficheiro como string
        /// </summary>
        /// <param name="ficheiro">endereço Path.Combine(HttpRuntime.AppDomainAppPath, "eCommerce", "Documento_Consultar_AutorizaParcial.sql");</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Loads the whole SQL file into one string; the path is used as given, so a relative
            // path resolves against the process working directory and a missing file throws to the
            // caller.
            StringBuilder query = new StringBuilder();
            StreamReader readFile = new StreamReader(ficheiro);
            query.Append(readFile.ReadToEnd());
            readFile.Close();
            return query.ToString();
        }
        /// <summary>
        /// Devolve os detalhes da tbWeb_DocumentoCheckUpLin
        /// </summary>
        /// <param name="docNumero">Numero da ficha</param>
        /// <param name="docTipo">Tipo de ficha</param>
        /// <param name="idCheckUpItem">Id CheckUpItem</param>
        /// <param name="ficheiro">Nome do Ficheiro SQL que é o cerne da querry</param>
        /// <returns>Lista com os resultados</returns>
        /// DocNumero,DocTipo
        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveRegistos(int docNumero, string docTipo, int idCheckUpItem, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            StringBuilder query = new StringBuilder();

            #region Query

            // The file text must contain the tokens @DocNumero, @DocTipo and @IdCheckUpItem at
            // points where an AND condition is valid SQL; each Replace below swaps every
            // occurrence of its token, and the match is case-sensitive.
            query.Append(QueryPrincipal(ficheiro));

            //Documento Numero
            if (docNumero > 0)
            {
                // The token becomes a filter that itself names the parameter @DocNumero; Replace
                // does not rescan the text it inserts, so this happens once. Example: docNumero
                // 125 gives ' AND tbWeb_DocumentoCheckUpLin.DocNumero = @DocNumero' with parameter
                // value '125'.
                query.Replace("@DocNumero", " AND tbWeb_DocumentoCheckUpLin.DocNumero = @DocNumero");
                listaParams.Add(new Connection.ParametrosSql("@DocNumero", docNumero.ToString()));
            }
            else
            {
                // Zero or negative means no filter on the number; the token is removed so it is
                // not left in the text as an unbound parameter.
                query.Replace("@DocNumero", "");
            }

            //Documento Tipo
            if (!string.IsNullOrEmpty(docTipo))
            {
                // Null or empty docTipo drops this filter; a string of spaces still counts as a
                // value and is filtered on.
                query.Replace("@DocTipo", " AND tbWeb_DocumentoCheckUpLin.DocTipo = @DocTipo");
                listaParams.Add(new Connection.ParametrosSql("@DocTipo", docTipo));
            }
            else
            {
                query.Replace("@DocTipo", "");
            }

            //IdCheckUpItem
            if (idCheckUpItem > 0)
            {
                // Same pattern for the item id; with all three arguments unset, the file query
                // runs with no extra conditions and returns every row it selects.
                query.Replace("@IdCheckUpItem", " AND tbWeb_DocumentoCheckUpLin.IdCheckUpItem = @IdCheckUpItem");
                listaParams.Add(new Connection.ParametrosSql("@IdCheckUpItem", idCheckUpItem.ToString()));
            }
            else
            {
                query.Replace("@IdCheckUpItem", "");
            }

            #endregion

            // Only the first table of the result set is read; each DataRow is mapped by the
            // model's DataRow constructor, and no rows gives an empty list rather than null.
            return coneccao.GetRegistos(query.ToString(), listaParams).Tables[0].AsEnumerable().
                Select(tabela => new tbWeb_DocumentoCheckUpLin_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts one line row; both audit users come from the model, while DataCriacao and
        /// DataAlteracao are set by the server with GETDATE(). Returns true with 'OK', or false
        /// with 'Erro - ' and the exception message.
        /// </summary>
        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            // Starting value of the message; both paths below overwrite it.
            saiMensagem = "0";

            #region Query

            StringBuilder query = new StringBuilder();
            // Each fragment starts with spaces or tabs and none ends with a newline, so that
            // leading whitespace is what keeps SQL tokens apart once the pieces are joined; keep
            // it when editing.
            query.Append("INSERT INTO tbWeb_DocumentoCheckUpLin");
            query.Append("      (");
            query.Append("           [DocNumero]");
            query.Append("		    ,[DocTipo]");
            query.Append("          ,[IdCheckUpItem]");
            query.Append("		    ,[Valor1]");
            query.Append("		    ,[Valor2]");
            query.Append("		    ,[UtilizadorCriacao]");
            query.Append("		    ,[DataCriacao]");
            query.Append("		    ,[UtilizadorAlteracao]");
            query.Append("		    ,[DataAlteracao]");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @DocNumero");
            query.Append("		       ,@DocTipo");
            query.Append("		       ,@IdCheckUpItem");
            query.Append("		       ,@Valor1");
            query.Append("		       ,@Valor2");
            query.Append("             ,@UtilizadorCriacao");
            query.Append("             ,GETDATE()");
            query.Append("             ,@UtilizadorAlteracao");
            query.Append("             ,GETDATE()");
            query.Append("         )");
            // Runs in the same batch and the same SetExecuta call right after the INSERT, taking
            // this table's name as its argument.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_DocumentoCheckUpLin'");

            #endregion

            #region Parametros

            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            listaParams.Add(new Connection.ParametrosSql("@DocNumero", modelo.DocNumero.ToString()));
            listaParams.Add(new Connection.ParametrosSql("@DocTipo", modelo.DocTipo));
            listaParams.Add(new Connection.ParametrosSql("@IdCheckUpItem", modelo.IdCheckUpItem.ToString()));
            // Numeric values are passed as their ToString() text, while Valor2 and the user names
            // go in as they are.
            listaParams.Add(new Connection.ParametrosSql("@Valor1", modelo.Valor1.ToString()));
            listaParams.Add(new Connection.ParametrosSql("@Valor2", modelo.Valor2));
            listaParams.Add(new Connection.ParametrosSql("@UtilizadorCriacao", modelo.UtilizadorCriacao));
            listaParams.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao));


            #endregion

            try
            {
                this.coneccao.SetExecuta(query.ToString(), listaParams);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the call is caught here, so callers must check the return
                // value; the message text is the only detail kept.
                saiMensagem = "Erro - " + e.Message;
                return false;
            }


        }

        /// <summary>
        /// Updates only Valor1, Valor2 and the change audit columns of the row matched by the three
        /// key columns; creation data and the key itself never change here.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            #region Query

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_DocumentoCheckUpLin");
            query.Append("      SET");
            query.Append("           Valor1 = @Valor1");
            query.Append("		    ,Valor2 = @Valor2");
            query.Append("		    ,DataAlteracao = GETDATE()");
            query.Append("		    ,UtilizadorAlteracao = @UtilizadorAlteracao");
            query.Append("		WHERE");
            query.Append("             DocNumero = @DocNumero");
            query.Append("             AND DocTipo = @DocTipo");
            query.Append("             AND IdCheckUpItem = @IdCheckUpItem");

            #endregion

            #region Parametros

            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            listaParams.Add(new Connection.ParametrosSql("@Valor1", modelo.Valor1.ToString()));
            listaParams.Add(new Connection.ParametrosSql("@Valor2", modelo.Valor2));
            listaParams.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao));
            // The WHERE parameters also come from the model, so the model must carry the
            // DocNumero, DocTipo and IdCheckUpItem of an existing row.
            listaParams.Add(new Connection.ParametrosSql("@DocNumero", modelo.DocNumero.ToString()));
            listaParams.Add(new Connection.ParametrosSql("@DocTipo", modelo.DocTipo));
            listaParams.Add(new Connection.ParametrosSql("@IdCheckUpItem", modelo.IdCheckUpItem.ToString()));

            #endregion

            try
            {
                this.coneccao.SetExecuta(query.ToString(), listaParams);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Apaga os registos da tbWeb_DocumentoCheckUpLin com o IdCheckUpItem indicado
        /// </summary>
        /// <param name="IdCheckUpItem">Id CheckUpItem</param>
        /// <param name="saiMensagem">Mensagem de erro</param>
        /// <returns>Verdadeiro ou Falso</returns>
        public bool ApagaRegisto_IdCheckUpItem(int IdCheckUpItem, out string saiMensagem)
        {
            saiMensagem = "0";

            // Non-positive ids are rejected before any database call, returning false with a
            // validation message.
            if (IdCheckUpItem > 0)
            {
                List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
                listaParams.Add(new Connection.ParametrosSql("@IdCheckUpItem", IdCheckUpItem.ToString()));

                // Deletes every line with this check-up item across all documents, not just one
                // document's row.
                string query = "DELETE FROM tbWeb_DocumentoCheckUpLin WHERE IdCheckUpItem = @IdCheckUpItem";

                try
                {
                    this.coneccao.SetExecuta(query, listaParams);
                    // On success saiMensagem keeps its starting value '0' rather than 'OK' as in
                    // the other writes, so callers should rely on the returned bool.
                    return true;
                }
                catch (Exception e)
                {
                    saiMensagem = "Erro - " + e.Message;
                    return false;
                }
            }
            else
            {
                saiMensagem = "Introduza um IdCheckUpItem válido.";
                return false;
            }
        }
    }
}
