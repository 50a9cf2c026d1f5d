/*
 * Manages portal accounts in tbWeb_Utilizadores, keyed by the Utilizador login text. Lookup
 * helpers return a customer id or say whether a login or NIF is already present. Write methods
 * build literal INSERT, UPDATE and DELETE statements and report errors through saiMensagem. Read
 * methods return full account rows LEFT JOINed to tbClientes for the customer name. Every string
 * value passes through TrataTexto and every date is written as yyyy-MM-dd HH:mm:ss before being
 * placed inside quoted literals.
 */
using PortalDasOficinas.Dal.AdoNet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.PortalOficinasV2;


namespace Dal.PortalOficinasV2
{
    /// <summary>
    ///     Accessor class for the table tbWeb_Utilizadores
    /// </summary>
    public class UtilizadoresDal
    {
        /// <summary>
        /// Connection set by either constructor and used by every statement of the instance.
        /// </summary>
        private readonly PortalDasOficinas.Dal.AdoNet.Sql.IConnection _con;

        #region Instancia da conecção

        public UtilizadoresDal()
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection();
        }

        public UtilizadoresDal(string connectionString)
        {
            _con = new PortalDasOficinas.Dal.AdoNet.Sql.Connection(connectionString);
        }

        #endregion
        #region Apoios
        /// <summary>
        /// Returns the IdCliente of login user. It returns 0 when nothing comes back or the value
        /// does not parse, because TryParse sets ida to 0 on failure.
        /// </summary>
        public int DevolveIdCliente(string user)
        {
            string lSQL = "select IdCliente from tbWeb_Utilizadores where Utilizador='" + TrataTexto(user) + "'";
            int ida = 0;
            int.TryParse(_con.GetValue(lSQL), out ida);

            return ida;
        }

        /// <summary>
        /// True when at least one account has this login. count(*) always returns one row, so a
        /// missing login gives 0 rather than an empty result.
        /// </summary>
        public bool ExisteRegisto(string user)
        {
            string lSQL = "select count(*) from tbWeb_Utilizadores where Utilizador='" + TrataTexto(user) + "'";
            int ida = 0;
            int.TryParse(_con.GetValue(lSQL), out ida);


            return (ida > 0);
        }

        /// <summary>
        /// Same check as ExisteRegisto, applied to the NifRegisto column.
        /// </summary>
        public bool ExisteRegistoNif(string nif)
        {
            string lSQL = "select count(*) from tbWeb_Utilizadores where NifRegisto='" + TrataTexto(nif) + "'";
            int ida = 0;
            int.TryParse(_con.GetValue(lSQL), out ida);


            return (ida > 0);
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a '...' SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string TrataTexto(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }
        #endregion
        #region Alterar Registos

        /// <summary>
        /// Inserts one account. The INSERT names no columns, so the order of values here must match
        /// the column order of tbWeb_Utilizadores exactly, from the login through Validado. Adding
        /// or moving a table column changes what each value lands in or makes the statement fail.
        /// Flags are written as 1 or 0, and anything other than true gives 0.
        /// </summary>
        public bool AdicionaRegisto(UtilizadoresModel model, out string saiMensagem)
        {

            string lSQL = "";

            lSQL = "INSERT INTO tbWeb_Utilizadores VALUES ("

                + "'" + TrataTexto(model.Utilizador) + "'"
                + ",'" + TrataTexto(model.SenhaAcesso) + "'"
                + ",'" + TrataTexto(model.ChaveDesbloqueio) + "'"
                + ",'" + TrataTexto(model.Chave) + "'"
                + ",'" + model.UltimoAcesso.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                + String.Format(",{0}", model.IdCliente)
                + ",'" + TrataTexto(model.NifRegisto) + "'"
                + ",'" + TrataTexto(model.Email) + "'"
                + ",'" + TrataTexto(model.Nome) + "'"
                + ",'" + TrataTexto(model.Telemovel) + "'"
                + ",'" + TrataTexto(model.Genero) + "'"
                + String.Format(",{0}", model.AgregadoNumeroAdultos)
                + String.Format(",{0}", model.AgregadoNumeroCriancas)
                + String.Format(",{0}", (model.ContaConfirmada == true) ? 1 : 0)
                + String.Format(",{0}", (model.Ativo == true) ? 1 : 0)
                + ",'" + TrataTexto(model.UtilizadorCriacao) + "'"
                + ",'" + model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                + ",'" + TrataTexto(model.UtilizadorAlteracao) + "'"
                + ",'" + model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                + ",'" + TrataTexto(model.Morada) + "'"
                + ",'" + TrataTexto(model.CodigoPostal) + "'"
                + ",'" + TrataTexto(model.Localidade) + "'"
                + String.Format(",{0}", (model.Validado == true) ? 1 : 0)
                       + ")";



            saiMensagem = "";

            try
            {
                // On success saiMensagem stays empty. On failure it holds the exception message,
                // followed by the inner exception message when there is one.
                _con.SetExecute(lSQL);
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }

            }

            return false;
        }

        /// <summary>
        /// Updates the account whose login is model.Utilizador. Every field that AdicionaRegisto
        /// writes is updated except Utilizador, UtilizadorCriacao and DataCriacao, so this method
        /// cannot change the login or the creation data. IdCliente and the three flags are written
        /// as quoted text, such as '1', and the database converts them to the column types.
        /// </summary>
        public bool AlteraRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            string lSQL = "";

            lSQL = "UPDATE  tbWeb_Utilizadores SET "
                + "SenhaAcesso='" + TrataTexto(model.SenhaAcesso) + "'"
                + ",ChaveDesbloqueio='" + TrataTexto(model.ChaveDesbloqueio) + "'"
                + ",Chave='" + TrataTexto(model.Chave) + "'"
                + ",UltimoAcesso='" + model.UltimoAcesso.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                + String.Format(",IdCliente='{0}'", model.IdCliente)
                + ",NifRegisto='" + TrataTexto(model.NifRegisto) + "'"
                + ",Email='" + TrataTexto(model.Email) + "'"
                + ",Nome='" + TrataTexto(model.Nome) + "'"
                + ",Telemovel='" + TrataTexto(model.Telemovel) + "'"
                + ",Morada='" + TrataTexto(model.Morada) + "'"
                + ",CodigoPostal='" + TrataTexto(model.CodigoPostal) + "'"
                + ",Genero='" + TrataTexto(model.Genero) + "'"
                + ",Localidade='" + TrataTexto(model.Localidade) + "'"
                + String.Format(",AgregadoNumeroAdultos={0}", model.AgregadoNumeroAdultos)
                + String.Format(",AgregadoNumeroCriancas={0}", model.AgregadoNumeroCriancas)
                + ",UtilizadorAlteracao='" + TrataTexto(model.UtilizadorAlteracao) + "'"
                + ",DataAlteracao='" + model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss") + "'"
                + String.Format(",Ativo='{0}'", (model.Ativo == true) ? 1 : 0)
                + String.Format(",Validado='{0}'", (model.Validado == true) ? 1 : 0)
                + String.Format(",ContaConfirmada='{0}'", (model.ContaConfirmada == true) ? 1 : 0)

                + " WHERE Utilizador= '" + TrataTexto(model.Utilizador) + "'";


            saiMensagem = "";

            try
            {
                _con.SetExecute(lSQL);
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }

            }

            return false;
        }

        /// <summary>
        /// Deletes the account with login model.Utilizador. It returns true whenever the statement
        /// runs, even if no account matched.
        /// </summary>
        public bool ApagaRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            var lSQL = "";

            lSQL = "DELETE FROM  tbWeb_Utilizadores "
                + " WHERE Utilizador='" + TrataTexto(model.Utilizador) + "'";

            saiMensagem = "";

            try
            {
                _con.SetExecute(lSQL);
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                if (e.InnerException != null)
                {
                    saiMensagem = saiMensagem + e.InnerException.Message;
                }

            }

            return false;
        }
        #endregion

        #region Buscar Registos
        /// <summary>
        /// Returns the account for one login, or the default value when none matches.
        /// SingleOrDefault throws if more than one row comes back. The LEFT JOIN keeps accounts
        /// with no matching customer, and ISNULL gives them an empty NomeCliente.
        /// </summary>
        public UtilizadoresModel DevolveUtilizador(string utilizador)
        {
            string lSQL = "";

            lSQL = "SELECT "
                + @" Utilizador,
                     SenhaAcesso,
                     ChaveDesbloqueio,
                     Chave,
                     IdCliente,
                     NifRegisto,
                     Email,
                     Nome,
                     Telemovel,
                     Genero,
                     AgregadoNumeroAdultos,
                     AgregadoNumeroCriancas,
                     ContaConfirmada,
                     Ativo,
                     UtilizadorCriacao,
                     DataCriacao,
                     UtilizadorAlteracao,
                     DataAlteracao,
                    Morada,
                    CodigoPostal,
                    UltimoAcesso,
                    ISNULL(tbClientes.teNome,'') 'NomeCliente', 
                    Localidade,
                     Validado "
           + " FROM tbWeb_Utilizadores "
                     + "     LEFT JOIN tbClientes on IdCliente=inCodigo"
           + "  WHERE Utilizador='" + TrataTexto(utilizador) + "'";

            return _con.GetRecordsDs(lSQL).Tables[0].DataTableToEntityList<UtilizadoresModel>().SingleOrDefault();
        }

        /// <summary>
        /// Lists accounts whose login contains search anywhere, using LIKE '%search%'. A null or
        /// empty search becomes LIKE '%%', which matches every non-null login.
        /// </summary>
        public List<UtilizadoresModel> DevolveUtilizadores(string search, bool? naoConfirmados)
        {
            string lSQL = "";

            lSQL = "SELECT "
                + @" Utilizador,
                     SenhaAcesso,
                     ChaveDesbloqueio,
                     Chave,
                     IdCliente,
                     NifRegisto,
                     Email,
                     Nome,
                     Telemovel,
                     Genero,
                     AgregadoNumeroAdultos,
                     AgregadoNumeroCriancas,
                     ContaConfirmada,
                     Ativo,
                     UtilizadorCriacao,
                     DataCriacao,
                     UtilizadorAlteracao,
                     DataAlteracao,
                    Morada,
                    CodigoPostal,
                    UltimoAcesso,
                    ISNULL(tbClientes.teNome,'') 'NomeCliente', 
                    Localidade,
                     Validado   "
                + " FROM tbWeb_Utilizadores "
                     + "     LEFT JOIN tbClientes on IdCliente=inCodigo"
           + " WHERE Utilizador LIKE '%" + TrataTexto(search) + "%' ";

            // A null naoConfirmados applies no filter on ContaConfirmada. Otherwise only rows
            // whose ContaConfirmada equals the given value are kept.
            if (naoConfirmados != null)
            {
                // String.Format writes the bool as True or False inside the quotes, so the
                // comparison depends on the database converting that text to the column's type.
                lSQL += String.Format(" AND ContaConfirmada = '{0}'", naoConfirmados);
            }

            // Maps the first result table to UtilizadoresModel rows in the order the database
            // returns them, since the query has no ORDER BY.
            return _con.GetRecordsDs(lSQL).Tables[0].DataTableToEntityList<UtilizadoresModel>().ToList();
        }


        #endregion



    }
}
