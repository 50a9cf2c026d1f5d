/*
 * Reads, inserts and updates the header rows of a check-up document in table
 * tbWeb_DocumentoCheckUpcab, keyed by document number and type. DevolveRegistos loads a SQL text
 * file and fills its placeholder tokens. The filter tokens become optional filters. The column
 * tokens teEncomenda, teQuilometros and meTrabalhos_Efectuar become subqueries against
 * tbVendas_Cabecalhos or empty strings. The rows of the first result table become models. Insert
 * and update build parameterised SQL in code and run it on the Connection made in the constructor,
 * returning a bool and an out message rather than throwing.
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
    /// CRUD - Checkup - tbWeb_DocumentoCheckUpcab
    /// </summary>
    public class tbWeb_DocumentoCheckUpcab_Dal
    {
        /// <summary>
        /// Database connection for this instance, built from the name given to the constructor and
        /// used by every method.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public tbWeb_DocumentoCheckUpcab_Dal(string bd)
        {
            // bd goes straight to Connection; nothing is opened or checked here.
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve o texto do ficheiro como string
        /// </summary>
        /// <param name="ficheiro">endereço Path.Combine(HttpRuntime.AppDomainAppPath, "eCommerce", "Documento_Consultar_AutorizaParcial.sql");</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Whole-file read of the query template; the path is taken as is, and a missing file
            // throws to the caller.
            StringBuilder query = new StringBuilder();
            StreamReader readFile = new StreamReader(ficheiro);
            query.Append(readFile.ReadToEnd());
            readFile.Close();
            return query.ToString();
        }
        /// <summary>
        /// Devolve os detalhes da tbWeb_DocumentoCheckUpcab
        /// </summary>
        /// <param name="docNumero">Numero da ficha</param>
        /// <param name="docTipo">Tipo de ficha</param>
        /// <param name="ficheiro">Nome do Ficheiro SQL que é o cerne da querry</param>
        /// <returns>Lista com os resultados</returns>
        /// DocNumero,DocTipo
        public List<tbWeb_DocumentoCheckUpcab_Model> DevolveRegistos(int docNumero, string docTipo, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            StringBuilder query = new StringBuilder();

            #region Query

            // Besides the filter tokens @DocNumero and @DocTipo, the template must hold
            // @teEncomenda, @teQuilometros and @meTrabalhos_Efectuar in its select list, since
            // each is replaced by a whole column expression including its alias.
            query.Append(QueryPrincipal(ficheiro));

            //Documento Numero
            if (docNumero > 0)
            {
                // Example: docNumero 125 turns the token into ' AND
                // tbWeb_DocumentoCheckUpcab.docNumero = @DocNumero' with parameter '125'; zero or
                // less removes the token instead.
                query.Replace("@DocNumero", " AND tbWeb_DocumentoCheckUpcab.docNumero = @DocNumero");
                listaParams.Add(new Connection.ParametrosSql("@DocNumero", docNumero.ToString()));
            }
            else
            {
                query.Replace("@DocNumero", "");
            }

            //Documento Tipo
            if (!string.IsNullOrEmpty(docTipo))
            {
                // Null or empty docTipo removes this filter; whitespace is still treated as a
                // value.
                query.Replace("@DocTipo", " AND tbWeb_DocumentoCheckUpcab.docTipo = @DocTipo");
                listaParams.Add(new Connection.ParametrosSql("@DocTipo", docTipo));
            }
            else
            {
                query.Replace("@DocTipo", "");
            }

            // Documento Numero e Tipo
            if (docNumero > 0 && !string.IsNullOrEmpty(docTipo))
            {
                // The sales header columns are looked up only when both key parts are known,
                // because each subquery matches tbVendas_Cabecalhos on type and number together.
                // ISNULL gives '' for a NULL field, but a missing header makes the subquery itself
                // yield NULL, and more than one match raises a SQL error. The subqueries use their
                // own parameters @tipoDoc and @numDoc, added below.
                query.Replace("@teEncomenda", "(select ISNULL(teEncomenda,'') from tbVendas_Cabecalhos WHERE tedocumento_Tipo=@tipoDoc AND inDocumento_Numero=@numDoc) AS teEncomenda     ");
                query.Replace("@teQuilometros", "(select ISNULL(teQuilometros,'') from tbVendas_Cabecalhos WHERE tedocumento_Tipo=@tipoDoc AND inDocumento_Numero=@numDoc) AS teQuilometros     ");
                // Joins teResumo and meTrabalhos_Efectuar with a space, both cast to NVARCHAR(MAX)
                // with NULL as '', so an empty summary leaves a leading space.
                query.Replace("@meTrabalhos_Efectuar", "(select CAST(ISNULL(teResumo,'') AS NVARCHAR(MAX)) +' ' +CAST(ISNULL(meTrabalhos_Efectuar,'') AS NVARCHAR(MAX))  from tbVendas_Cabecalhos WHERE tedocumento_Tipo=@tipoDoc AND inDocumento_Numero=@numDoc) AS meTrabalhos_Efectuar     ");
                listaParams.Add(new Connection.ParametrosSql("@tipoDoc", docTipo));
                listaParams.Add(new Connection.ParametrosSql("@numDoc", docNumero));
            }
            else
            {
                // With only one key part, or none, the three columns still exist under their names
                // but hold empty strings. Example: docNumero 125 with an empty docTipo filters on
                // number alone and yields '' for all three.
                query.Replace("@teEncomenda", "'' AS teEncomenda");
                query.Replace("@teQuilometros", "'' AS teQuilometros");
                query.Replace("@meTrabalhos_Efectuar", "'' AS meTrabalhos_Efectuar");
            }

            #endregion

            // First result table only; each row goes through the model's DataRow constructor and
            // an empty result gives an empty list.
            return coneccao.GetRegistos(query.ToString(), listaParams).Tables[0].AsEnumerable().
                Select(tabela => new tbWeb_DocumentoCheckUpcab_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts one header row. The key, Matricula, TextoLivre, AvisosReparacao and both users
        /// come from the model, and both dates from GETDATE(). Returns true with 'OK' or false with
        /// 'Erro - ' plus the exception message.
        /// </summary>
        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            #region Query

            // Fragments rely on their leading whitespace to keep SQL tokens apart once
            // concatenated.
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbWeb_DocumentoCheckUpcab");
            query.Append("      (");
            query.Append("           [DocNumero]");
            query.Append("		    ,[DocTipo]");
            query.Append("          ,[Matricula]");
            query.Append("		    ,[TextoLivre]");
            query.Append("		    ,[UtilizadorCriacao]");
            query.Append("		    ,[DataCriacao]");
            query.Append("		    ,[UtilizadorAlteracao]");
            query.Append("		    ,[DataAlteracao]");
            query.Append("		    ,[AvisosReparacao]");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @DocNumero");
            query.Append("		       ,@DocTipo");
            query.Append("		       ,@Matricula");
            query.Append("             ,@TextoLivre");
            query.Append("             ,@UtilizadorCriacao");
            query.Append("             ,GETDATE()");
            query.Append("             ,@UtilizadorAlteracao");
            query.Append("             ,GETDATE()");
            query.Append("             ,@AvisosReparacao");
            query.Append("         )");
            // Appended to the same batch string, so it runs right after the INSERT in one
            // SetExecuta call, with this table's name as argument.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_DocumentoCheckUpcab'");

            #endregion

            #region Parametros

            // Parameter names must match the @ names in the VALUES list; DocNumero is sent as its
            // text form.
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@DocNumero", modelo.DocNumero.ToString()),
                new Connection.ParametrosSql("@DocTipo", modelo.DocTipo),
                new Connection.ParametrosSql("@Matricula", modelo.Matricula),
                new Connection.ParametrosSql("@TextoLivre", modelo.TextoLivre),
                new Connection.ParametrosSql("@UtilizadorCriacao", modelo.UtilizadorCriacao),
                new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao),
                new Connection.ParametrosSql("@AvisosReparacao", modelo.AvisosReparacao),
            };

            #endregion

            try
            {
                this.coneccao.SetExecuta(query.ToString(), listaParams);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                // Errors are turned into the message, so the caller has to check the return value.
                saiMensagem = "Erro - " + e.Message;
                return false;
            }


        }

        /// <summary>
        /// Changes only TextoLivre, AvisosReparacao and the change audit columns of the header
        /// matched by DocNumero and DocTipo; Matricula and creation data stay as inserted.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            #region Query

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_DocumentoCheckUpcab");
            query.Append("      SET");
            query.Append("           TextoLivre = @TextoLivre");
            query.Append("		    ,AvisosReparacao = @AvisosReparacao");
            query.Append("		    ,DataAlteracao = GETDATE()");
            query.Append("		    ,UtilizadorAlteracao = @UtilizadorAlteracao");
            query.Append("		WHERE");
            query.Append("             DocNumero = @DocNumero");
            query.Append("             AND DocTipo = @DocTipo");

            #endregion

            #region Parametros

            // DocNumero and DocTipo from the model select the row, so the model must carry an
            // existing header's key.
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@TextoLivre", modelo.TextoLivre),
                new Connection.ParametrosSql("@AvisosReparacao", modelo.AvisosReparacao),
                new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao),
                new Connection.ParametrosSql("@DocNumero", modelo.DocNumero.ToString()),
                new Connection.ParametrosSql("@DocTipo", modelo.DocTipo)
            };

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
    }
}
