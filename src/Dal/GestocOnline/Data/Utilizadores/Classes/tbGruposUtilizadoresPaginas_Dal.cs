/*
 * Maintains the rows that link a user group to a controller and page pair: inserting one, deleting
 * by the three-column key, and checking whether one exists. Each method builds SQL text with named
 * parameters and runs it through the single Connection made in the constructor. Each one reports
 * the outcome as a bool plus an out message, "OK" or "Erro - " followed by the exception text.
 * Exceptions from the database are caught and turned into that message instead of being thrown to
 * the caller.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Classes {
    public class tbGruposUtilizadoresPaginas_Dal : ItbGruposUtilizadoresPaginas_Dal {
        /// <summary>
        /// Built from the database name in the constructor and used by every method of the
        /// instance.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Ligação à base de dados.
        /// </summary>
        /// <param name="bd">string Nome da base de dados</param>
        public tbGruposUtilizadoresPaginas_Dal(string bd) {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Query para devolução de informação.
        /// </summary>
        /// <returns>string</returns>
        internal string QueryPrincipal() {
            // Selects the seven columns of the table with the nolock hint, which in SQL Server
            // reads without waiting for locks and may see uncommitted rows. It has no WHERE
            // clause, so it returns every link of every group.
            string mySql = "";
            mySql = @"" +
                     @" SELECT " +
                     @"       tbGruposUtilizadoresPaginas.IdGrupoUtilizador " +
                     @"      ,tbGruposUtilizadoresPaginas.PaginaController " +
                     @"      ,tbGruposUtilizadoresPaginas.PaginaPagina " +
                     @"      ,tbGruposUtilizadoresPaginas.UtilizadorCriacao " +
                     @"      ,tbGruposUtilizadoresPaginas.DataCriacao " +
                     @"      ,tbGruposUtilizadoresPaginas.UtilizadorAlteracao " +
                     @"      ,tbGruposUtilizadoresPaginas.DataAlteracao " +
                     @" FROM tbGruposUtilizadoresPaginas (nolock) " +
                     "";

            return mySql;
        }

        /// <summary>
        /// Novo registo na Base de dados.
        /// Não tem autocarregamento de Eventos, utilize o do bll.
        /// </summary>
        /// <param name="grupoUtilizadorPagina">tbGruposUtilizadoresPaginas_Model</param>
        /// <param name="saiMensagem">string De saida com o resultado do processamento</param>
        /// <returns>bool</returns>
        public bool NovoGrupoUtilizadorPagina(tbGruposUtilizadoresPaginas_Model grupoUtilizadorPagina,
                                out string saiMensagem) {
            // The INSERT has no column list, so the seven values are bound in the table's own
            // column order. The table must have exactly these columns, in the order group,
            // controller, page, creating user, creation date, changing user and change date.
            var mySql = new StringBuilder();
            mySql.Append(@"INSERT INTO tbGruposUtilizadoresPaginas");
            mySql.Append(@"      VALUES");
            mySql.Append(@"         (");
            mySql.Append(@"		        @IdGrupoUtilizador");
            mySql.Append(@"		       ,@PaginaController");
            mySql.Append(@"             ,@PaginaPagina");
            mySql.Append(@"		       ,@UtilizadorCriacao");
            mySql.Append(@"		       ,@DataCriacao");
            mySql.Append(@"             ,@UtilizadorAlteracao");
            mySql.Append(@"             ,@DataAlteracao");
            mySql.Append(@"         )");

            // The parameters are matched by name, so the order in which they are added does not
            // matter.
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql(@"@IdGrupoUtilizador", grupoUtilizadorPagina.IdGrupoUtilizador));
            parametros.Add(new Connection.ParametrosSql(@"@PaginaController", grupoUtilizadorPagina.PaginaController));
            parametros.Add(new Connection.ParametrosSql(@"@PaginaPagina", grupoUtilizadorPagina.PaginaPagina));
            parametros.Add(new Connection.ParametrosSql(@"@UtilizadorCriacao", grupoUtilizadorPagina.UtilizadorCriacao));
            parametros.Add(new Connection.ParametrosSql(@"@DataCriacao", grupoUtilizadorPagina.DataCriacao));
            parametros.Add(new Connection.ParametrosSql(@"@UtilizadorAlteracao", grupoUtilizadorPagina.UtilizadorAlteracao));
            parametros.Add(new Connection.ParametrosSql(@"@DataAlteracao", grupoUtilizadorPagina.DataAlteracao));
            try {
                coneccao.SetExecuta(mySql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Apagar um registo da Base de dados.
        /// </summary>
        /// <param name="idGrupoUtilizador">int Grupo de utilizadores</param>
        /// <param name="controller">string Controller da página</param>
        /// <param name="pagina">string Página</param>
        /// <param name="saiMensagem">string De saida com o resultado do processamento</param>
        /// <returns>bool</returns>
        public bool ApagaGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina,
                                 out string saiMensagem) {
            var mySql = new StringBuilder();

            // Matches on all three key columns, so every row for that group, controller and page
            // is removed. If none match, the method still reports "OK".
            mySql.Append(@" DELETE FROM tbGruposUtilizadoresPaginas ");
            mySql.Append(@" WHERE  IdGrupoUtilizador = @idGrupoUtilizador");
            mySql.Append(@" AND  PaginaController = @controller");
            mySql.Append(@" AND  PaginaPagina = @pagina");

            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql(@"@idGrupoUtilizador", idGrupoUtilizador));
            parametros.Add(new Connection.ParametrosSql(@"@controller", controller));
            parametros.Add(new Connection.ParametrosSql(@"@pagina", pagina));
            try {
                coneccao.SetExecuta(mySql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns true when at least one row matches the group, controller and page. On an error
        /// it also returns false, so callers must check saiMensagem to tell "not found" apart from
        /// a failed query.
        /// </summary>
        public bool ExisteGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina,
                                 out string saiMensagem) {
            var mySql = new StringBuilder();

            // Reads with nolock, so the answer can reflect an insert or delete that has not been
            // committed yet.
            mySql.Append(@" SELECT * FROM tbGruposUtilizadoresPaginas (nolock) ");
            mySql.Append(@" WHERE  IdGrupoUtilizador = @idGrupoUtilizador");
            mySql.Append(@" AND  PaginaController = @controller");
            mySql.Append(@" AND  PaginaPagina = @pagina");

            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql(@"@idGrupoUtilizador", idGrupoUtilizador));
            parametros.Add(new Connection.ParametrosSql(@"@controller", controller));
            parametros.Add(new Connection.ParametrosSql(@"@pagina", pagina));
            try {
                // The boolean from GetTemRegistos is returned as it is.
                var consultaSql = coneccao.GetTemRegistos(mySql.ToString(), parametros);
                saiMensagem = "OK";
                return consultaSql;
            }
            catch(Exception ex) {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
