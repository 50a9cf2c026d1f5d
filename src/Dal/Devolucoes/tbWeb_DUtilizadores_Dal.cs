/*
 * Reads and writes the web user table tbWeb_DUtilizadores through a Connection built from the
 * database name given to the constructor. QueryPrincipal supplies a shared SELECT, with the group
 * and client names joined in, and the two read methods extend it with " AND ..." conditions. The
 * write methods each build a parameterised INSERT, UPDATE or DELETE and run it with SetExecuta.
 * They report the outcome as a bool plus an out message of "OK" or "Erro - " with the exception
 * text. NovoUtilizador takes its new Id from GetMaxInRegisto, while ExisteUtilizador and
 * ValidaLogin answer yes/no questions through GetTemRegistos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Dal.Connection;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DUtilizadores_Dal
    {
        /// <summary>
        /// The single Connection that every method of this instance uses; it is created in the
        /// constructor and is not reassigned anywhere below.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DUtilizadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// The query already ends in a WHERE clause that drops rows with an empty Utilizador, which
        /// is why callers can append conditions that start with " AND". Both joins are left joins,
        /// so a user with no matching group or client is still returned, with Cliente or
        /// GrupoUtilizador as NULL.
        /// </summary>
        internal string QueryPrincipal()
        {
            return ""
                + " SELECT "
                + "       tbWeb_DUtilizadores.Id "
                + "      ,tbWeb_DUtilizadores.IdCliente "
                + "      ,Clientes.teNome 'Cliente' "
                + "      ,tbWeb_DUtilizadores.IdGrupoUtilizador "
                + "      ,GruposUtilizadores.Descricao 'GrupoUtilizador' "
                + "      ,tbWeb_DUtilizadores.Utilizador "
                + "      ,tbWeb_DUtilizadores.SenhaAcesso "
                + "      ,tbWeb_DUtilizadores.UltimoAcesso "
                + "      ,tbWeb_DUtilizadores.Ativo "
                + "      ,tbWeb_DUtilizadores.UtilizadorCriacao "
                + "      ,tbWeb_DUtilizadores.DataCriacao "
                + "      ,tbWeb_DUtilizadores.UtilizadorAlteracao "
                + "      ,tbWeb_DUtilizadores.DataAlteracao "
                + "      ,tbWeb_DUtilizadores.Filial "
                + " FROM tbWeb_DUtilizadores (nolock) "
                + "       left join tbWeb_DGruposUtilizadores GruposUtilizadores on tbWeb_DUtilizadores.IdGrupoUtilizador=GruposUtilizadores.Id "
                + "       left join tbClientes Clientes on tbWeb_DUtilizadores.IdCliente=Clientes.inCodigo "
                + " WHERE tbWeb_DUtilizadores.Utilizador != ''";
        }

        /// <summary>
        /// An id of 0 or less and a null or empty utilizador each mean "no filter" on that field.
        /// totalRegistos holds the count of matching rows only when both pagina and numeroRegistos
        /// are positive. In every other case it is set to 0, and all matching rows come back with
        /// no ORDER BY.
        /// </summary>
        public List<tbWeb_DUtilizadores_Model> DevolveRegistos(int id, string utilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();
            string wheres = "";
            string sql = QueryPrincipal();
            // The count query has its own WHERE on Id >= 1, so the same " AND ..." text built for
            // the main query can be appended to it unchanged.
            string countSql = "Select Count(*) from tbWeb_DUtilizadores where tbWeb_DUtilizadores.Id >= 1";

            if (id > 0)
            {
                wheres += " AND tbWeb_DUtilizadores.Id = @id";

                sql += wheres;

                countSql += wheres;

                // The id is bound as its string form here, whereas the write methods pass boxed
                // ints.
                parametrosSqls.Add(new ParametrosSql("@id", id.ToString()));
            }

            if (!string.IsNullOrEmpty(utilizador))
            {
                // The wildcards are joined to the parameter inside SQL, so the search text matches
                // anywhere in Utilizador; for example, "ana" finds "mariana".
                wheres += " AND tbWeb_DUtilizadores.Utilizador LIKE '%' + @utilizador + '%'";

                sql += wheres;

                countSql += wheres;

                // Leading and trailing spaces are removed from the search text before it is bound.
                parametrosSqls.Add(new ParametrosSql("@utilizador", utilizador.Trim()));
            }

            if (pagina != null && numeroRegistos != null)
            {
                if (pagina > 0 && numeroRegistos > 0)
                {
                    // pagina is 1-based, so it is made 0-based to get the number of rows to skip.
                    // Example: pagina 3 with numeroRegistos 20 gives linha 2 × 20 = 40, so rows 41
                    // to 60 are fetched.
                    pagina = pagina - 1;
                    int linha = (int)pagina * (int)numeroRegistos;

                    // SQL Server requires an ORDER BY for OFFSET/FETCH, so the ordering by Id is
                    // added only here; page boundaries follow ascending Id.
                    sql += string.Format(" ORDER BY tbWeb_DUtilizadores.Id ASC OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", linha, numeroRegistos);

                    // The count runs as its own query before the page query, using the same
                    // parameter list. Its single value is read from the first cell and parsed as
                    // an int.
                    totalRegistos = int.Parse(coneccao.GetRegistos(countSql, parametrosSqls).Tables[0].Rows[0].ItemArray[0].ToString());

                    sql = sql.Replace("@paginado", "0 Total");
                }
                else
                {
                    totalRegistos = 0;
                }
            }
            else
            {
                totalRegistos = 0;
            }

            // Each row becomes a model through the model's DataRow constructor; an empty result
            // gives an empty list.
            return coneccao.GetRegistos(sql, parametrosSqls).Tables[0].AsEnumerable()
                                                    .Select(tabela => new tbWeb_DUtilizadores_Model(tabela))
                                                    .ToList();
        }

        /// <summary>
        /// Looks up one user by an exact Utilizador match and returns the first row, or null when
        /// no row comes back. With a null or empty utilizador no condition is added, so the first
        /// row of the whole base query is returned, with no ordering applied.
        /// </summary>
        public tbWeb_DUtilizadores_Model DevolveRegistosPorId(string utilizador)
        {
            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();
            string sql = QueryPrincipal();
            string wheres = "";

            if (!string.IsNullOrEmpty(utilizador))
            {
                wheres = " AND tbWeb_DUtilizadores.Utilizador = @utilizador";
                parametrosSqls.Add(new ParametrosSql("@utilizador", utilizador));
            }

            sql += wheres;

            return coneccao.GetRegistos(sql, parametrosSqls).Tables[0].AsEnumerable()
                                                        .Select(tabela => new tbWeb_DUtilizadores_Model(tabela))
                                                        .FirstOrDefault();
        }

        /// <summary>
        /// Every value except the Id comes from the model as it stands, including UltimoAcesso and
        /// the creation and alteration fields. The method returns true with "OK" when the statement
        /// runs, or false with "Erro - " and the exception message when it throws.
        /// </summary>
        public bool NovoUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // The Id is computed here rather than by the database, which is why the INSERT lists
            // Id explicitly.
            int maxIn = GetMaxInRegisto();

            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("INSERT INTO tbWeb_DUtilizadores");
            sqlComando.Append("      (");
            sqlComando.Append("          Id");
            sqlComando.Append("          ,IdGrupoUtilizador");
            sqlComando.Append("          ,IdCliente");
            sqlComando.Append("          ,Utilizador");
            sqlComando.Append("          ,SenhaAcesso");
            sqlComando.Append("          ,UltimoAcesso");
            sqlComando.Append("          ,Ativo");
            sqlComando.Append("          ,UtilizadorCriacao");
            sqlComando.Append("          ,DataCriacao");
            sqlComando.Append("          ,UtilizadorAlteracao");
            sqlComando.Append("          ,DataAlteracao");
            sqlComando.Append("          ,Filial");
            sqlComando.Append("		)");
            sqlComando.Append("      VALUES");
            sqlComando.Append("         (");
            sqlComando.Append("		     @Id");
            sqlComando.Append("		    ,@IdGrupoUtilizador");
            sqlComando.Append("		    ,@IdCliente");
            sqlComando.Append("          ,@Utilizador");
            sqlComando.Append("		    ,@SenhaAcesso");
            sqlComando.Append("		    ,@UltimoAcesso");
            sqlComando.Append("          ,@Ativo");
            sqlComando.Append("          ,@UtilizadorCriacao");
            sqlComando.Append("          ,@DataCriacao");
            sqlComando.Append("          ,@UtilizadorAlteracao");
            sqlComando.Append("          ,@DataAlteracao");
            sqlComando.Append("          ,@Filial");
            sqlComando.Append("         )");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            // Parameters are bound by name, so their order here does not have to match the column
            // order of the INSERT; IdCliente and IdGrupoUtilizador appear in the opposite order
            // there.
            parametrosSqls.Add(new ParametrosSql("@Id", (object)maxIn));
            parametrosSqls.Add(new ParametrosSql("@IdCliente", (object)utilizador.IdCliente));
            parametrosSqls.Add(new ParametrosSql("@IdGrupoUtilizador", (object)utilizador.IdGrupoUtilizador));
            parametrosSqls.Add(new ParametrosSql("@Utilizador", utilizador.Utilizador));
            parametrosSqls.Add(new ParametrosSql("@SenhaAcesso", utilizador.SenhaAcesso));
            parametrosSqls.Add(new ParametrosSql("@UltimoAcesso", (object)utilizador.UltimoAcesso));
            parametrosSqls.Add(new ParametrosSql("@Ativo", (object)utilizador.Ativo));
            parametrosSqls.Add(new ParametrosSql("@UtilizadorCriacao", utilizador.UtilizadorCriacao));
            parametrosSqls.Add(new ParametrosSql("@DataCriacao", (object)utilizador.DataCriacao));
            parametrosSqls.Add(new ParametrosSql("@UtilizadorAlteracao", utilizador.UtilizadorAlteracao));
            parametrosSqls.Add(new ParametrosSql("@DataAlteracao", (object)utilizador.DataAlteracao));
            parametrosSqls.Add(new ParametrosSql("@Filial", (object)utilizador.Filial));

            try
            {
                coneccao.SetExecuta(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose Id equals utilizador.Id, the creation fields
        /// included. The model must therefore carry the stored values for any field the caller does
        /// not mean to change.
        /// </summary>
        public bool AlteraUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("UPDATE tbWeb_DUtilizadores");
            sqlComando.Append("       SET ");
            sqlComando.Append("		     IdCliente = @IdCliente");
            sqlComando.Append("		    ,IdGrupoUtilizador = @IdGrupoUtilizador");
            sqlComando.Append("		    ,Utilizador = @Utilizador");
            sqlComando.Append("		    ,SenhaAcesso = @SenhaAcesso");
            sqlComando.Append("          ,Ativo = @Ativo");
            sqlComando.Append("          ,UltimoAcesso = @UltimoAcesso");
            sqlComando.Append("          ,UtilizadorCriacao = @UtilizadorCriacao");
            sqlComando.Append("          ,DataCriacao =  @DataCriacao");
            sqlComando.Append("          ,UtilizadorAlteracao =  @UtilizadorAlteracao");
            sqlComando.Append("          ,DataAlteracao =  @DataAlteracao");
            sqlComando.Append("          ,Filial =  @Filial");
            sqlComando.Append("       WHERE Id = @Id");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@Id", (object)utilizador.Id));
            parametrosSqls.Add(new ParametrosSql("@IdCliente", (object)utilizador.IdCliente));
            parametrosSqls.Add(new ParametrosSql("@IdGrupoUtilizador", (object)utilizador.IdGrupoUtilizador));
            parametrosSqls.Add(new ParametrosSql("@Utilizador", utilizador.Utilizador));
            parametrosSqls.Add(new ParametrosSql("@SenhaAcesso", utilizador.SenhaAcesso));
            parametrosSqls.Add(new ParametrosSql("@Ativo", (object)utilizador.Ativo));
            parametrosSqls.Add(new ParametrosSql("@UltimoAcesso", (object)utilizador.UltimoAcesso));
            parametrosSqls.Add(new ParametrosSql("@UtilizadorCriacao", utilizador.UtilizadorCriacao));
            parametrosSqls.Add(new ParametrosSql("@DataCriacao", (object)utilizador.DataCriacao));
            parametrosSqls.Add(new ParametrosSql("@UtilizadorAlteracao", utilizador.UtilizadorAlteracao));
            parametrosSqls.Add(new ParametrosSql("@DataAlteracao", (object)utilizador.DataAlteracao));
            parametrosSqls.Add(new ParametrosSql("@Filial", (object)utilizador.Filial));

            try
            {
                coneccao.SetExecuta(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// Changes only Filial on the row with utilizador.Id; every other field of the model is
        /// ignored.
        /// </summary>
        public bool AlteraFilialUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("UPDATE tbWeb_DUtilizadores");
            sqlComando.Append("       SET ");
            sqlComando.Append("          Filial =  @Filial");
            sqlComando.Append("       WHERE Id = @Id");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@Id", (object)utilizador.Id));
            parametrosSqls.Add(new ParametrosSql("@Filial", (object)utilizador.Filial));

            try
            {
                coneccao.SetExecuta(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// Keys on the user name rather than the Id, so UltimoAcesso is set on every row whose
        /// Utilizador equals the given name.
        /// </summary>
        public bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("UPDATE tbWeb_DUtilizadores");
            sqlComando.Append("       SET ");
            sqlComando.Append("		    UltimoAcesso = @UltimoAcesso");
            sqlComando.Append("       WHERE Utilizador = @Utilizador");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@Utilizador", utilizador));
            parametrosSqls.Add(new ParametrosSql("@UltimoAcesso", (object)ultimoAcesso));

            try
            {
                coneccao.SetExecuta(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// Removes the row with the given Id, using the same bool and out-message convention as the
        /// other write methods.
        /// </summary>
        public bool ApagaUtilizador(int id, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("DELETE FROM tbWeb_DUtilizadores");
            sqlComando.Append("       WHERE Id = @Id");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@Id", (object)id));

            try
            {
                coneccao.SetExecuta(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// Returns the bool from GetTemRegistos for rows whose Utilizador equals the given name
        /// exactly. A database error also returns false, so callers must read saiMensagem to tell
        /// "OK" apart from "Erro - ...".
        /// </summary>
        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("select * FROM tbWeb_DUtilizadores");
            sqlComando.Append("       WHERE Utilizador = @Utilizador");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@Utilizador", utilizador));

            try
            {
                bool strPassword = coneccao.GetTemRegistos(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return strPassword;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        /// <summary>
        /// The database compares both the user name and SenhaAcesso against the stored columns in a
        /// single query. As in ExisteUtilizador, a false result can mean either no match or an
        /// error, and only saiMensagem distinguishes the two.
        /// </summary>
        public bool ValidaLogin(string utilizador, string senhaAcesso, out string saiMensagem)
        {
            System.Text.StringBuilder sqlComando = new System.Text.StringBuilder();

            sqlComando.Append("select * FROM tbWeb_DUtilizadores");
            sqlComando.Append("       WHERE Utilizador = @utilizador");
            sqlComando.Append("       AND SenhaAcesso = @senhaAcesso");

            List<ParametrosSql> parametrosSqls = new List<ParametrosSql>();

            parametrosSqls.Add(new ParametrosSql("@utilizador", utilizador));
            parametrosSqls.Add(new ParametrosSql("@senhaAcesso", senhaAcesso));

            try
            {
                bool strPassword = coneccao.GetTemRegistos(sqlComando.ToString(), parametrosSqls);

                saiMensagem = "OK";

                return strPassword;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;

                return false;
            }
        }

        // Devolve o próximo valor da chave primária do registo
        private int GetMaxInRegisto()
        {
            int Id = 1;

            // ISNULL turns the NULL that MAX returns on an empty table into 0, so the first user
            // gets Id 1. If the highest Id is 41, the next Id is 42.
            string cmdMaxInRegisto = "SELECT ISNULL(MAX(Id),0) from tbWeb_DUtilizadores";

            // GetValor's result is parsed from text. NovoUtilizador calls this method before its
            // try block, so a failure here reaches that method's caller as an exception instead of
            // an "Erro - " message.
            Id = (int.Parse(coneccao.GetValor(cmdMaxInRegisto)) + 1);

            return Id;
        }
    }
}
