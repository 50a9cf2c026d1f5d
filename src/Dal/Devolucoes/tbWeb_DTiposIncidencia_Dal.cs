/*
 * Reads and writes rows of tbWeb_DTiposIncidencia, whose Ids are the values that
 * tbWeb_DMotivosIncidencia.TipoIncidencia points to. A single Connection, created from the
 * constructor's database name, serves every method. DevolveRegistos extends QueryPrincipal's
 * SELECT with an optional Id filter and builds a tbWeb_DTiposIncidencia_Model from each row of the
 * first result table. Inserts take their Id from GetMaxInRegisto, while updates and deletes locate
 * the row by Id. Each write reports success through its bool result and a message out parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DTiposIncidencia_Dal
    {
        /// <summary>
        /// This object is created once in the constructor, and every method of the instance runs
        /// its SQL through it.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DTiposIncidencia_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Every column is wrapped in isnull, so no NULL reaches the model: numbers default to 0,
        /// texts such as TipoDocumentoGerar to an empty string, and dates to the server's current
        /// time. Because the FROM clause has no alias, the table-qualified Id that DevolveRegistos
        /// appends still resolves.
        /// </summary>
        internal string QueryPrincipal()
        {
            string strSQL = "";

            strSQL += @" SELECT ";
            strSQL += @"       isnull(Id, 0) Id ";
            strSQL += @"      ,isnull(Descricao, '') Descricao ";
            strSQL += @"      ,isnull(LimiteDias, 0) LimiteDias ";
            strSQL += @"      ,isnull(Ativo, 0) Ativo ";
            strSQL += @"      ,isnull(TipoDocumentoGerar, '') TipoDocumentoGerar ";
            strSQL += @"      ,isnull(UtilizadorCriacao, 0) UtilizadorCriacao ";
            strSQL += @"      ,isnull(DataCriacao, GETDATE()) DataCriacao ";
            strSQL += @"      ,isnull(UtilizadorAlteracao, 0) UtilizadorAlteracao ";
            strSQL += @"      ,isnull(DataAlteracao, GETDATE()) DataAlteracao ";
            strSQL += @" FROM tbWeb_DTiposIncidencia (nolock) ";
            strSQL += @" WHERE Id > 0 ";
            return strSQL;
        }

        /// <summary>
        /// With id 0 or negative, no filter is added and all types with Id above 0 are returned.
        /// With id 4, the list holds at most the row with Id 4, or is empty if there is none.
        /// </summary>
        public List<tbWeb_DTiposIncidencia_Model> DevolveRegistos(int id)
        {
            List<ParametrosSql> parms = new List<ParametrosSql>();
            string strSQL = QueryPrincipal();

            if (id > 0)
            {
                strSQL += " AND tbWeb_DTiposIncidencia.Id = @id";
                parms.Add(new ParametrosSql("@id", id.ToString()));
            }

            // The first table of the result is mapped row by row; any exception from GetRegistos
            // is not caught here.
            List<tbWeb_DTiposIncidencia_Model> lstRetorno = coneccao.GetRegistos(strSQL, parms).Tables[0].AsEnumerable().Select(tabela => new tbWeb_DTiposIncidencia_Model(tabela)).ToList();

            return lstRetorno;
        }

        /// <summary>
        /// The new row's Id comes from GetMaxInRegisto, not from model.Id. That read happens before
        /// the try block, so its exceptions are not converted into a false return.
        /// </summary>
        public bool NovoTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            int newId = GetMaxInRegisto();

            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("INSERT INTO tbWeb_DTiposIncidencia");
            strSQL.Append("      (");
            strSQL.Append("          Id");
            strSQL.Append("          ,Descricao");
            strSQL.Append("          ,LimiteDias");
            strSQL.Append("          ,Ativo");
            strSQL.Append("          ,TipoDocumentoGerar");
            strSQL.Append("          ,UtilizadorCriacao");
            strSQL.Append("          ,DataCriacao");
            strSQL.Append("          ,UtilizadorAlteracao");
            strSQL.Append("          ,DataAlteracao");
            strSQL.Append("\t\t)");
            strSQL.Append("      VALUES");
            strSQL.Append("         (");
            strSQL.Append("          @Id");
            strSQL.Append("          ,@Descricao");
            strSQL.Append("          ,@LimiteDias");
            strSQL.Append("          ,@Ativo");
            strSQL.Append("          ,@TipoDocumentoGerar");
            strSQL.Append("          ,@UtilizadorCriacao");
            strSQL.Append("          ,@DataCriacao");
            strSQL.Append("          ,@UtilizadorAlteracao");
            strSQL.Append("          ,@DataAlteracao");
            strSQL.Append("         )");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            parms.Add(new ParametrosSql("@Id", newId));
            parms.Add(new ParametrosSql("@Descricao", model.Descricao));
            // LimiteDias and TipoDocumentoGerar are passed straight from the model, while Ativo
            // and the two dates are converted to text below.
            parms.Add(new ParametrosSql("@LimiteDias", model.LimiteDias));
            parms.Add(new ParametrosSql("@Ativo", model.Ativo? "1" : "0"));
            parms.Add(new ParametrosSql("@TipoDocumentoGerar", model.TipoDocumentoGerar));
            parms.Add(new ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // The yyyy-MM-dd HH:mm:ss form sends dates with whole seconds only.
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
        /// All columns except Id are replaced from the model, including UtilizadorCriacao and
        /// DataCriacao, so the caller must supply the original creation values to keep them. The
        /// result is "OK" whenever SetExecuta raises no exception, whatever the number of rows
        /// changed.
        /// </summary>
        public bool AlteraTipoIncidencia(tbWeb_DTiposIncidencia_Model model, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE tbWeb_DTiposIncidencia");
            strSQL.Append("       SET ");
            strSQL.Append("          Descricao = @Descricao");
            strSQL.Append("          ,LimiteDias = @LimiteDias");
            strSQL.Append("          ,Ativo = @Ativo");
            strSQL.Append("          ,TipoDocumentoGerar = @TipoDocumentoGerar");
            strSQL.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            strSQL.Append("          ,DataCriacao =  @DataCriacao");
            strSQL.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            strSQL.Append("          ,DataAlteracao =  @DataAlteracao");
            strSQL.Append("       WHERE Id = @Id");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            parms.Add(new ParametrosSql("@Id", model.Id.ToString()));
            parms.Add(new ParametrosSql("@Descricao", model.Descricao));
            parms.Add(new ParametrosSql("@LimiteDias", model.LimiteDias));
            parms.Add(new ParametrosSql("@Ativo", model.Ativo ? "1" : "0"));
            parms.Add(new ParametrosSql("@TipoDocumentoGerar", model.TipoDocumentoGerar));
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
        /// The row is removed by Id alone. A failure produces false and the database's message
        /// after "Erro - ".
        /// </summary>
        public bool ApagaTipoIncidencia(int id, out string saiMensagem)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("DELETE FROM tbWeb_DTiposIncidencia");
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
        /// Computes the next Id as the highest stored Id plus one, so an empty table yields 1 and a
        /// highest Id of 12 yields 13. int.Parse throws on text that is not an integer.
        /// </summary>
        private int GetMaxInRegisto()
        {
            string strSQL = "SELECT ISNULL(MAX(Id),0) from tbWeb_DTiposIncidencia";
            int intResult = int.Parse(coneccao.GetValor(strSQL));
            return ++intResult;
        }
    }
}
