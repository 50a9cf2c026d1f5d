/*
 * Keeps platform users in tbUtilizadores, looked up by the Utilizador string rather than a numeric
 * id. Reads call Inicializar to rebuild _baseQuery, which joins each user to its group for the
 * designation. They then swap the ##WHERE## marker for an optional filter and map the first result
 * table to TbUtilizadores. Full insert and update come from DtoToSql, while narrower updates set
 * one column each (last access, password, confirmation) by user name. Existence and login checks
 * run separate SELECT * queries and return the bool from GetAsRecords, and writes catch exceptions
 * and report them through false, saiId -1 and saiMensagem.
 */
using PortalDasOficinas.Dal.AdoNet;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresDal : ITbUtilizadoresDal
    {
        /// <summary>
        /// Created once in a constructor and used by every method; being readonly, it cannot be
        /// replaced afterwards.
        /// </summary>
        private readonly IConnection _con;
        /// <summary>
        /// Holds the last query Inicializar built. Each read rebuilds it before use, so earlier
        /// contents do not carry over.
        /// </summary>
        private StringBuilder _baseQuery;

        public TbUtilizadoresDal()
        {
            _con = new Connection();
        }
        /// <summary>
        /// Lets a caller pick the database by passing its connection string straight to Connection.
        /// </summary>
        public TbUtilizadoresDal(string connectionString)
        {
            _con = new Connection(connectionString);
        }

        /// <summary>
        /// Rebuilds the shared SELECT. Every read calls it first because the ##WHERE## replacement
        /// must work on a fresh copy of this text.
        /// </summary>
        void Inicializar()
        {
            _baseQuery = new StringBuilder();
            _baseQuery.Append(" SELECT ");
            _baseQuery.Append("        tbUtilizadores.IdGrupoUtilizador ");
            _baseQuery.Append("       ,tbUtilizadores.Utilizador ");
            _baseQuery.Append("       ,tbUtilizadores.SenhaAcesso ");
            _baseQuery.Append("       ,tbUtilizadores.ChaveDesbloqueio ");
            _baseQuery.Append("       ,tbUtilizadores.Chave ");
            _baseQuery.Append("       ,tbUtilizadores.UltimoAcesso ");
            _baseQuery.Append("       ,tbUtilizadores.IdCliente ");
            _baseQuery.Append("       ,tbUtilizadores.Ativo ");
            _baseQuery.Append("       ,tbUtilizadores.UtilizadorCriacao ");
            _baseQuery.Append("       ,tbUtilizadores.DataCriacao ");
            _baseQuery.Append("       ,tbUtilizadores.UtilizadorAlteracao ");
            _baseQuery.Append("       ,tbUtilizadores.DataAlteracao ");
            _baseQuery.Append("       ,tbUtilizadores.NifRegisto ");
            _baseQuery.Append("       ,tbUtilizadores.Email ");
            _baseQuery.Append("       ,tbUtilizadores.Nome ");
            _baseQuery.Append("       ,tbUtilizadores.Telemovel ");
            _baseQuery.Append("       ,tbUtilizadores.Genero ");
            _baseQuery.Append("       ,tbUtilizadores.AgregadoNumeroAdultos ");
            _baseQuery.Append("       ,tbUtilizadores.AgregadoNumeroCriancas ");
            _baseQuery.Append("       ,tbUtilizadores.ContaConfirmada ");
            _baseQuery.Append("       ,tbUtilizadores.IdMembro ");
            // The group's designation comes back under the alias NmGrupoUtilizadorDesignacao, so
            // the entity mapper sees that column name and not Designacao.
            _baseQuery.Append("       ,tbGruposUtilizadores.Designacao NmGrupoUtilizadorDesignacao");
            _baseQuery.Append(" FROM tbUtilizadores (nolock) ");
            // Because of the INNER JOIN, a user whose IdGrupoUtilizador has no row in
            // tbGruposUtilizadores is missing from every read here. VerificaSeExiste, which
            // queries tbUtilizadores alone, would still find that user.
            _baseQuery.Append(" INNER JOIN tbGruposUtilizadores (nolock) ON tbUtilizadores.IdGrupoUtilizador = tbGruposUtilizadores.Id");
            _baseQuery.Append(" ##WHERE## ");
        }
        public List<TbUtilizadores> DevolveTodos()
        {
            Inicializar();

            var rSql = _baseQuery.ToString();
            // With the marker removed, every joined user is returned in no set order.
            rSql = rSql.Replace("##WHERE##", "");
            return DataTableToEntity.DataTableToEntityList<TbUtilizadores>(_con.GetRecordsDs(rSql).Tables[0]);
        }

        public TbUtilizadores DevolveRegistoPeloId(string utilizador)
        {
            Inicializar();
            var rSql = _baseQuery.ToString();
            // Filters on the Utilizador column, the same key the other methods of this class use.
            rSql = rSql.Replace("##WHERE##", " WHERE tbUtilizadores.Utilizador = @Utilizador");
            var p = new List<SqlParameter> {new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador}};
            // FirstOrDefault gives null when the name is unknown or the user's group row is
            // missing.
            return DataTableToEntity.DataTableToEntityList<TbUtilizadores>(_con.GetRecordsDs(rSql, p).Tables[0]).FirstOrDefault();
        }

        public TbUtilizadores DevolveRegistoPeloNif(string nif)
        {
            Inicializar();
            var rSql = _baseQuery.ToString();
            // If several users share one NifRegisto, FirstOrDefault returns one of them, and with
            // no ORDER BY which one is not fixed.
            rSql = rSql.Replace("##WHERE##", " WHERE tbUtilizadores.NifRegisto = @nif");
            var p = new List<SqlParameter> { new SqlParameter() { ParameterName = "@nif", Value = nif } };
            return DataTableToEntity.DataTableToEntityList<TbUtilizadores>(_con.GetRecordsDs(rSql, p).Tables[0]).FirstOrDefault();
        }

        public bool AdicionaRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                IDtoToSql<TbUtilizadores> toSql = new DtoToSql<TbUtilizadores>();
                // saiId receives the int from ExecInsertQuery. On failure it becomes -1, and
                // saiMensagem holds the outer message followed directly by the inner one.
                saiId = toSql.ExecInsertQuery(modelo, _con.BaseDados());
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        public bool AlteraRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                IDtoToSql<TbUtilizadores> toSql = new DtoToSql<TbUtilizadores>();
                // The update SQL is generated from the whole model and runs without parameters;
                // saiId stays 0 on success.
                var rSql = toSql.GetUpdateQuery(modelo, _con.BaseDados());
                _con.SetExecute(rSql);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets UltimoAcesso for the named user from the application's DateTime.Now, not the
        /// database clock. An unknown name updates nothing and still returns true.
        /// </summary>
        public bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                var rSql = "UPDATE tbUtilizadores ";
                rSql += "          SET UltimoAcesso = @UltimoAcesso ";
                rSql += "   WHERE tbUtilizadores.Utilizador=@Utilizador";
                // Parameters are matched by name, so their order in the list need not follow the
                // SQL.
                var p = new List<SqlParameter>
                {
                    new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador},
                    new SqlParameter(){ParameterName = "@UltimoAcesso",Value = DateTime.Now}
                };
                _con.SetExecute(rSql, p);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Only ever sets ContaConfirmada to true; nothing in this class sets it back to false. As
        /// with the other single-column updates, true is returned even when no user matched.
        /// </summary>
        public bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                var rSql = "UPDATE tbUtilizadores ";
                rSql += "          SET ContaConfirmada = @ContaConfirmada ";
                rSql += "   WHERE tbUtilizadores.Utilizador=@Utilizador";
                var p = new List<SqlParameter>
                {
                    new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador},
                    new SqlParameter(){ParameterName = "@ContaConfirmada",Value = true}
                };
                _con.SetExecute(rSql, p);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the password value exactly as passed. LoginCorrecto compares against this stored
        /// value by equality, so both must receive it in the same form.
        /// </summary>
        public bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                var rSql = "UPDATE tbUtilizadores ";
                rSql += "          SET SenhaAcesso = @SenhaAcesso ";
                rSql += "   WHERE tbUtilizadores.Utilizador=@Utilizador";
                var p = new List<SqlParameter>
                {
                    new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador},
                    new SqlParameter(){ParameterName = "@SenhaAcesso",Value = password}
                };
                _con.SetExecute(rSql, p);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        public bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;
            try
            {
                // Deletes only the tbUtilizadores row, and reports true even when no user had this
                // name.
                var rSql = "DELETE FROM tbUtilizadores WHERE tbUtilizadores.Utilizador=@Utilizador";
                var p = new List<SqlParameter> { new SqlParameter() { ParameterName = "@Utilizador", Value = utilizador } };
                _con.SetExecute(rSql, p);
                return true;
            }
            catch (Exception ex)
            {
                saiId = -1;
                saiMensagem = ex.Message;
                if (ex.InnerException != null)
                {
                    saiMensagem += ex.InnerException.Message;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the reads, this query has no join, so a user whose group row is missing still
        /// counts as existing.
        /// </summary>
        public bool VerificaSeExiste(string utilizador)
        {
            var rSql = "";
            rSql += " SELECT ";
            rSql += "       * ";
            rSql += " FROM tbUtilizadores (nolock) ";
            rSql += " WHERE tbUtilizadores.Utilizador = @Utilizador ";

            var p = new List<SqlParameter> {new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador}};
            var exist = _con.GetAsRecords(rSql, p);
            return exist;
        }

        public bool VerificaSeExistePeloEmail(string email)
        {
            var rSql = "";
            rSql += " SELECT ";
            rSql += "       * ";
            rSql += " FROM tbUtilizadores (nolock) ";
            // Email is compared for equality; whether letter case matters depends on the column's
            // collation.
            rSql += " WHERE tbUtilizadores.Email = @Email ";

            var p = new List<SqlParameter> { new SqlParameter() { ParameterName = "@Email", Value = email } };
            var exist = _con.GetAsRecords(rSql, p);
            return exist;
        }

        /// <summary>
        /// Same check as VerificaSeExiste, but keyed on NifRegisto.
        /// </summary>
        public bool VerificaSeExistePeloNifRegisto(string nif)
        {
            var rSql = "";
            rSql += " SELECT ";
            rSql += "       * ";
            rSql += " FROM tbUtilizadores (nolock) ";
            rSql += " WHERE tbUtilizadores.NifRegisto = @NifRegisto ";

            var p = new List<SqlParameter> { new SqlParameter() { ParameterName = "@NifRegisto", Value = nif } };
            var exist = _con.GetAsRecords(rSql, p);
            return exist;
        }

        /// <summary>
        /// Matches name and password in one query. Ativo and ContaConfirmada are not part of the
        /// filter, so callers that need them must check them separately.
        /// </summary>
        public bool LoginCorrecto(string utilizador, string senhaAcesso)
        {
            var rSql = "";
            rSql += " SELECT ";
            rSql += "       * ";
            rSql += " FROM tbUtilizadores (nolock) ";
            rSql += " WHERE tbUtilizadores.Utilizador  = @Utilizador ";
            rSql += "   AND tbUtilizadores.SenhaAcesso = @SenhaAcesso ";
            var p = new List<SqlParameter>
            {
                new SqlParameter(){ParameterName = "@Utilizador",Value = utilizador},
                new SqlParameter(){ParameterName = "@SenhaAcesso",Value = senhaAcesso}
            };

            // Returns the bool from GetAsRecords for this query as is.
            var exist = _con.GetAsRecords(rSql, p);
            return exist;
        }
    }

}
