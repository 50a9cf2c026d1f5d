/*
 * Reads, inserts, updates and deletes rows of tbWeb_FormatoDocumento through a Connection built
 * from a database name. Searches load a SQL script from a file and replace its @inId,
 * @teDesignacao and @teFormato tokens with filter clauses or nothing. Each returned row then
 * becomes a tbWeb_FormatoDocumento_Model. Inserts get the new inId back through SCOPE_IDENTITY in
 * the same batch, while updates and deletes target a row by inId. The write methods catch
 * exceptions and return 0 or false along with an error message.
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
    public class tbWeb_FormatoDocumento_Dal
    {
        /// <summary>
        /// Created in the constructor and reused by every query of the instance.
        /// </summary>
        Connection coneccao;

        #region Construtor
        public tbWeb_FormatoDocumento_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region métodos

        #region internos

        /// <summary>
        /// Reads the entire script file at the given path. A missing file throws from the
        /// StreamReader constructor, and nothing here catches it.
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
        /// inId filters only when above zero. teDesignacao and teFormato filter only when not null
        /// or empty, and they use substring matching. With no filters, all three tokens are
        /// removed.
        /// </summary>
        public List<tbWeb_FormatoDocumento_Model> DevolveRegistos(int inId, string teDesignacao, string teFormato, string ficheiro)
        {
            string condicoes = "";
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            string script = QueryPrincipal(ficheiro);

            if (inId > 0)
            {
                // condicoes is reassigned for each filter, so every Replace inserts only the
                // clause for its own token.
                condicoes = " AND tbWeb_FormatoDocumento.inId= @inId ";
                script = script.Replace("@inId", condicoes);
                ps.Add(new Connection.ParametrosSql("@inId", inId));
            }
            else
            {
                script = script.Replace("@inId", "");
            }
            if (!string.IsNullOrEmpty(teDesignacao))
            {
                // With % on both sides, LIKE matches the text anywhere, so "PDF" also finds any
                // designation containing PDF.
                condicoes = " AND tbWeb_FormatoDocumento.teDesignacao like '%' + @teDesignacao + '%' ";
                script = script.Replace("@teDesignacao", condicoes);
                ps.Add(new Connection.ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
            {
                script = script.Replace("@teDesignacao", "");
            }
            if (!string.IsNullOrEmpty(teFormato))
            {
                // Same substring rule as the designation filter, applied to the teFormato column.
                condicoes = " AND tbWeb_FormatoDocumento.teFormato like '%' + @teFormato + '%' ";
                script = script.Replace("@teFormato", condicoes);
                ps.Add(new Connection.ParametrosSql("@teFormato", teFormato));
            }
            else
            {
                script = script.Replace("@teFormato", "");
            }

            // Only the first result table is mapped, one model per row. No matching rows gives an
            // empty list.
            return coneccao.GetRegistos(script, ps).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_FormatoDocumento_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Returns the database-assigned id on success, or 0 when anything in the insert throws.
        /// </summary>
        public int AdicionaRegisto(tbWeb_FormatoDocumento_Model model, out string saiMensagem)
        {
            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO tbWeb_FormatoDocumento");
            str.Append(" (");
            str.Append("          teDesignacao");
            str.Append(" 		    ,teFormato");
            str.Append(" 		    ,teObservacao");
            str.Append(" 		    ,teUtilizadorCriacao");
            str.Append(" 		    ,dhDataCriacao");
            str.Append(" 		    ,teUtilizadorAlteracao");
            str.Append(" 		    ,dhDataAlteracao");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append(" 		       @teDesignacao");
            str.Append(" 		       ,@teFormato");
            str.Append(" 		       ,@teObservacao");
            str.Append(" 		       ,@teUtilizadorCriacao");
            str.Append(" 		       ,@dhDataCriacao");
            str.Append(" 		       ,@teUtilizadorAlteracao");
            str.Append(" 		       ,@dhDataAlteracao");
            str.Append(" )");

            
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            ps.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ps.Add(new Connection.ParametrosSql("@teFormato", model.teFormato));
            ps.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorCriacao", model.teUtilizadorCriacao));
            ps.Add(new Connection.ParametrosSql("@dhDataCriacao", model.dhDataCriacao));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorAlteracao", model.teUtilizadorAlteracao));
            ps.Add(new Connection.ParametrosSql("@dhDataAlteracao", model.dhDataAlteracao));
            try
            {
                // SCOPE_IDENTITY must run in the same batch as the insert to see the identity it
                // created. The number SetExecuta returns is passed back as the new id.
                str = str.Append("; SELECT SCOPE_IDENTITY()");
                int id = coneccao.SetExecuta(str.ToString(), ps);

                saiMensagem = "OK";
                return id;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Overwrites every column, including the creation user and date, so the model must carry
        /// the stored creation values to keep them.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_FormatoDocumento_Model model, out string saiMensagem)
        {
            // The out parameter is assigned up front. Both outcomes below replace it with OK or
            // the error text.
            saiMensagem = "0";
            StringBuilder str = new StringBuilder();
            str.Append("UPDATE tbWeb_FormatoDocumento");
            str.Append(" SET");
            str.Append("\t\t    teDesignacao = @teDesignacao");
            str.Append("\t\t    ,teFormato = @teFormato");
            str.Append("\t\t    ,teObservacao = @teObservacao");
            str.Append("\t\t    ,teUtilizadorCriacao = @teUtilizadorCriacao");
            str.Append("\t\t    ,dhDataCriacao = @dhDataCriacao");
            str.Append("\t\t    ,teUtilizadorAlteracao = @teUtilizadorAlteracao");
            str.Append("\t\t    ,dhDataAlteracao = @dhDataAlteracao");
            str.Append(" WHERE");
            // Only inId selects the row. An inId with no row updates nothing and still returns
            // true unless an exception occurs.
            str.Append("\t\t     inId = @inId ");

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            ps.Add(new Connection.ParametrosSql("@inId", model.inId));
            ps.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ps.Add(new Connection.ParametrosSql("@teFormato", model.teFormato.ToString()));
            ps.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorCriacao", model.teUtilizadorCriacao));
            ps.Add(new Connection.ParametrosSql("@dhDataCriacao", model.dhDataCriacao));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorAlteracao", model.teUtilizadorAlteracao));
            ps.Add(new Connection.ParametrosSql("@dhDataAlteracao", model.dhDataAlteracao));
            try
            {
                coneccao.SetExecuta(str.ToString(), ps);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Any exception becomes the message, and the update reports false.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            // Deletes by inId. An unknown id still yields true and the success message.
            string script = "DELETE FROM tbWeb_FormatoDocumento WHERE inId = @inId";

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inId",inId),
            };
            try
            {
                coneccao.SetExecuta(script, ps);

                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        #endregion
    }
}
