/*
 * Reads, inserts and deletes rows of tbViatura_Propostas_Conteudo through one Connection per
 * instance. Reads load a SQL template from a file, fill its filter tokens with optional AND
 * clauses and map each returned row to a model. Inserts take the next inRegisto as the current
 * maximum plus one, inside a static lock, so two inserts in the same process cannot pick the same
 * number between the read and the write. Insert and delete turn a failed execution into an error
 * message plus a 0 or false result.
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
    /// Class tbViatura_Propostas_Conteudo_Dal
    /// </summary>	
    public class tbViatura_Propostas_Conteudo_Dal
    {
        Connection coneccao;
        /// <summary>
        /// Static, so it is shared by every instance and serializes AdicionaRegisto across all of
        /// them in the process.
        /// </summary>
        private static readonly object registoLock = new object();
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="tbViatura_Propostas_Conteudo_Dal"/>.
        /// </summary>
        /// <param name="bd">The bd.</param>
        public tbViatura_Propostas_Conteudo_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path; DevolveRegistos uses it as its SQL
        /// template.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder q = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            q.Append(sr.ReadToEnd());
            sr.Close();
            return q.ToString();
        }

        public List<Model.Zensazo.tbViatura_Propostas_Conteudo_Model> DevolveRegistos(int inRegisto, int inDocumento_Numero_Proposta, string teDocumento_Tipo, string ficheiro)
        {
            string s = "";
            List<ParametrosSql> p = new List<ParametrosSql>();
            // Each token @inRegisto, @inDocumento_Numero_Proposta and @teDocumento_Tipo in the
            // template is replaced either by an AND clause or by nothing. The clause reuses the
            // same name as a SQL parameter, so for inRegisto 5 the token becomes "AND
            // ...inRegisto= @inRegisto", which is then bound to 5.
            string query = QueryPrincipal(ficheiro);

            // Zero or negative numbers mean no filter on that column, and the token is simply
            // removed.
            if (inRegisto > 0)
            {
                s += "   AND tbViatura_Propostas_Conteudo.inRegisto= @inRegisto ";
                query = query.Replace("@inRegisto", s);
                p.Add(new ParametrosSql("@inRegisto", inRegisto));
            }
            else
            {
                query = query.Replace("@inRegisto", "");
            }

            if (inDocumento_Numero_Proposta > 0)
            {
                s += "   AND tbViatura_Propostas_Conteudo.inDocumento_Numero_Proposta = @inDocumento_Numero_Proposta ";
                query = query.Replace("@inDocumento_Numero_Proposta", s);
                p.Add(new ParametrosSql("@inDocumento_Numero_Proposta", inDocumento_Numero_Proposta));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero_Proposta", "");
            }

            // A null or empty type means no filter on the document type.
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                s += "   AND tbViatura_Propostas_Conteudo.teDocumento_Tipo = @teDocumento_Tipo";
                query = query.Replace("@teDocumento_Tipo", s);
                p.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                query = query.Replace("@teDocumento_Tipo", "");
            }
            DataTable Lista;
            // Only the first table of the result is read.
            Lista = coneccao.GetRegistos(query, p).Tables[0];
            // Each DataRow goes to the model constructor; an empty result gives an empty list.
            return Lista.AsEnumerable().Select<DataRow, tbViatura_Propostas_Conteudo_Model>(tabela => { return new tbViatura_Propostas_Conteudo_Model(tabela); }).ToList();
        }

        /// <summary>
        /// Adicionars the registo.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="saiMensagem">The sai mensagem.</param>
        /// <returns>System.Int32.</returns>
        public int AdicionaRegisto(tbViatura_Propostas_Conteudo_Model model, out string saiMensagem)
        {
            lock (registoLock)
            {
            // Called inside the lock so the maximum is read and the insert runs before another
            // thread in this process can read it. For example, a maximum of 41 gives 42.
            int inRegisto = GetMaxInCodigo();
            StringBuilder q = new StringBuilder();
            q.Append(" INSERT INTO tbViatura_Propostas_Conteudo");
            q.Append(" (");
            q.Append("          inRegisto");
            q.Append("          ,inDocumento_Numero_Proposta");
            q.Append("          ,teDocumento_Tipo");
            q.Append(" \t\t    ,teCaminho");
            q.Append("          ,dhData_Criacao");
            q.Append("          ,byOperador");
            q.Append(" )");
            q.Append(" VALUES");
            q.Append(" (");
            q.Append(" \t\t        @inRegisto");
            q.Append(" \t\t       ,@inDocumento_Numero_Proposta");
            q.Append(" \t\t       ,@teDocumento_Tipo");
            q.Append(" \t\t       ,@teCaminho");
            q.Append(" \t\t       ,@dhData_Criacao");
            q.Append(" \t\t       ,@byOperador");
            q.Append(" )");
            // The same batch runs the WebTrataCamposNulls procedure with the table name straight
            // after the insert.
            q.Append("EXEC WebTrataCamposNulls 'tbViatura_Propostas_Conteudo'");

            List<ParametrosSql> p = new List<ParametrosSql>();
            p.Add(new ParametrosSql("@inRegisto", inRegisto.ToString()));
            p.Add(new ParametrosSql("@inDocumento_Numero_Proposta", model.inDocumento_Numero_Proposta.ToString()));
            p.Add(new ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo));
            p.Add(new ParametrosSql("@teCaminho", model.teCaminho));
            p.Add(new ParametrosSql("@dhData_Criacao", (object)model.dhData_Criacao));
            p.Add(new ParametrosSql("@byOperador", (object)model.byOperador));

            // On success the new inRegisto is returned. Numbering starts at 1, so a return of 0
            // marks failure.
            try
            {
                coneccao.SetExecuta(q.ToString(), p);
                saiMensagem = "OK";
                return inRegisto;
            }
            catch (Exception ex)
            {
                // The message is "Erro - " followed by the exception text.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
            }
        }

        /// <summary>
        /// Apagars the registo.
        /// </summary>
        /// <param name="inRegisto">The in registo.</param>
        /// <param name="saiMensagem">The sai mensagem.</param>
        /// <returns>System.Boolean.</returns>
        public bool ApagaRegisto(int inRegisto, out string saiMensagem)
        {
            // Deletes by key only; success is reported whenever the command runs without an
            // exception.
            string q = "DELETE FROM tbViatura_Propostas_Conteudo WHERE inRegisto = @inRegisto";

            List<ParametrosSql> p = new List<ParametrosSql>
            {
                new ParametrosSql("@inRegisto", inRegisto)
            };

            try
            {
                coneccao.SetExecuta(q, p);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #region FUNÇÕES INTERNAS
        /// <summary>
        /// Gets the next value of the in codigo column from the table
        /// </summary>
        /// <returns>System.Int32.</returns>
        private int GetMaxInCodigo()
        {
            // ISNULL makes an empty table yield 0, so the first record gets 1. GetValor returns
            // text, which int.Parse converts before the increment.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inRegisto),0) from tbViatura_Propostas_Conteudo")) + 1;
        }
        #endregion
    }
}
