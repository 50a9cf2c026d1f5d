/*
 * Reads, inserts, updates and deletes rows of tbWeb_Documento through a Connection built from a
 * database name. Searches load a SQL script from a file, replace its @inId and @teDesignacao
 * tokens with filter clauses or nothing, and turn each returned row into a tbWeb_Documento_Model.
 * Inserts let the database assign inId and fetch it with SCOPE_IDENTITY in the same batch. Updates
 * and deletes find the row by inId. The write methods catch exceptions and report them through an
 * out message with a true/false or 0 result.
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
    public class tbWeb_Documento_Dal
    {
        /// <summary>
        /// Created once in the constructor and shared by every query of the instance.
        /// </summary>
        Connection coneccao;

        #region Construtor

        public tbWeb_Documento_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #endregion Construtor

        #region métodos

        #region internos

        /// <summary>
        /// Loads the raw script text that DevolveRegistos fills in. The reader is closed once the
        /// whole file has been read.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder script = new StringBuilder();
            StreamReader scr = new StreamReader(ficheiro);
            script.Append(scr.ReadToEnd());
            scr.Close();

            return script.ToString();
        }

        #endregion internos

        /// <summary>
        /// Each filter applies only when it is given: inId must be above zero, and teDesignacao
        /// must be neither null nor empty. With neither, the script runs with both tokens removed
        /// and returns every row it selects.
        /// </summary>
        public List<tbWeb_Documento_Model> DevolveRegistos(int inId, string teDesignacao, string ficheiro)
        {
            string condicoes = "";
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            string script = QueryPrincipal(ficheiro);

            if (inId > 0)
            {
                // condicoes is reassigned, not appended, so each Replace inserts only its own
                // clause.
                condicoes = " AND tbWeb_Documento.inId = @inId ";
                script = script.Replace("@inId", condicoes);
                ps.Add(new Connection.ParametrosSql("@inId", inId));
            }
            else
            {
                script = script.Replace("@inId", "");
            }
            if (!string.IsNullOrEmpty(teDesignacao))
            {
                // This is an exact equality match, so a partial designation returns no rows.
                condicoes = " AND tbWeb_Documento.teDesignacao = @teDesignacao ";
                script = script.Replace("@teDesignacao", condicoes);
                ps.Add(new Connection.ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
            {
                script = script.Replace("@teDesignacao", "");
            }

            // An empty first table yields an empty list rather than null.
            return coneccao.GetRegistos(script, ps).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Documento_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Returns the id the database assigned, or 0 when the insert throws.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Documento_Model model, out string saiMensagem)
        {
            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO tbWeb_Documento");
            str.Append(" (");
            str.Append("          teDesignacao");
            str.Append(" 		    ,teObservacao");
            str.Append(" 		    ,inFormatoDocumneto");
            str.Append(" 		    ,inTipoDocumento");
            str.Append(" 		    ,teCaminho");
            str.Append(" 		    ,inFuncionario");
            str.Append(" 		    ,loAtivo");
            str.Append(" 		    ,teUtilizadorCriacao");
            str.Append(" 		    ,dhDataCriacao");
            str.Append(" 		    ,teUtilizadorAlteracao");
            str.Append(" 		    ,dhDataAlteracao");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append(" 		       @teDesignacao");
            str.Append(" 		       ,@teObservacao");
            str.Append(" 		       ,@inFormatoDocumneto");
            str.Append(" 		       ,@inTipoDocumento");
            str.Append(" 		       ,@teCaminho");
            str.Append(" 		       ,@inFuncionario");
            str.Append(" 		       ,@loAtivo");
            str.Append(" 		       ,@teUtilizadorCriacao");
            str.Append(" 		       ,@dhDataCriacao");
            str.Append(" 		       ,@teUtilizadorAlteracao");
            str.Append(" 		       ,@dhDataAlteracao");
            str.Append(" )");


            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            // Model values are passed as they are, with no string conversion, unlike some inserts
            // elsewhere in this layer.
            ps.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ps.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ps.Add(new Connection.ParametrosSql("@inFormatoDocumneto", model.inFormatoDocumneto));
            ps.Add(new Connection.ParametrosSql("@inTipoDocumento", model.inTipoDocumento));
            ps.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));
            ps.Add(new Connection.ParametrosSql("@inFuncionario", model.inFuncionario));
            ps.Add(new Connection.ParametrosSql("@loAtivo", model.loAtivo));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorCriacao", model.teUtilizadorCriacao));
            ps.Add(new Connection.ParametrosSql("@dhDataCriacao", model.dhDataCriacao));
            ps.Add(new Connection.ParametrosSql("@teUtilizadorAlteracao", model.teUtilizadorAlteracao));
            ps.Add(new Connection.ParametrosSql("@dhDataAlteracao", model.dhDataAlteracao));
            try
            {
                // SCOPE_IDENTITY gives the identity created by the insert in the same scope, so it
                // has to travel in this same batch. Whatever number SetExecuta returns is passed
                // back as the new id.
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

        public bool AtualizaRegisto(tbWeb_Documento_Model model, out string saiMensagem)
        {
            // An out parameter must be assigned before returning. Both outcomes below overwrite
            // this placeholder.
            saiMensagem = "0";
            StringBuilder str = new StringBuilder();
            // Writes every column, including the creation user and date, so the caller must supply
            // the stored creation values to keep them unchanged.
            str.Append("UPDATE tbWeb_Documento");
            str.Append(" SET");
            str.Append("\t\t    teDesignacao = @teDesignacao");
            str.Append("\t\t    ,teObservacao = @teObservacao");
            str.Append("\t\t    ,inFormatoDocumneto = @inFormatoDocumneto");
            str.Append("\t\t    ,inTipoDocumento = @inTipoDocumento");
            str.Append("\t\t    ,teCaminho = @teCaminho");
            str.Append("\t\t    ,inFuncionario = @inFuncionario");
            str.Append("\t\t    ,loAtivo = @loAtivo");
            str.Append("\t\t    ,teUtilizadorCriacao = @teUtilizadorCriacao");
            str.Append("\t\t    ,dhDataCriacao = @dhDataCriacao");
            str.Append("\t\t    ,teUtilizadorAlteracao = @teUtilizadorAlteracao");
            str.Append("\t\t    ,dhDataAlteracao = @dhDataAlteracao");
            str.Append(" WHERE");
            // Matches by inId. A model whose inId matches no row changes nothing, yet the method
            // still returns true unless an exception occurs.
            str.Append("\t\t     inId = @inId ");

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            ps.Add(new Connection.ParametrosSql("@inId", model.inId));
            ps.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ps.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ps.Add(new Connection.ParametrosSql("@inFormatoDocumneto", model.inFormatoDocumneto));
            ps.Add(new Connection.ParametrosSql("@inTipoDocumento", model.inTipoDocumento));
            ps.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));
            ps.Add(new Connection.ParametrosSql("@inFuncionario", model.inFuncionario));
            ps.Add(new Connection.ParametrosSql("@loAtivo", model.loAtivo));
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
                // Any exception becomes the message text, and the update reports false.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            // Removes the single row with this inId. An unknown id still yields true and the
            // success message.
            string script = "DELETE FROM tbWeb_Documento WHERE inId = @inId";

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

        #endregion métodos
    }
}
