/*
 * Reads and writes rows of the tbGruposUtilizadores table through a Connection that is created
 * once per instance from the database name given to the constructor. Reads start from the fixed
 * SELECT in QueryPrincipal. DevolveRegistos replaces its ##WHERE## marker with optional AND
 * filters, then turns each row of the first result table into a tbGruposUtilizadores_Model. The
 * insert, update, delete and existence methods each build one parameterised statement and run it
 * on the shared connection. Each reports a bool plus an out message: "OK", or "Erro - " followed
 * by the text of any exception raised while the statement runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.ZensazoOnline.Data.Utilizadores.Classes
{
    public class tbGruposUtilizadores_Dal : ItbGruposUtilizadores_Dal
    {
        /// <summary>
        /// Single connection object shared by every method of the instance; it is built in the
        /// constructor and never replaced.
        /// </summary>
        private readonly Connection _coneccao;

        public tbGruposUtilizadores_Dal(string bd)
        {
            // The bd string is handed straight to Connection, which decides how it selects a
            // database.
            _coneccao = new Connection(bd);
        }

        /// <summary>
        /// Querie principal
        /// </summary>
        /// <returns></returns>
        internal string QueryPrincipal()
        {
            // The isnull defaults mean the model never receives a database null for these columns:
            // missing numbers become 0, missing text an empty string and missing dates the
            // server's current time. The fixed Id > 0 condition lets every filter inserted at
            // ##WHERE## begin with AND, and an empty replacement still leaves a valid query.
            return ""
            + " SELECT "
            + "       isnull(Id, 0) Id "
            + "      ,isnull(CodigoSoftware, '') CodigoSoftware "
            + "      ,isnull(Designacao, '') Designacao "
            + "      ,isnull(TipoEntidade, 0) TipoEntidade "
            + "      ,isnull(Ativo, 0) Ativo "
            + "      ,isnull(UtilizadorCriacao, 0) UtilizadorCriacao "
            + "      ,isnull(DataCriacao, GETDATE()) DataCriacao "
            + "      ,isnull(UtilizadorAlteracao, 0) UtilizadorAlteracao "
            + "      ,isnull(DataAlteracao, GETDATE()) DataAlteracao "
            + " FROM tbGruposUtilizadores (nolock) "
            + " WHERE Id > 0 "
            + " ##WHERE## "
            + " ORDER BY Designacao ";
        }

        public List<tbGruposUtilizadores_Model> DevolveRegistos(int id, int idTipoEntidade)
        {
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            string query = QueryPrincipal();
            string WHERE = "";

            if (id > 0)
            {
                WHERE = " AND tbGruposUtilizadores.Id = @id";
                lstParametros.Add(new ParametrosSql("@id", id.ToString()));
            }

            if (idTipoEntidade > 0)
            {
                // Uses += so that an Id condition set just above is kept and both filters apply
                // together.
                WHERE += " AND tbGruposUtilizadores.TipoEntidade = @idTipoEntidade";
                lstParametros.Add(new ParametrosSql("@idTipoEntidade", idTipoEntidade.ToString()));
            }

            // The marker must be replaced even when WHERE is empty; otherwise the literal
            // ##WHERE## text would reach the server.
            query = query.Replace("##WHERE##", WHERE);

            // Only the first table of the result is read, and each DataRow is passed whole to the
            // model constructor, so the column aliases in QueryPrincipal are what that constructor
            // receives.
            return _coneccao.GetRegistos(query, lstParametros).Tables[0].AsEnumerable()
                .Select(tabela => new tbGruposUtilizadores_Model(tabela)).ToList();
        }

        /// <summary>
        /// Id is not in the column list, so its value comes from the table itself and is not
        /// returned to the caller; grupoUtilizador.Id is left as it was.
        /// </summary>
        public bool NovoGrupoUtilizador(tbGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO tbGruposUtilizadores");
            sql.Append("      (");
            sql.Append("		     CodigoSoftware");
            sql.Append("          ,Designacao");
            sql.Append("		    ,TipoEntidade");
            sql.Append("          ,Ativo");
            sql.Append("          ,UtilizadorCriacao");
            sql.Append("          ,DataCriacao");
            sql.Append("          ,UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		     @CodigoSoftware");
            sql.Append("          ,@Designacao");
            sql.Append("		    ,@TipoEntidade");
            sql.Append("          ,@Ativo");
            sql.Append("          ,@UtilizadorCriacao");
            sql.Append("          ,@DataCriacao");
            sql.Append("          ,@UtilizadorAlteracao");
            sql.Append("          ,@DataAlteracao");
            sql.Append("         )");

            // grupoUtilizador must not be null: this list is built before the try, so a null model
            // throws to the caller instead of producing an Erro message.
            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@CodigoSoftware", grupoUtilizador.CodigoSoftware),
                new ParametrosSql("@Designacao", grupoUtilizador.Designacao),
                new ParametrosSql("@TipoEntidade", grupoUtilizador.TipoEntidade),
                new ParametrosSql("@Ativo", grupoUtilizador.Ativo ? "1" : "0"),
                new ParametrosSql("@UtilizadorCriacao", grupoUtilizador.UtilizadorCriacao),
                new ParametrosSql("@DataCriacao", grupoUtilizador.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")),
                new ParametrosSql("@UtilizadorAlteracao", grupoUtilizador.UtilizadorAlteracao),
                new ParametrosSql("@DataAlteracao", grupoUtilizador.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss"))
            };

            // Only the execution is guarded, and any exception it raises becomes a false result
            // with the exception text in saiMensagem.
            try
            {
                _coneccao.SetExecuta(sql.ToString(), lstParametros);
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
        /// Overwrites every column of the row whose Id equals grupoUtilizador.Id, including the
        /// creation user and date, so the model must carry the stored values for those fields. The
        /// result reflects only whether SetExecuta threw; no changed-row count is read, so an Id
        /// with no row still gives true and OK.
        /// </summary>
        public bool AlteraGrupoUtilizador(tbGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbGruposUtilizadores");
            sql.Append("       SET ");
            sql.Append("		     CodigoSoftware = @CodigoSoftware");
            sql.Append("          ,Designacao = @Designacao");
            sql.Append("		    ,TipoEntidade = @TipoEntidade");
            sql.Append("          ,Ativo = @Ativo");
            sql.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            sql.Append("          ,DataCriacao =  @DataCriacao");
            sql.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao =  @DataAlteracao");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Id", grupoUtilizador.Id.ToString()),
                new ParametrosSql("@CodigoSoftware", grupoUtilizador.CodigoSoftware),
                new ParametrosSql("@Designacao", grupoUtilizador.Designacao),
                new ParametrosSql("@TipoEntidade", grupoUtilizador.TipoEntidade),
                new ParametrosSql("@Ativo", grupoUtilizador.Ativo ? "1" : "0"),
                new ParametrosSql("@UtilizadorCriacao", grupoUtilizador.UtilizadorCriacao),
                new ParametrosSql("@DataCriacao", grupoUtilizador.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")),
                new ParametrosSql("@UtilizadorAlteracao", grupoUtilizador.UtilizadorAlteracao),
                new ParametrosSql("@DataAlteracao", grupoUtilizador.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss"))
            };

            try
            {
                _coneccao.SetExecuta(sql.ToString(), lstParametros);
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
        /// Apaga registo 
        /// </summary>
        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            // Deletes by Id alone; true means the statement ran without an exception, not that a
            // row was removed.
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM tbGruposUtilizadores");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Id", id.ToString())
            };

            try
            {
                _coneccao.SetExecuta(sql.ToString(), lstParametros);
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
        /// Devolve True se o grupo de utilizadores existe
        /// </summary>
        public bool ExisteGrupoUtilizador(int id, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            // GetTemRegistos only needs to know whether any row comes back, so the selected
            // columns do not matter.
            sql.Append("select * FROM tbGruposUtilizadores");
            sql.Append("       WHERE Id = @Id");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Id", id.ToString())
            };

            try
            {
                bool devolve = _coneccao.GetTemRegistos(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return devolve;
            }
            catch (Exception ex)
            {
                // A failure also returns false, the same as a missing group, so callers must check
                // saiMensagem to tell the two apart.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
