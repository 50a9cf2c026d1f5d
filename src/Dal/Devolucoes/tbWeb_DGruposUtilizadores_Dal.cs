/*
 * Reads, inserts, updates, deletes and checks for rows of tbWeb_DGruposUtilizadores through one
 * Connection built from the name given to the constructor. Reads start from the base SELECT in
 * QueryPrincipal and may add an Id filter, and each result row becomes a model object. Writes
 * build parameterised SQL. They report the outcome as a bool plus an out message, "OK" or "Erro -
 * " followed by the exception text, instead of rethrowing. A new Id is computed by GetMaxInRegisto
 * as the current maximum plus one, in a separate query run before the INSERT.
 */
using static Dal.Connection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DGruposUtilizadores_Dal
    {
        /// <summary>
        /// The single Connection that every method of this instance runs its SQL through; only the
        /// constructor sets it.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DGruposUtilizadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Each column is wrapped in isnull so the model always gets values: missing numbers become
        /// 0, Descricao becomes '', and missing dates become the server's current time. "WHERE Id
        /// &gt; 0" lets callers append further conditions with AND, and it also excludes rows with
        /// Id 0 or below. (nolock) reads without waiting for locks, so uncommitted rows may be
        /// returned.
        /// </summary>
        internal string QueryPrincipal()
        {

            string sql = "";
            sql += " SELECT ";
            sql += "       isnull(Id, 0) Id ";
            sql += "      ,isnull(Descricao, '') Descricao ";
            sql += "      ,isnull(Ativo, 0) Ativo ";
            sql += "      ,isnull(UtilizadorCriacao, 0) UtilizadorCriacao ";
            sql += "      ,isnull(DataCriacao, GETDATE()) DataCriacao ";
            sql += "      ,isnull(UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            sql += "      ,isnull(DataAlteracao, GETDATE()) DataAlteracao ";
            sql += " FROM tbWeb_DGruposUtilizadores (nolock) ";
            sql += " WHERE Id > 0 ";            
            return sql;

        }

        public List<Model.Devolucoes.tbWeb_DGruposUtilizadores_Model> DevolveRegistos(int id)
        {
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            string sql = QueryPrincipal();

            if (id > 0)
            {
                sql += " AND tbWeb_DGruposUtilizadores.Id = @id";
                lstParametros.Add(new ParametrosSql("@id", id.ToString()));
            }

            //BD
            return coneccao.GetRegistos(sql, lstParametros).Tables[0]
                .AsEnumerable()
                .Select(tabela => {
                    // Tables[0] is the result of the single SELECT, and each DataRow is handed to
                    // the model constructor.
                    return new Model.Devolucoes.tbWeb_DGruposUtilizadores_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// The model's Id is ignored; the Id written is the maximum Id plus one. GetMaxInRegisto
        /// runs before the try block, so a failure there propagates out of this method instead of
        /// becoming an "Erro - " message.
        /// </summary>
        public bool NovoGrupoUtilizador(Model.Devolucoes.tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            //vai buscar o valor a inserir no campo sequencial
            int idNovo = GetMaxInRegisto();

            // The fragments are joined with no separator, so each one carries its own leading
            // whitespace; a fragment added without it would run into the previous word.
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbWeb_DGruposUtilizadores");
            sql.Append("      (");
            sql.Append("          Id");
            sql.Append("          ,Descricao");
            sql.Append("          ,Ativo");
            sql.Append("          ,UtilizadorCriacao");
            sql.Append("          ,DataCriacao");
            sql.Append("          ,UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("          @Id");
            sql.Append("          ,@Descricao");
            sql.Append("          ,@Ativo");
            sql.Append("          ,@UtilizadorCriacao");
            sql.Append("          ,@DataCriacao");
            sql.Append("          ,@UtilizadorAlteracao");
            sql.Append("          ,@DataAlteracao");
            sql.Append("         )");
            //Efetua o insert
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@Id", idNovo));
            lstParametros.Add(new ParametrosSql("@Descricao", grupoUtilizador.Descricao));
            // Ativo is sent as the text "1" or "0" rather than as a bool.
            lstParametros.Add(new ParametrosSql("@Ativo", (grupoUtilizador.Ativo ? "1" : "0")));
            lstParametros.Add(new ParametrosSql("@UtilizadorCriacao", grupoUtilizador.UtilizadorCriacao));
            // Dates are sent as text with seconds precision, so any milliseconds are dropped.
            lstParametros.Add(new ParametrosSql("@DataCriacao", grupoUtilizador.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            lstParametros.Add(new ParametrosSql("@UtilizadorAlteracao", grupoUtilizador.UtilizadorAlteracao));
            lstParametros.Add(new ParametrosSql("@DataAlteracao", grupoUtilizador.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            // Only execution is guarded, so any exception from SetExecuta becomes a false return
            // with the message "Erro - " plus the exception text.
            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }
                       
          
        }

        /// <summary>
        /// Every column except Id is overwritten, including UtilizadorCriacao and DataCriacao, so
        /// the model must carry the original creation values or they are replaced.
        /// </summary>
        public bool AlteraGrupoUtilizador(Model.Devolucoes.tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {

            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE tbWeb_DGruposUtilizadores");
            sql.Append("       SET ");
            sql.Append("          Descricao = @Descricao");
            sql.Append("          ,Ativo = @Ativo");
            sql.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            sql.Append("          ,DataCriacao =  @DataCriacao");
            sql.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao =  @DataAlteracao");
            // The Id from the model is the only row selector.
            sql.Append("       WHERE Id = @Id");
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@Id", grupoUtilizador.Id.ToString()));
            lstParametros.Add(new ParametrosSql("@Descricao", grupoUtilizador.Descricao));
            lstParametros.Add(new ParametrosSql("@Ativo", (grupoUtilizador.Ativo ? "1" : "0")));
            lstParametros.Add(new ParametrosSql("@UtilizadorCriacao", grupoUtilizador.UtilizadorCriacao));
            lstParametros.Add(new ParametrosSql("@DataCriacao", grupoUtilizador.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            lstParametros.Add(new ParametrosSql("@UtilizadorAlteracao", grupoUtilizador.UtilizadorAlteracao));
            lstParametros.Add(new ParametrosSql("@DataAlteracao", grupoUtilizador.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }


        }

        /// <summary>
        /// Removes the rows whose Id matches, reporting success or an exception with the same bool
        /// and message convention as the other writes.
        /// </summary>
        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE FROM tbWeb_DGruposUtilizadores");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@Id", id.ToString()));
            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                 return true;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }
           
           
        }

        /// <summary>
        /// On an exception this returns false with an "Erro - " message, so false alone does not
        /// tell "not found" from "query failed"; check saiMensagem to distinguish them.
        /// </summary>
        public bool ExisteGrupoUtilizador(int id , out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select * FROM tbWeb_DGruposUtilizadores");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            lstParametros.Add(new ParametrosSql("@Id", id.ToString()));
            try
            {
                var result = coneccao.GetTemRegistos(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return result;
            }
            catch (Exception e)
            {
                saiMensagem = String.Concat("Erro - ", e.Message);
                return false;
            }



        }


        /// <summary>
        /// ISNULL turns an empty table's MAX into 0, so the first Id is 1; a maximum of 41 gives
        /// 42. int.Parse throws if GetValor's text is not an integer.
        /// </summary>
        private int GetMaxInRegisto()
        {
            string sql = "SELECT ISNULL(MAX(Id),0) from tbWeb_DGruposUtilizadores";
            return int.Parse(coneccao.GetValor(sql)) + 1;

        }
    }
}
