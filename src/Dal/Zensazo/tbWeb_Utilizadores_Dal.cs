/*
 * Lists, inserts, updates, deletes and checks for rows of tbWeb_Utilizadores, each keyed by its
 * Utilizador string, through one Connection built from the database name given to the constructor.
 * DevolveRegistos fills a SQL template, read by QueryPrincipal, with optional filters on
 * Utilizador, IdCliente, NifRegisto, Email and Nome. When paging is requested, it also runs a
 * count query built from the same filter text and parameters. The write methods bind model
 * properties to parameters of the same name, and ExisteUtilizador reports whether a given
 * Utilizador already has a row. Every write reports through a bool plus a message in saiMensagem.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_Utilizadores_Dal
    {
        /// <summary>
        /// Shared by all methods for every query they send.
        /// </summary>
        private Connection coneccao;

        public tbWeb_Utilizadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's full text; a missing or unreadable file throws straight out
        /// of DevolveRegistos.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder querySelect = new StringBuilder();

            StreamReader ler = new StreamReader(ficheiro);
            querySelect.Append(ler.ReadToEnd());
            ler.Close();

            return querySelect.ToString();
        }

        /// <summary>
        /// DevolveRegistos
        /// </summary>  
        public List<tbWeb_Utilizadores_Model> DevolveRegistos(string Utilizador, int IdCliente, string NifRegisto, string Email, string Nome, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            #region querySelect

            // sWhere grows with each active filter. The whole accumulated text is appended once to
            // the count query in the paging step, so the count applies every active filter.
            string sWhere = "";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();

            // The template must contain the tokens @Utilizador, @IdCliente, @NifRegisto, @Email,
            // @Nome and @paginado; each one is replaced by filter text or by empty text.
            var querySelect = QueryPrincipal(ficheiro);
            // Utilizador != '' gives the count a WHERE clause that the AND fragments can be
            // appended to; rows with an empty Utilizador are never counted.
            var queryCount = "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE Utilizador != '' ";

            // Utilizador is matched exactly, while NifRegisto, Email and Nome below are substring
            // matches. A null or empty value skips its filter.
            if (!string.IsNullOrEmpty(Utilizador))
            {
                sWhere += "   AND tbWeb_Utilizadores.Utilizador= @Utilizador ";
                querySelect = querySelect.Replace("@Utilizador", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@Utilizador", Utilizador));
            }
            else
                querySelect = querySelect.Replace("@Utilizador", "");

            // An IdCliente of 0 or less skips the client filter.
            if (IdCliente>0)
            {
                sWhere += "   AND tbWeb_Utilizadores.IdCliente= @IdCliente ";
                querySelect = querySelect.Replace("@IdCliente", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@IdCliente", IdCliente));
            }
            else
                querySelect = querySelect.Replace("@IdCliente", "");

            if (!string.IsNullOrEmpty(NifRegisto))
            {
                // The wildcards are joined in SQL around the bound parameter, so the input is
                // never spliced into the statement text. A '%' or '_' typed by the caller still
                // acts as a LIKE wildcard.
                sWhere += "   AND tbWeb_Utilizadores.NifRegisto LIKE'%'+@NifRegisto+'%' ";
                querySelect = querySelect.Replace("@NifRegisto", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@NifRegisto", NifRegisto));
            }
            else
                querySelect = querySelect.Replace("@NifRegisto", "");

            if (!string.IsNullOrEmpty(Email))
            {
                sWhere += "   AND tbWeb_Utilizadores.Email LIKE'%'+@Email+'%' ";
                querySelect = querySelect.Replace("@Email", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@Email", Email));
            }
            else
                querySelect = querySelect.Replace("@Email", "");
            
            if (!string.IsNullOrEmpty(Nome))
            {
                sWhere += "   AND tbWeb_Utilizadores.Nome LIKE'%'+@Nome+'%' ";
                querySelect = querySelect.Replace("@Nome", sWhere);
                ListaSqlParametros.Add(new Connection.ParametrosSql("@Nome", Nome));
            }
            else
                querySelect = querySelect.Replace("@Nome", "");

            // Stays 0 unless the paged branch runs, and it is not passed to the model in this
            // method.
            int totalRegistos = 0;

            // Both paging values must be present and positive; otherwise one page with all
            // matching rows comes back.
            if (pagina != null && pagina > 0 && numeroRegistos != null && numeroRegistos > 0)
            {
                #region Paginado

                pagina = pagina - 1;
                // Pages start at 1: pagina 2 with 25 per page becomes 1, skips 25 rows and fetches
                // rows 26 to 50. SQL Server requires ORDER BY before OFFSET, so the template must
                // end with one.
                int registosSaltar = (pagina.Value) * (numeroRegistos.Value);
                querySelect += $" OFFSET {registosSaltar} ROWS " +
                                 $"FETCH NEXT {numeroRegistos} ROWS ONLY ";

                // COUNT(*) OVER() is computed before OFFSET/FETCH, so each returned row carries
                // the total of all filtered rows.
                querySelect = querySelect.Replace("@paginado", "Total = COUNT(*) OVER()");

                    // The count reuses the list's parameter list, so every @ name in sWhere is
                    // bound. For example, 51 rows at 25 per page gives 51/25 = 2.04, rounded up to
                    // 3 pages, and 0 rows gives 0 pages.
                    totalRegistos = int.Parse(coneccao.GetRegistos(queryCount + sWhere, ListaSqlParametros).Tables[0].Rows[0].ItemArray[0].ToString());
                    totalPaginas = (int)Math.Ceiling((decimal)totalRegistos / (decimal)numeroRegistos.Value);

                #endregion
            }
            else
            {
                totalPaginas = 1;
                // Keeps the column list valid with a constant Total of 0 when the result is
                // unpaged.
                querySelect = querySelect.Replace("@paginado", "0 Total");
            }

            #endregion

            //Ligação à base de dados via connection
            var tabela = coneccao.GetRegistos(querySelect.ToString(), ListaSqlParametros).Tables[0].AsEnumerable()
                   .Select(tabela1 => new tbWeb_Utilizadores_Model(tabela1));

            // Each DataRow is turned into a model by the model's constructor.
            return tabela.ToList();
        }

        /// <summary>
        /// AtualizaRegisto
        /// </summary>
        public bool AtualizaRegisto(tbWeb_Utilizadores_Model model, out string saiMensagem)
        {
            // ATUALIZA
            saiMensagem = "0";

            StringBuilder queryUpdate = new StringBuilder();
            // The row is found by Utilizador, which is not itself changed. UltimoAcesso,
            // AgregadoNumeroAdultos, AgregadoNumeroCriancas, UtilizadorCriacao and DataCriacao
            // keep their stored values.
            queryUpdate.Append("UPDATE tbWeb_Utilizadores");
            queryUpdate.Append(" SET");
            queryUpdate.Append("		    IdCliente = @IdCliente");
            // SenhaAcesso, ChaveDesbloqueio and Chave are written exactly as the model holds them,
            // so the caller must load their current values first or the stored ones are replaced.
            queryUpdate.Append("		    ,SenhaAcesso = @SenhaAcesso");
            queryUpdate.Append("		    ,ChaveDesbloqueio = @ChaveDesbloqueio");
            queryUpdate.Append("		    ,Chave = @Chave");
            queryUpdate.Append("		    ,NifRegisto = @NifRegisto");
            queryUpdate.Append("		    ,Email = @Email");
            queryUpdate.Append("		    ,Nome = @Nome");
            queryUpdate.Append("		    ,Telemovel = @Telemovel");
            queryUpdate.Append("		    ,Morada = @Morada");
            queryUpdate.Append("		    ,CodigoPostal = @CodigoPostal");
            queryUpdate.Append("		    ,Localidade = @Localidade");
            queryUpdate.Append("		    ,DataAlteracao = @DataAlteracao");
            queryUpdate.Append("		    ,UtilizadorAlteracao = @UtilizadorAlteracao");
            queryUpdate.Append("		    ,Genero = @Genero");
            queryUpdate.Append("		    ,Ativo = @Ativo");
            queryUpdate.Append("		    ,ContaConfirmada = @ContaConfirmada");
            queryUpdate.Append("		    ,Validado = @Validado");
            queryUpdate.Append(" WHERE");
            queryUpdate.Append("		     Utilizador = @Utilizador ");

            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Utilizador", model.Utilizador));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@IdCliente", model.IdCliente.ToString()));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@SenhaAcesso", model.SenhaAcesso));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@ChaveDesbloqueio", model.ChaveDesbloqueio));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Chave", model.Chave));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@NifRegisto", model.NifRegisto));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Email", model.Email));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Nome", model.Nome));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Telemovel", model.Telemovel));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Morada", model.Morada));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@CodigoPostal", model.CodigoPostal));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Localidade", model.Localidade));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Genero", model.Genero));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Ativo", model.Ativo));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@ContaConfirmada", model.ContaConfirmada));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Validado", model.Validado));

            try
            {
                // true means the update ran without throwing; a Utilizador that matches no row
                // still returns true.
                coneccao.SetExecuta(queryUpdate.ToString(), ListaSqlParametros);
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
        /// AdicionaRegisto
        /// </summary>
        public bool AdicionaRegisto(tbWeb_Utilizadores_Model model, out string saiMensagem)
        {

            //Guarda o registo novo

            #region query

            StringBuilder query = new StringBuilder();
            // Utilizador is taken from the model and not generated here; ExisteUtilizador can be
            // called first to see whether it is already in use.
            query.Append(" INSERT INTO tbWeb_Utilizadores");
            query.Append(" (");
            query.Append("          Utilizador");
            query.Append("          ,SenhaAcesso");
            query.Append(" 		    ,ChaveDesbloqueio");
            query.Append(" 		    ,Chave");
            query.Append(" 		    ,UltimoAcesso");
            query.Append(" 		    ,IdCliente");
            query.Append(" 		    ,NifRegisto");
            query.Append(" 		    ,Email");
            query.Append(" 		    ,Nome");
            query.Append(" 		    ,Telemovel");
            query.Append(" 		    ,Genero");
            query.Append(" 		    ,AgregadoNumeroAdultos");
            query.Append(" 		    ,AgregadoNumeroCriancas");
            query.Append(" 		    ,ContaConfirmada");
            query.Append(" 		    ,Ativo");
            query.Append(" 		    ,UtilizadorCriacao");
            query.Append(" 		    ,DataCriacao");
            query.Append(" 		    ,UtilizadorAlteracao");
            query.Append(" 		    ,DataAlteracao");
            query.Append(" 		    ,Morada");
            query.Append(" 		    ,CodigoPostal");
            query.Append(" 		    ,Localidade");
            query.Append(" 		    ,Validado");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append("          @Utilizador");
            query.Append("          ,@SenhaAcesso");
            query.Append(" 		    ,@ChaveDesbloqueio");
            query.Append(" 		    ,@Chave");
            query.Append(" 		    ,@UltimoAcesso");
            query.Append(" 		    ,@IdCliente");
            query.Append(" 		    ,@NifRegisto");
            query.Append(" 		    ,@Email");
            query.Append(" 		    ,@Nome");
            query.Append(" 		    ,@Telemovel");
            query.Append(" 		    ,@Genero");
            query.Append(" 		    ,@AgregadoNumeroAdultos");
            query.Append(" 		    ,@AgregadoNumeroCriancas");
            query.Append(" 		    ,@ContaConfirmada");
            query.Append(" 		    ,@Ativo");
            query.Append(" 		    ,@UtilizadorCriacao");
            query.Append(" 		    ,@DataCriacao");
            query.Append(" 		    ,@UtilizadorAlteracao");
            query.Append(" 		    ,@DataAlteracao");
            query.Append(" 		    ,@Morada");
            query.Append(" 		    ,@CodigoPostal");
            query.Append(" 		    ,@Localidade");
            query.Append(" 		    ,@Validado");
            query.Append(" )");
            // The procedure runs in the same batch right after the insert, so an error from either
            // statement lands in the catch below.
            query.Append(" EXEC WebTrataCamposNulls 'tbWeb_Utilizadores'");

            #endregion
            // Twenty-three parameters, one per column, listed in the same order as the columns.
            // Binding is by name, so adding a column needs a column name, a value placeholder and
            // a parameter here.
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Utilizador", model.Utilizador));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@SenhaAcesso", model.SenhaAcesso));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@ChaveDesbloqueio", model.ChaveDesbloqueio));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Chave", model.Chave));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@UltimoAcesso", model.UltimoAcesso));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@IdCliente", model.IdCliente));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@NifRegisto", model.NifRegisto));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Email", model.Email));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Nome", model.Nome));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Telemovel", model.Telemovel));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Genero", model.Genero));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@AgregadoNumeroAdultos", model.AgregadoNumeroAdultos));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@AgregadoNumeroCriancas", model.AgregadoNumeroCriancas));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@ContaConfirmada", model.ContaConfirmada));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Ativo", model.Ativo));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Morada", model.Morada));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@CodigoPostal", model.CodigoPostal));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Localidade", model.Localidade));
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Validado", model.Validado));

            try
            {
                // Only success or failure is returned, since the caller already knows the key from
                // model.Utilizador.
                coneccao.SetExecuta(query.ToString(), ListaSqlParametros);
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
        /// ApagaRegisto
        /// </summary>
        public bool ApagaRegisto(string utilizador, out string saiMensagem)
        {
            var query = "DELETE FROM tbWeb_Utilizadores WHERE Utilizador = @Utilizador";
            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@Utilizador", utilizador)
                };
            try
            {
                // true whenever no exception occurs, even if no row had this Utilizador.
                coneccao.SetExecuta(query, ListaSqlParametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// false is returned both when no row matches and when the query throws; only saiMensagem
        /// ("OK" versus "Erro - ...") tells the two apart.
        /// </summary>
        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            StringBuilder queryUpdate = new StringBuilder();
            // The selected columns are only used to test for a matching row; GetTemRegistos's bool
            // result is returned as is.
            queryUpdate.Append("select * FROM tbWeb_Utilizadores");
            queryUpdate.Append("       WHERE Utilizador = @Utilizador");

            List<Connection.ParametrosSql> ListaSqlParametros = new List<Connection.ParametrosSql>();
            ListaSqlParametros.Add(new Connection.ParametrosSql("@Utilizador", utilizador));

            try
            {
                var dados = coneccao.GetTemRegistos(queryUpdate.ToString(), ListaSqlParametros);
                    saiMensagem = "OK";                
                return dados;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }

}
