/*
 * Inserts and reads rows of tbConRubricas through a Connection created from the database name
 * passed to the constructor. AdicionaRegisto sends a parameterised INSERT covering eighteen
 * columns and reports success or the database error through its return value and message.
 * DevolveRegistos loads a SQL text from a file, turns its @inCodigo token into an optional filter
 * and maps the rows to models.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbConRubricas_Dal
    {
        /// <summary>
        /// Built once in the constructor and used by both the insert and the read.
        /// </summary>
        private Connection coneccao;
        public tbConRubricas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the full text of the SQL file at the given path. Opening a missing file throws
        /// to the caller.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder resposta = new StringBuilder();
            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            resposta.Append(file.ReadToEnd());
            file.Close();
            return resposta.ToString();
        }

        /// <summary>
        /// Columns and VALUES placeholders pair up by position, and every placeholder has a
        /// parameter of the same name, so keep all three lists aligned when adding a column. On a
        /// database error the method returns false with "Erro - " plus the exception text.
        /// </summary>
        public bool AdicionaRegisto(tbConRubricas_Model model, out string saiMensagem)
        {
            StringBuilder Query = new StringBuilder();
            Query.Append(" INSERT INTO tbConRubricas");
            Query.Append(" (");
            Query.Append("          inCodigo");
            Query.Append("          ,teDescricao");
            Query.Append("          ,byFamilia");
            Query.Append("          ,teFamDescricao");
            Query.Append("          ,loCredito");
            Query.Append("          ,loDebito");
            Query.Append("          ,teEntidade_Tipo");
            Query.Append("          ,inEntidade_Numero");
            Query.Append("          ,byEntidade_Pendente");
            Query.Append("          ,byFuncionario_Pendente");
            Query.Append("          ,byLiquidacao");
            Query.Append("          ,nuIva_Taxa");
            Query.Append("          ,teConta");
            Query.Append("          ,loResumo_Nao_Aparece");
            Query.Append("          ,inGrupo");
            Query.Append("          ,loInterna");
            Query.Append("          ,tePrefixo");
            Query.Append("          ,teSufixo");
            Query.Append(" )");
            Query.Append(" VALUES");
            Query.Append(" (");
            Query.Append("          @inCodigo");
            Query.Append("          ,@teDescricao");
            Query.Append("          ,@byFamilia");
            Query.Append("          ,@teFamDescricao");
            Query.Append("          ,@loCredito");
            Query.Append("          ,@loDebito");
            Query.Append("          ,@teEntidade_Tipo");
            Query.Append("          ,@inEntidade_Numero");
            Query.Append("          ,@byEntidade_Pendente");
            Query.Append("          ,@byFuncionario_Pendente");
            Query.Append("          ,@byLiquidacao");
            Query.Append("          ,@nuIva_Taxa");
            Query.Append("          ,@teConta");
            Query.Append("          ,@loResumo_Nao_Aparece");
            Query.Append("          ,@inGrupo");
            Query.Append("          ,@loInterna");
            Query.Append("          ,@tePrefixo");
            Query.Append("          ,@teSufixo");
            Query.Append(" )");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", model.inCodigo));
            parametros.Add(new ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new ParametrosSql("@byFamilia", model.byFamilia));
            parametros.Add(new ParametrosSql("@teFamDescricao", model.teFamDescricao));
            parametros.Add(new ParametrosSql("@loCredito", model.loCredito));
            parametros.Add(new ParametrosSql("@loDebito", model.loDebito));
            parametros.Add(new ParametrosSql("@teEntidade_Tipo", model.teEntidade_Tipo));
            parametros.Add(new ParametrosSql("@inEntidade_Numero", model.inEntidade_Numero));
            parametros.Add(new ParametrosSql("@byEntidade_Pendente", model.byEntidade_Pendente));
            parametros.Add(new ParametrosSql("@byFuncionario_Pendente", model.byFuncionario_Pendente));
            parametros.Add(new ParametrosSql("@byLiquidacao", model.byLiquidacao));
            parametros.Add(new ParametrosSql("@nuIva_Taxa", model.nuIva_Taxa));
            parametros.Add(new ParametrosSql("@teConta", model.teConta));
            parametros.Add(new ParametrosSql("@loResumo_Nao_Aparece", model.loResumo_Nao_Aparece));
            parametros.Add(new ParametrosSql("@inGrupo", model.inGrupo));
            parametros.Add(new ParametrosSql("@loInterna", model.loInterna));
            parametros.Add(new ParametrosSql("@tePrefixo", model.tePrefixo));
            parametros.Add(new ParametrosSql("@teSufixo", model.teSufixo));
            
            // Success only means SetExecuta did not throw; no affected-row count is checked.
            try
            {
                coneccao.SetExecuta(Query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        public List<tbConRubricas_Model> DevolveRegistos(int inCodigo, string ficheiro)
        {
            string componenteDaQuery = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                componenteDaQuery = " AND tbConRubricas.inCodigo = @inCodigo ";
                // Replace swaps every occurrence of the token. The clause keeps the same name so
                // it can be bound to the parameter added next.
                query = query.Replace("@inCodigo", componenteDaQuery);

                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                // Dropping the token keeps an unbound parameter name out of the SQL.
                query = query.Replace("@inCodigo", "");
            }

            // Only the first result table is read, giving one model per row. No rows give an empty
            // list, and read errors are not caught here.
            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbConRubricas_Model(tabela);
            }).ToList();
        }
    }
}
