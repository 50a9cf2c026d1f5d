/*
 * Reads, inserts, updates and deletes rows of tbWeb_DConteudoIncidencias through one Connection
 * built from the bd string given to the constructor. QueryPrincipal supplies a base SELECT ending
 * in WHERE Id > 0, and DevolveRegistos appends optional AND filters to it before turning each
 * returned row into a tbWeb_DConteudoIncidencias_Model. Each of the three write methods builds a
 * parameterised statement and runs it with SetExecuta. Each reports the outcome as a bool plus an
 * out message: "OK" on success, or "Erro - " followed by the exception text. None of them lets an
 * exception from SetExecuta escape.
 */
using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DConteudoIncidencias_Dal
    {
        /// <summary>
        /// Built once in the constructor and used by every method of the instance.
        /// </summary>
        private Connection coneccao;
        public tbWeb_DConteudoIncidencias_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal()
        {
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append("");
            strSelect.Append(" SELECT ");
            // Each column is wrapped in isnull, so a NULL comes back as 0, '' or the server's
            // current time and the model constructor never meets a DBNull. A NULL DataCriacao or
            // DataAlteracao therefore reads as the moment the query ran.
            strSelect.Append("       isnull(Id, 0) Id ");
            strSelect.Append("      ,isnull(Incidencia, 0) Incidencia ");
            strSelect.Append("      ,isnull(Caminho, '') Caminho");
            strSelect.Append("      ,isnull(Estado, 0) Estado ");
            strSelect.Append("      ,isnull(Observacoes, '') Observacoes");
            strSelect.Append("      ,isnull(UtilizadorCriacao, 0) UtilizadorCriacao ");
            strSelect.Append("      ,isnull(DataCriacao, GETDATE()) DataCriacao ");
            strSelect.Append("      ,isnull(UtilizadorAlteracao, 0) UtilizadorAlteracao ");
            strSelect.Append("      ,isnull(DataAlteracao, GETDATE()) DataAlteracao ");
            strSelect.Append("      ,isnull(GuidUnico, '') GuidUnico ");
            // The nolock hint reads without taking shared locks, so results can include rows from
            // transactions that have not yet committed.
            strSelect.Append(" FROM tbWeb_DConteudoIncidencias (nolock) ");
            // Gives the query a WHERE clause, so every filter that DevolveRegistos appends can
            // simply start with AND.
            strSelect.Append(" WHERE Id > 0 ");

            return strSelect.ToString();
        }

        public List<tbWeb_DConteudoIncidencias_Model> DevolveRegistos(int id, int incidencia, string guid)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string strSelect = QueryPrincipal();
            // A filter is added only for a positive id, a positive incidencia or a non-empty guid;
            // 0, 0 and null return every row with Id > 0. For example, id 0, incidencia 7 and guid
            // "" add only Incidencia = @incidencia, with one parameter.
            if (id > 0)
            {
                strSelect += " AND tbWeb_DConteudoIncidencias.Id = @id";
                parametros.Add(new Connection.ParametrosSql("@id", id.ToString()));
            }
            if (incidencia > 0)
            {
                strSelect += " AND tbWeb_DConteudoIncidencias.Incidencia = @incidencia";
                parametros.Add(new Connection.ParametrosSql("@incidencia", incidencia.ToString()));
            }
            if (!string.IsNullOrEmpty(guid))
            {
                strSelect += " AND tbWeb_DConteudoIncidencias.GuidUnico = @guid";
                parametros.Add(new Connection.ParametrosSql("@guid", guid.ToString()));
            }

            // Only the first result table is read, and each row becomes one model in result order;
            // no matching rows gives an empty list, not null.
            return coneccao.GetRegistos(strSelect, parametros).Tables[0].AsEnumerable().Select(tabela => { return new tbWeb_DConteudoIncidencias_Model(tabela); }).ToList();
        }

        public bool NovoConteudo(tbWeb_DConteudoIncidencias_Model model, out string saiMensagem)
        {
            StringBuilder strInsert = new StringBuilder();
            strInsert.Append("INSERT INTO tbWeb_DConteudoIncidencias");
            strInsert.Append("      (");
            strInsert.Append("          Id");
            strInsert.Append("          ,Incidencia");
            strInsert.Append("          ,Caminho");
            strInsert.Append("          ,Estado");
            strInsert.Append("          ,Observacoes");
            strInsert.Append("          ,UtilizadorCriacao");
            strInsert.Append("          ,DataCriacao");
            strInsert.Append("          ,UtilizadorAlteracao");
            strInsert.Append("          ,DataAlteracao");
            strInsert.Append("          ,GuidUnico");
            strInsert.Append("		)");
            strInsert.Append("      SELECT");
            // The new Id is worked out inside the statement as MAX(Id) + 1, or 1 on an empty
            // table; an existing maximum of 41 gives 42. UPDLOCK and HOLDLOCK keep concurrent
            // inserts from reading the same maximum. model.Id is never read, and the caller does
            // not get the new Id back.
            strInsert.Append("          (SELECT ISNULL(MAX(Id),0) + 1 FROM tbWeb_DConteudoIncidencias WITH (UPDLOCK, HOLDLOCK))");
            strInsert.Append("          ,@Incidencia");
            strInsert.Append("          ,@Caminho");
            strInsert.Append("          ,@Estado");
            strInsert.Append("          ,@Observacoes");
            strInsert.Append("          ,@UtilizadorCriacao");
            strInsert.Append("          ,@DataCriacao");
            strInsert.Append("          ,@UtilizadorAlteracao");
            strInsert.Append("          ,@DataAlteracao");
            strInsert.Append("          ,@GuidUnico");


            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@Incidencia", model.Incidencia));
            parametros.Add(new Connection.ParametrosSql("@Caminho", model.Caminho));
            parametros.Add(new Connection.ParametrosSql("@Estado", model.Estado));
            parametros.Add(new Connection.ParametrosSql("@Observacoes", model.Observacoes));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // Both dates are sent as text to whole seconds, so any fraction of a second on the
            // model is dropped.
            parametros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@GuidUnico", model.GuidUnico));

            try
            {
                coneccao.SetExecuta(strInsert.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text follows the "Erro - " prefix, and the false return is the
                // only failure signal the caller gets.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool AlteraConteudo(tbWeb_DConteudoIncidencias_Model conteudo, out string saiMensagem)
        {
            StringBuilder strUpdate = new StringBuilder();
            // Only Incidencia, Caminho and Observacoes change; Estado, the creation and change
            // users and dates, and GuidUnico keep their stored values whatever the model holds.
            strUpdate.Append("UPDATE tbWeb_DConteudoIncidencias");
            strUpdate.Append("       SET ");
            strUpdate.Append("          Incidencia = @Incidencia");
            strUpdate.Append("          ,Caminho = @Caminho");
            strUpdate.Append("          ,Observacoes = @Observacoes");
            strUpdate.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@Id", conteudo.Id.ToString()));
            parametros.Add(new Connection.ParametrosSql("@Incidencia", conteudo.Incidencia));
            parametros.Add(new Connection.ParametrosSql("@Caminho", conteudo.Caminho));
            parametros.Add(new Connection.ParametrosSql("@Observacoes", conteudo.Observacoes));

            try
            {
                // True only means SetExecuta did not throw; an Id that matches no row updates
                // nothing and still returns true with "OK".
                coneccao.SetExecuta(strUpdate.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool ApagaConteudo(int id, out string saiMensagem)
        {
            StringBuilder strDelete = new StringBuilder();
            // An Id that matches no row deletes nothing, and the method still returns true with
            // "OK" unless SetExecuta throws.
            strDelete.Append("DELETE FROM tbWeb_DConteudoIncidencias");
            strDelete.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@Id", id.ToString()));

            try
            {
                coneccao.SetExecuta(strDelete.ToString(), parametros);
                saiMensagem = "OK";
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
