/*
 * Lists, inserts and deletes rows of tbWeb_DocumentosFiliais, each pairing inFilial and inArmazem
 * with a teDocumento_Tipo text. The list method loads a SQL script from a file and replaces its
 * three tokens with filter clauses or nothing before running it through the shared Connection. No
 * single key is used: deletion matches all three columns together. Writes return true or false,
 * with the error text in an out message.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_DocumentosFiliais_Dal
    {
        /// <summary>
        /// Built from the database name in the constructor and used by each query.
        /// </summary>
        Connection coneccao;

        #region Construtor
        public tbWeb_DocumentosFiliais_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region métodos

        #region internos

        /// <summary>
        /// Returns the whole script file as text for DevolveRegistos to fill in.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder script = new StringBuilder();
            StreamReader scr = new StreamReader(ficheiro);
            script.Append(scr.ReadToEnd());
            scr.Close();

            return script.ToString();
        }
        #endregion

        /// <summary>
        /// inFilial and inArmazem filter only when above zero, and teDocumento_Tipo only when it is
        /// not null or empty. An omitted filter leaves its token replaced by nothing.
        /// </summary>
        public List<tbWeb_DocumentosFiliais_Model> DevolveRegistos(int inFilial, int inArmazem, string teDocumento_Tipo, string ficheiro)
        {
            string condicoes = "";
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            string script = QueryPrincipal(ficheiro);
            
            if (inFilial > 0)
            {
                condicoes += " AND tbWeb_DocumentosFiliais.inFilial= @inFilial ";
                script = script.Replace("@inFilial", condicoes);
                ps.Add(new Connection.ParametrosSql("@inFilial", inFilial));
            }
            else
            {
                script = script.Replace("@inFilial", "");
            }
            if (inArmazem > 0)
            {
                // condicoes accumulates with +=, so when both ids are given this replacement also
                // contains the inFilial clause.
                condicoes += " AND tbWeb_DocumentosFiliais.inArmazem= @inArmazem ";
                script = script.Replace("@inArmazem", condicoes);
                ps.Add(new Connection.ParametrosSql("@inArmazem", inArmazem));
            }
            else
            {
                script = script.Replace("@inArmazem", "");
            }
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                // Here condicoes is reassigned, not appended. With % on both sides, LIKE matches
                // the text anywhere in the column, so "FT" finds every type containing FT.
                condicoes = " AND tbWeb_DocumentosFiliais.teDocumento_Tipo like '%' + @teDocumento_Tipo + '%' ";
                script = script.Replace("@teDocumento_Tipo", condicoes);
                ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                script = script.Replace("@teDocumento_Tipo", "");
            }
            // Each row of the first result table becomes one model.
            return coneccao.GetRegistos(script.ToString(), ps).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_DocumentosFiliais_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Returns only success or failure, because no generated key is read back.
        /// </summary>
        public bool AdicionaRegisto(tbWeb_DocumentosFiliais_Model model, out string saiMensagem)
        {
            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO tbWeb_DocumentosFiliais");
            str.Append(" (");
            str.Append("          inFilial");
            str.Append("          ,inArmazem");
            str.Append(" 		    ,teDocumento_Tipo");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append(" 		        @inFilial");
            str.Append(" 		       ,@inArmazem");
            str.Append(" 		       ,@teDocumento_Tipo");
            str.Append(" )");
            // Runs WebTrataCamposNulls in the same batch straight after the insert, passing this
            // table's name.
            str.Append("EXEC WebTrataCamposNulls 'tbWeb_DocumentosFiliais'");

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            ps.Add(new Connection.ParametrosSql("@inFilial", model.inFilial));
            ps.Add(new Connection.ParametrosSql("@inArmazem", model.inArmazem));
            ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo));
            try
            {
                coneccao.SetExecuta(str.ToString(), ps);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        public bool ApagaRegisto(int inFilial, int inArmazem, string teDocumento_Tipo, out string saiMensagem)
        {
            // A row is deleted only when all three values match. The type is compared with
            // equality here, not with the LIKE used when searching.
            string script = "DELETE FROM tbWeb_DocumentosFiliais WHERE inFilial = @inFilial AND inArmazem = @inArmazem AND teDocumento_Tipo = @teDocumento_Tipo";

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inFilial",inFilial),
                new Connection.ParametrosSql("@inArmazem",inArmazem),
                new Connection.ParametrosSql("@teDocumento_Tipo",teDocumento_Tipo),
            };
            try
            {
                coneccao.SetExecuta(script, ps);

                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes the message, and the delete reports false.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #endregion
    }
}
