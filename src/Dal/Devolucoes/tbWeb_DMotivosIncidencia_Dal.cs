/*
 * Reads and writes rows of tbWeb_DMotivosIncidencia through one Connection built from the database
 * name given to the constructor. DevolveRegistos starts from QueryPrincipal's SELECT, appends
 * optional AND filters with matching parameters, and maps each row of the first result table into
 * a tbWeb_DMotivosIncidencia_Model. NovoMotivoIncidencia asks GetMaxInRegisto for the next Id
 * before inserting, while AlteraMotivoIncidencia and ApagaMotivoIncidencia find their row by Id.
 * The three write methods turn an exception from the statement into a false return with an "Erro -
 * " message, and report "OK" otherwise.
 */
using static Dal.Connection;
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DMotivosIncidencia_Dal
    {
        /// <summary>
        /// Every query and command of this instance goes through this one connection object, so
        /// they all reach the database named by bd.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DMotivosIncidencia_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Nullable columns are wrapped in isnull so the model receives 0, an empty string or the
        /// server's current time instead of NULL. The joined type description is not wrapped, so it
        /// is NULL when TipoIncidencia has no matching row in tbWeb_DTiposIncidencia. The closing
        /// WHERE Id &gt; 0 lets callers append further conditions that each start with AND.
        /// </summary>
        internal string QueryPrincipal()
        {
            string strSQL = "";

            strSQL += @" SELECT ";
            strSQL += @"       isnull(tbWeb_DMotivosIncidencia.Id, 0) Id ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.Descricao, '') Descricao ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.TipoIncidencia, 0) TipoIncidencia ";
            strSQL += @"      ,TiposIncidencia.Descricao 'DescricaoTipoIncidencia' ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.Ativo, 0) Ativo ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.UtilizadorCriacao, 0) UtilizadorCriacao ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.DataCriacao, GETDATE()) DataCriacao ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            strSQL += @"      ,isnull(tbWeb_DMotivosIncidencia.DataAlteracao, GETDATE()) DataAlteracao ";
            // The nolock hint reads without taking shared locks, so rows that another transaction
            // has not yet committed can appear in the result.
            strSQL += @" FROM tbWeb_DMotivosIncidencia (nolock) ";
            strSQL += @"       left join tbWeb_DTiposIncidencia TiposIncidencia on tbWeb_DMotivosIncidencia.TipoIncidencia=TiposIncidencia.Id ";
            strSQL += @" WHERE tbWeb_DMotivosIncidencia.Id > 0 ";
            return strSQL;
        }

        /// <summary>
        /// A value of 0 or less for either argument means no filter on that column: (0, 3) returns
        /// every reason of type 3, (5, 0) only the row with Id 5, and (0, 0) every row with Id
        /// above 0. Exceptions from the query are not caught and reach the caller.
        /// </summary>
        public List<tbWeb_DMotivosIncidencia_Model> DevolveRegistos(int id, int tipoIncidencia)
        {
            List<ParametrosSql> parms = new List<ParametrosSql>();
            string strSQL = QueryPrincipal();

            if (id > 0)
            {
                strSQL += " AND tbWeb_DMotivosIncidencia.Id = @id";
                parms.Add(new ParametrosSql("@id", id.ToString()));
            }
            if (tipoIncidencia > 0)
            {
                strSQL += " AND tbWeb_DMotivosIncidencia.TipoIncidencia = @TipoIncidencia";
                parms.Add(new ParametrosSql("@TipoIncidencia", tipoIncidencia.ToString()));
            }

            // Only the first table of the result is read, and each DataRow is passed to the
            // model's constructor for mapping.
            List<tbWeb_DMotivosIncidencia_Model> lstRetorno = coneccao.GetRegistos(strSQL, parms).Tables[0].AsEnumerable().Select(tabela => new tbWeb_DMotivosIncidencia_Model(tabela)).ToList();

            return lstRetorno;
        }

        /// <summary>
        /// The model's Id is ignored and replaced by GetMaxInRegisto's value. That call runs
        /// outside the try, so a failure there propagates to the caller instead of returning false.
        /// </summary>
        public bool NovoMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            int newId = GetMaxInRegisto();

            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO tbWeb_DMotivosIncidencia");
            strSQL.Append("      (");
            strSQL.Append("          Id");
            strSQL.Append("          ,Descricao");
            strSQL.Append("          ,TipoIncidencia");
            strSQL.Append("          ,Ativo");
            strSQL.Append("          ,UtilizadorCriacao");
            strSQL.Append("          ,DataCriacao");
            strSQL.Append("          ,UtilizadorAlteracao");
            strSQL.Append("          ,DataAlteracao");
            strSQL.Append("\t\t)");
            strSQL.Append("      VALUES");
            strSQL.Append("         (");
            strSQL.Append("          @Id");
            strSQL.Append("          ,@Descricao");
            strSQL.Append("          ,@TipoIncidencia");
            strSQL.Append("          ,@Ativo");
            strSQL.Append("          ,@UtilizadorCriacao");
            strSQL.Append("          ,@DataCriacao");
            strSQL.Append("          ,@UtilizadorAlteracao");
            strSQL.Append("          ,@DataAlteracao");
            strSQL.Append("         )");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            parms.Add(new ParametrosSql("@Id", newId));
            parms.Add(new ParametrosSql("@Descricao", model.Descricao));
            parms.Add(new ParametrosSql("@TipoIncidencia", model.TipoIncidencia));
            // Ativo is sent as the text 1 or 0, and both dates as yyyy-MM-dd HH:mm:ss text, so
            // fractions of a second are not stored.
            parms.Add(new ParametrosSql("@Ativo", model.Ativo? "1" : "0"));
            parms.Add(new ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            parms.Add(new ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            parms.Add(new ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
        /// Every column of the row whose Id equals model.Id is overwritten, including the creation
        /// user and date, so the model must carry the stored creation values to leave them
        /// unchanged. The result is true whenever SetExecuta does not throw, even if no row has
        /// that Id.
        /// </summary>
        public bool AlteraMotivoIncidencia(tbWeb_DMotivosIncidencia_Model model, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE tbWeb_DMotivosIncidencia");
            strSQL.Append("       SET ");
            strSQL.Append("          Descricao = @Descricao");
            strSQL.Append("\t\t    ,TipoIncidencia = @TipoIncidencia");
            strSQL.Append("          ,Ativo = @Ativo");
            strSQL.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            strSQL.Append("          ,DataCriacao =  @DataCriacao");
            strSQL.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            strSQL.Append("          ,DataAlteracao =  @DataAlteracao");
            strSQL.Append("       WHERE Id = @Id");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            parms.Add(new ParametrosSql("@Id", model.Id.ToString()));
            parms.Add(new ParametrosSql("@Descricao", model.Descricao));
            parms.Add(new ParametrosSql("@TipoIncidencia", model.TipoIncidencia));
            parms.Add(new ParametrosSql("@Ativo", model.Ativo ? "1" : "0"));
            parms.Add(new ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            parms.Add(new ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            parms.Add(new ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
        /// Deletes only by Id. The database's exception message, prefixed with "Erro - ", is the
        /// only detail given on failure.
        /// </summary>
        public bool ApagaMotivoIncidencia(int id, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("DELETE FROM tbWeb_DMotivosIncidencia");
            strSQL.Append("       WHERE Id = @Id");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            parms.Add(new ParametrosSql("@Id", id.ToString()));

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parms);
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
        /// Returns one more than the highest stored Id. For an empty table, ISNULL(MAX(Id),0) gives
        /// 0, so the result is 1; if the highest Id is 7, the result is 8. int.Parse throws if
        /// GetValor's text is not an integer.
        /// </summary>
        private int GetMaxInRegisto()
        {
            string strSQL = "SELECT ISNULL(MAX(Id),0) from tbWeb_DMotivosIncidencia";
            int intResult = int.Parse(coneccao.GetValor(strSQL));
            return ++intResult;
        }
    }
}
