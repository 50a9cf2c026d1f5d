/*
 * Reads and writes rows of the tbUtilizadores table through an IConnection that is either injected
 * or built from a database name. Rows are located by the Utilizador name rather than by a numeric
 * id. Reads build on the SELECT in QueryPrincipal, which joins each user to its group to fetch the
 * group's Designacao. The read methods replace its ##WHERE## marker with optional AND filters
 * before mapping the first result table to tbUtilizadores_Model objects. The write methods each
 * run one parameterised INSERT, UPDATE or DELETE, and the check methods ask GetTemRegistos whether
 * a query returns rows. Each of these reports a bool plus an out message: "OK", or "Erro - " with
 * the text of any exception raised while the statement runs.
 */
namespace Dal.ZensazoOnline.Data.Utilizadores.Classes
{
    //Bibliotecas
    using static Dal.Connection;
    using Dal.GestocOnline.Data.Utilizadores.Interfaces;
    using Dal.GestocOnline.Model.Utilizadores;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    public class tbUtilizadores_Dal : ItbUtilizadores_Dal
    {
        /// <summary>
        /// Set by whichever constructor is used and shared by every method; the first constructor
        /// lets any IConnection implementation be supplied instead of a Connection built here.
        /// </summary>
        private readonly IConnection _connection;
        //Classe para retornar os dados da tabela em List<orm>
        public tbUtilizadores_Dal(IConnection connection)
        {
            _connection = connection;
        }

        public tbUtilizadores_Dal(string bd)
        {
            // Builds its own Connection from the database name, the same way
            // tbGruposUtilizadores_Dal opens its connection.
            _connection = new Connection(bd);
        }

        /// <summary>
        /// Querie principal
        /// </summary>
        /// <returns></returns>
        internal string QueryPrincipal()
        {
            // The INNER JOIN drops any user whose IdGrupoUtilizador has no row in
            // tbGruposUtilizadores, so such users never appear in reads. Unlike the group query,
            // no isnull defaults are applied, so database nulls reach the model as they are. The
            // fixed Utilizador != '' condition lets each inserted filter start with AND, and it
            // also leaves out rows with an empty name.
            return ""
            + " SELECT "
            + "       tbUtilizadores.IdGrupoUtilizador "
            + "      ,tbUtilizadores.Utilizador "
            + "      ,tbUtilizadores.SenhaAcesso "
            + "      ,tbUtilizadores.ChaveDesbloqueio "
            + "      ,tbUtilizadores.ChaveAplicacao "
            + "      ,tbUtilizadores.TipoEntidade "
            + "      ,tbUtilizadores.IdOperador "
            + "      ,tbUtilizadores.IdVendedor "
            + "      ,tbUtilizadores.IdCliente "
            + "      ,tbUtilizadores.IdUltimoArmazem "
            + "      ,tbUtilizadores.IdArmazem "
            + "      ,tbUtilizadores.UltimoAcesso "
            + "      ,tbUtilizadores.Ativo "
            + "      ,tbUtilizadores.Termos "
            + "      ,tbUtilizadores.UtilizadorCriacao "
            + "      ,tbUtilizadores.DataCriacao "
            + "      ,tbUtilizadores.UtilizadorAlteracao "
            + "      ,tbUtilizadores.DataAlteracao "
            + "      ,tbUtilizadores.Email "
            + "      ,tbUtilizadores.MostraPendentes "
            + "      ,tbGruposUtilizadores.Designacao GrupoUtilizadorDesignacao"
            + " FROM tbUtilizadores (nolock) "
            + " INNER JOIN tbGruposUtilizadores (nolock) "
            + "         ON tbUtilizadores.IdGrupoUtilizador = tbGruposUtilizadores.Id "
            + " WHERE tbUtilizadores.Utilizador != ''"
            + " ##WHERE## "
            + " ORDER BY tbUtilizadores.Utilizador ";
        }

        /// <summary>
        /// Either filter can be skipped: a group id of 0 or less adds nothing, and neither does a
        /// null or empty name. The name is trimmed and matched as a substring, so " adm " searches
        /// for adm anywhere and matches both admin and sysadm. A name of only spaces trims to
        /// nothing and matches every user, and any % or _ in the input keeps its LIKE meaning.
        /// </summary>
        public List<tbUtilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador)
        {
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            string query = QueryPrincipal();
            string WHERE = "";

            if (idGrupoUtilizador > 0)
            {
                WHERE = " AND tbUtilizadores.IdGrupoUtilizador = @idGrupoUtilizador";
                lstParametros.Add(new ParametrosSql("@idGrupoUtilizador", idGrupoUtilizador.ToString()));
            }

            if (!string.IsNullOrEmpty(utilizador))
            {
                WHERE += " AND tbUtilizadores.Utilizador LIKE '%' + @utilizador + '%'";
                lstParametros.Add(new ParametrosSql("@utilizador", utilizador.Trim()));
            }

            // As in the group class, the marker is always replaced, with an empty string when no
            // filter was added.
            query = query.Replace("##WHERE##", WHERE);

            // Only the first table is mapped; each DataRow, including the
            // GrupoUtilizadorDesignacao alias from the join, goes to the model constructor.
            return _connection.GetRegistos(query, lstParametros).Tables[0].AsEnumerable()
                   .Select(tabela => new tbUtilizadores_Model(tabela)).ToList();
        }

        /// <summary>
        /// Looks a user up by exact Utilizador name, not by a numeric id. It returns the first
        /// matching model, or null when nothing matches. With a null or empty name no filter is
        /// added, so the first user in name order comes back.
        /// </summary>
        public tbUtilizadores_Model DevolveRegistosPorId(string utilizador)
        {
            List<ParametrosSql> lstParametros = new List<ParametrosSql>();
            string query = QueryPrincipal();
            string WHERE = "";

            if (!string.IsNullOrEmpty(utilizador))
            {
                WHERE = " AND tbUtilizadores.Utilizador = @utilizador";
                // Unlike DevolveRegistos, the name is passed as given, without trimming.
                lstParametros.Add(new ParametrosSql("@utilizador", utilizador));
            }

            query = query.Replace("##WHERE##", WHERE);

            return _connection.GetRegistos(query, lstParametros).Tables[0].AsEnumerable()
                   .Select(tabela => new tbUtilizadores_Model(tabela)).FirstOrDefault();
        }

        /// <summary>
        /// No column list is given, so the values are matched to the table's columns by position
        /// and must follow the table's column order. That order differs from QueryPrincipal: here
        /// IdArmazem comes after MostraPendentes. Adding, removing or reordering a table column
        /// means changing this list in step.
        /// </summary>
        public bool NovoUtilizador(tbUtilizadores_Model utilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO tbUtilizadores");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		     @IdGrupoUtilizador");
            sql.Append("          ,@Utilizador");
            sql.Append("		    ,@SenhaAcesso");
            sql.Append("		    ,@ChaveDesbloqueio");
            sql.Append("		    ,@ChaveAplicacao");
            sql.Append("		    ,@TipoEntidade");
            sql.Append("		    ,@IdOperador");
            sql.Append("		    ,@IdVendedor");
            sql.Append("		    ,@IdCliente");
            sql.Append("		    ,@IdUltimoArmazem");
            sql.Append("		    ,@UltimoAcesso");
            sql.Append("          ,@Ativo");
            sql.Append("          ,@UtilizadorCriacao");
            sql.Append("          ,@DataCriacao");
            sql.Append("          ,@UtilizadorAlteracao");
            sql.Append("          ,@DataAlteracao");
            sql.Append("          ,@Email");
            sql.Append("          ,@MostraPendentes");
            sql.Append("          ,@IdArmazem");
            // These two literal values fill the last two positions, which no property of the model
            // supplies.
            sql.Append("          ,0");
            sql.Append("          ,'1980-01-01'");
            sql.Append("         )");

            // utilizador must not be null, since this list is built before the try. Properties are
            // passed as they are, without the string formatting used in tbGruposUtilizadores_Dal,
            // so their conversion is left to ParametrosSql and the connection.
            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@IdGrupoUtilizador", utilizador.IdGrupoUtilizador),
                new ParametrosSql("@Utilizador", utilizador.Utilizador),
                new ParametrosSql("@SenhaAcesso", utilizador.SenhaAcesso),
                new ParametrosSql("@ChaveDesbloqueio", utilizador.ChaveDesbloqueio),
                new ParametrosSql("@ChaveAplicacao", utilizador.ChaveAplicacao),
                new ParametrosSql("@TipoEntidade", utilizador.TipoEntidade),
                new ParametrosSql("@IdOperador", utilizador.IdOperador),
                new ParametrosSql("@IdVendedor", utilizador.IdVendedor),
                new ParametrosSql("@IdCliente", utilizador.IdCliente),
                new ParametrosSql("@IdUltimoArmazem", utilizador.IdUltimoArmazem),
                new ParametrosSql("@UltimoAcesso", utilizador.UltimoAcesso),
                new ParametrosSql("@Ativo", utilizador.Ativo),
                new ParametrosSql("@UtilizadorCriacao", utilizador.UtilizadorCriacao),
                new ParametrosSql("@DataCriacao", utilizador.DataCriacao),
                new ParametrosSql("@UtilizadorAlteracao", utilizador.UtilizadorAlteracao),
                new ParametrosSql("@DataAlteracao", utilizador.DataAlteracao),
                new ParametrosSql("@Email", utilizador.Email),
                new ParametrosSql("@MostraPendentes", utilizador.MostraPendentes),
                new ParametrosSql("@IdArmazem", utilizador.IdArmazem)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        /// Finds the row by Utilizador, which is not in the SET list, so this method cannot rename
        /// a user. Every other column read by QueryPrincipal except Termos is overwritten from the
        /// model, including the creation fields. True means SetExecuta did not throw; no
        /// changed-row count is read, so an unknown name still returns true.
        /// </summary>
        public bool AlteraUtilizador(tbUtilizadores_Model utilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbUtilizadores");
            sql.Append("       SET ");
            sql.Append("		     IdGrupoUtilizador = @IdGrupoUtilizador");
            sql.Append("		    ,SenhaAcesso = @SenhaAcesso");
            sql.Append("		    ,ChaveDesbloqueio = @ChaveDesbloqueio");
            sql.Append("		    ,ChaveAplicacao = @ChaveAplicacao");
            sql.Append("		    ,TipoEntidade = @TipoEntidade");
            sql.Append("		    ,IdOperador = @IdOperador");
            sql.Append("		    ,IdVendedor = @IdVendedor");
            sql.Append("		    ,IdCliente = @IdCliente");
            sql.Append("		    ,IdUltimoArmazem = @IdUltimoArmazem");
            sql.Append("		    ,UltimoAcesso = @UltimoAcesso");
            sql.Append("          ,Ativo = @Ativo");
            sql.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            sql.Append("          ,DataCriacao =  @DataCriacao");
            sql.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            sql.Append("          ,DataAlteracao =  @DataAlteracao");
            sql.Append("          ,Email =  @Email");
            sql.Append("          ,MostraPendentes =  @MostraPendentes");
            sql.Append("          ,IdArmazem =  @IdArmazem");
            sql.Append("       WHERE Utilizador = @Utilizador");
            
            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@IdGrupoUtilizador", utilizador.IdGrupoUtilizador),
                new ParametrosSql("@Utilizador", utilizador.Utilizador),
                new ParametrosSql("@SenhaAcesso", utilizador.SenhaAcesso),
                new ParametrosSql("@ChaveDesbloqueio", utilizador.ChaveDesbloqueio),
                new ParametrosSql("@ChaveAplicacao", utilizador.ChaveAplicacao),
                new ParametrosSql("@TipoEntidade", utilizador.TipoEntidade),
                new ParametrosSql("@IdOperador", utilizador.IdOperador),
                new ParametrosSql("@IdVendedor", utilizador.IdVendedor),
                new ParametrosSql("@IdCliente", utilizador.IdCliente),
                new ParametrosSql("@IdUltimoArmazem", utilizador.IdUltimoArmazem),
                new ParametrosSql("@UltimoAcesso", utilizador.UltimoAcesso),
                new ParametrosSql("@Ativo", utilizador.Ativo),
                new ParametrosSql("@UtilizadorCriacao", utilizador.UtilizadorCriacao),
                new ParametrosSql("@DataCriacao", utilizador.DataCriacao),
                new ParametrosSql("@UtilizadorAlteracao", utilizador.UtilizadorAlteracao),
                new ParametrosSql("@DataAlteracao", utilizador.DataAlteracao),
                new ParametrosSql("@Email", utilizador.Email),
                new ParametrosSql("@MostraPendentes", utilizador.MostraPendentes),
                new ParametrosSql("@IdArmazem", utilizador.IdArmazem)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        /// Changes only UltimoAcesso for the named user; the rest of the row, including
        /// DataAlteracao, stays as it was.
        /// </summary>
        public bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbUtilizadores");
            sql.Append("       SET ");
            sql.Append("		    UltimoAcesso = @UltimoAcesso");
            sql.Append("       WHERE Utilizador = @Utilizador");
           
            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Utilizador", utilizador),
                new ParametrosSql("@UltimoAcesso", ultimoAcesso)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        /// The idArmazem argument is written to IdUltimoArmazem, not to the IdArmazem column; among
        /// the methods here, only NovoUtilizador and AlteraUtilizador set IdArmazem.
        /// </summary>
        public bool AlteraArmazem(string utilizador, int idArmazem, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbUtilizadores");
            sql.Append("       SET ");
            sql.Append("		    IdUltimoArmazem = @idArmazem");
            sql.Append("       WHERE Utilizador = @Utilizador");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Utilizador", utilizador),
                new ParametrosSql("@idArmazem", idArmazem)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        /// DataTermos is stamped with the database server's clock through GETDATE(), not with a
        /// value from the caller, and it is not among the columns QueryPrincipal reads back.
        /// </summary>
        public bool AtualizaTermos(string utilizador, bool termos, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbUtilizadores");
            sql.Append("       SET ");
            sql.Append("		    Termos = @termos,");
            sql.Append("		    DataTermos = GETDATE() ");
            sql.Append("       WHERE Utilizador = @Utilizador");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@Utilizador", utilizador),
                new ParametrosSql("@termos", termos)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        public bool ApagaUtilizador(string utilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            // Deletes by exact user name; true means the statement ran without throwing, whether
            // or not a row matched.
            sql.Append("DELETE FROM tbUtilizadores");
            sql.Append("       WHERE Utilizador = @utilizador");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@utilizador", utilizador)
            };

            try
            {
                _connection.SetExecuta(sql.ToString(), lstParametros);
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
        /// Devove True se o utilizador existe
        /// </summary>
        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            // GetTemRegistos only checks whether a row is returned, so select * is enough.
            sql.Append("select * FROM tbUtilizadores");
            sql.Append("       WHERE Utilizador = @utilizador");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@utilizador", utilizador)
            };

            try
            {
                bool devolve = _connection.GetTemRegistos(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return devolve;
            }
            catch (Exception ex)
            {
                // An error returns false just like an unknown user, and saiMensagem is the only
                // way to tell the two apart.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Devolve True se o login for validado
        /// </summary>
        public bool ValidaLogin(string utilizador, string senhaAcesso, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();

            // Name and SenhaAcesso are matched together in one query, so senhaAcesso must be in
            // the same form that NovoUtilizador or AlteraUtilizador stored; the database does the
            // comparison.
            sql.Append("select * FROM tbUtilizadores");
            sql.Append("       WHERE Utilizador = @utilizador");
            sql.Append("       AND SenhaAcesso = @senhaAcesso");

            List<ParametrosSql> lstParametros = new List<ParametrosSql>
            {
                new ParametrosSql("@utilizador", utilizador),
                new ParametrosSql("@senhaAcesso", senhaAcesso)
            };

            try
            {
                bool devolve = _connection.GetTemRegistos(sql.ToString(), lstParametros);
                saiMensagem = "OK";
                return devolve;
            }
            catch (Exception ex)
            {
                // A database error also gives false, so a failed query looks like rejected
                // credentials unless saiMensagem is checked.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
