/*
 * Reads, inserts, updates and deletes rows of tbWeb_TipoDocumento through one Connection created
 * from the database name passed to the constructor. DevolveRegistos fills the tokens of a SQL
 * template, read by QueryPrincipal, with optional filter fragments. It then maps each returned row
 * to a model, without paging. AdicionaRegisto leaves inId to the database and reads it back with
 * SCOPE_IDENTITY in the same batch.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_TipoDocumento_Dal
    {
        /// <summary>
        /// Every method sends its SQL and parameters through this single instance.
        /// </summary>
        private Connection coneccao;

        public tbWeb_TipoDocumento_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's whole text. It throws if the file can't be opened, and
        /// DevolveRegistos does not catch that.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder querySelect = new StringBuilder();

            StreamReader ler = new StreamReader(ficheiro);
            querySelect.Append(ler.ReadToEnd());
            ler.Close();

            return querySelect.ToString();
        }

        /// <summary>
        /// DevolveRegistos
        /// </summary>  
        public List<tbWeb_TipoDocumento_Model> DevolveRegistos(int inId, string teDesignacao, string ficheiro)
        {
            #region querySelect

            string sWhere = "";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();

            // The template must contain the tokens @inId and @teDesignacao; each one becomes
            // either a filter fragment or empty text.
            var querySelect = QueryPrincipal(ficheiro);

            // An inId of 0 or less means no id filter.
            if (inId > 0)
            {
                sWhere = " AND tbWeb_TipoDocumento.inId= @inId ";
                // The fragment carries its own @inId, and single-pass Replace leaves it in place
                // as the parameter reference.
                querySelect = querySelect.Replace("@inId", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@inId", inId));
            }
            else
                querySelect = querySelect.Replace("@inId", "");

            // A null or empty teDesignacao both skip the text filter.
            if (!string.IsNullOrEmpty(teDesignacao))
            {
                // The '%' wildcards are joined in SQL around the bound parameter, so the search
                // text matches anywhere in teDesignacao; e.g. 'tur' matches 'Fatura'. A '%' or '_'
                // typed by the caller still acts as a LIKE wildcard.
                sWhere = " AND tbWeb_TipoDocumento.teDesignacao like '%' + @teDesignacao + '%' ";
                querySelect = querySelect.Replace("@teDesignacao", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
                querySelect = querySelect.Replace("@teDesignacao", "");
            #endregion

            //Ligação à base de dados via connection
            var tabela = coneccao.GetRegistos(querySelect, ListaSqlParametros).Tables[0].AsEnumerable()
                   .Select(tabela1 => new tbWeb_TipoDocumento_Model(tabela1));

            // No paging: every matching row is mapped and returned at once.
            return tabela.ToList();
        }

        /// <summary>
        /// AdicionaRegisto
        /// </summary>
        public int AdicionaRegisto(tbWeb_TipoDocumento_Model model, out string saiMensagem)
        {

            //Guarda o registo novo

            #region query

            StringBuilder query = new StringBuilder();
            // inId is left out of the column list, so the database supplies it.
            query.Append(" INSERT INTO tbWeb_TipoDocumento");
            query.Append(" (");
            query.Append("          teDesignacao");
            query.Append(" 		    ,teObservacao");
            query.Append(" 		    ,teUtilizadorCriacao");
            query.Append(" 		    ,dhDataCriacao");
            query.Append(" 		    ,teUtilizadorAlteracao");
            query.Append(" 		    ,dhDataAlteracao");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append(" 		       @teDesignacao");
            query.Append(" 		       ,@teObservacao");
            query.Append(" 		       ,@teUtilizadorCriacao");
            query.Append(" 		       ,@dhDataCriacao");
            query.Append(" 		       ,@teUtilizadorAlteracao");
            query.Append(" 		       ,@dhDataAlteracao");
            query.Append(" )");

            #endregion
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teUtilizadorCriacao", model.teUtilizadorCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataCriacao", model.dhDataCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teUtilizadorAlteracao", model.teUtilizadorAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataAlteracao", model.dhDataAlteracao));

            try
            {
                // SCOPE_IDENTITY yields the identity generated in this scope by the insert just
                // above. The value SetExecuta returns is handed back as the new id, and 0 means
                // the insert failed.
                query = query.Append("; SELECT SCOPE_IDENTITY()");
                var id = coneccao.SetExecuta(query.ToString(), ListaSqlParametros);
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
        /// AtualizaRegisto
        /// </summary>
        public bool AtualizaRegisto(tbWeb_TipoDocumento_Model model, out string saiMensagem)
        {
            // ATUALIZA
            saiMensagem = "0";

            StringBuilder queryUpdate = new StringBuilder();
            // Every column is overwritten from the model, including teUtilizadorCriacao and
            // dhDataCriacao, so the caller must send the stored creation values back or they will
            // be replaced.
            queryUpdate.Append("UPDATE tbWeb_TipoDocumento");
            queryUpdate.Append(" SET");
            queryUpdate.Append("		    teDesignacao = @teDesignacao");
            queryUpdate.Append("		    ,teObservacao = @teObservacao");
            queryUpdate.Append("		    ,teUtilizadorCriacao = @teUtilizadorCriacao");
            queryUpdate.Append("		    ,dhDataCriacao = @dhDataCriacao");
            queryUpdate.Append("		    ,teUtilizadorAlteracao = @teUtilizadorAlteracao");
            queryUpdate.Append("		    ,dhDataAlteracao = @dhDataAlteracao");
            queryUpdate.Append(" WHERE");
            queryUpdate.Append("		     inId = @inId ");

            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            // The row to change is chosen by model.inId, which is not itself updated.
            ListaSqlParametros.Add(new Connection.ParametrosSql("@inId", model.inId));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teObservacao", model.teObservacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teUtilizadorCriacao", model.teUtilizadorCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataCriacao", model.dhDataCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@teUtilizadorAlteracao", model.teUtilizadorAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@dhDataAlteracao", model.dhDataAlteracao));

            try
            {
                // true only means no exception was thrown; an inId that matches no row still
                // returns true.
                coneccao.SetExecuta(queryUpdate.ToString(), ListaSqlParametros);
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
        /// ApagaRegisto
        /// </summary>
        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            var query = "DELETE FROM tbWeb_TipoDocumento WHERE inId = @inId";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inId", inId)
                };
            try
            {
                // Likewise, true is returned even if no row had this inId.
                coneccao.SetExecuta(query, ListaSqlParametros);
                saiMensagem = "Registo apagado com sucesso!";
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
