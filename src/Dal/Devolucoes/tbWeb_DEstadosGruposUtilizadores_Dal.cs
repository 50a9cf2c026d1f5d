/*
 * Reads, inserts and deletes rows of tbWeb_DEstadosGruposUtilizador, where each row pairs a state
 * with a user group. All work goes through one Connection, built from the database name given to
 * the constructor. DevolveRegistos starts from the SELECT text of QueryPrincipal and appends
 * optional AND filters. When a page is requested, it also adds ordering and OFFSET/FETCH, and runs
 * a separate count query with the same parameters. NovoRegisto takes its key from GetMaxInRegisto
 * before inserting, and both write methods return false plus an error message when execution
 * fails, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstadosGruposUtilizadores_Dal
    {
        /// <summary>
        /// Shared by every query of the instance; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private Connection coneccao;

        public tbWeb_DEstadosGruposUtilizadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Base listing query. Id, user and date columns are wrapped in isnull, so missing values
        /// read as 0 or the current server time. The two Descricao columns come from left joins and
        /// stay null when no matching state or group exists. The query ends in a WHERE clause so
        /// callers can append conditions starting with AND.
        /// </summary>
        internal string QueryPrincipal()
        {
            return " SELECT " +
                "       isnull(tbWeb_DEstadosGruposUtilizador.Id, 0) Id " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.Estado, 0) Estado" +
                "      ,Estados.Descricao 'DescricaoEstado' " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.GruposUtilizador, 0) GruposUtilizador " +
                "      ,GruposUtilizador.Descricao 'DescricaoGruposUtilizador' " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.UtilizadorCriacao, 0) UtilizadorCriacao " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.DataCriacao, GETDATE()) DataCriacao " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.UtilizadorAlteracao, 0) UtilizadorAlteracao " +
                "      ,isnull(tbWeb_DEstadosGruposUtilizador.DataAlteracao, GETDATE()) DataAlteracao " +
                " FROM tbWeb_DEstadosGruposUtilizador (nolock) " +
                "       left join tbWeb_DEstados Estados on tbWeb_DEstadosGruposUtilizador.Estado = Estados.Id" +
                "       left join tbWeb_DGruposUtilizadores GruposUtilizador on tbWeb_DEstadosGruposUtilizador.GruposUtilizador = GruposUtilizador.Id" +
                " WHERE tbWeb_DEstadosGruposUtilizador.Id > 0 "; 
        }

        //Get registos paginado
        public List<Model.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Model> DevolveRegistos(int id, int estado, int grupoUtilizador ,int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // One parameter list serves both the page query and the count query, so each filter
            // adds its parameter once and both statements must use the same names.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string strOrdem = "";
            string strSqlPrincipal = QueryPrincipal();
            //selet do total
            string somatorio = "Select Count(*) from tbWeb_DEstadosGruposUtilizador where tbWeb_DEstadosGruposUtilizador.Id >= 1";

            // A filter value of 0 or less means no filter on that column; only positive values add
            // a condition and a parameter.
            if (id > 0)
            {
                strOrdem += " AND tbWeb_DEstadosGruposUtilizador.Id = @id";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@id", id.ToString()));
            }
            if (estado > 0)
            {
                strOrdem += " AND tbWeb_DEstadosGruposUtilizador.Estado = @estado";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@estado", estado.ToString()));
            }
            if (grupoUtilizador > 0)
            {
                strOrdem += " AND tbWeb_DEstadosGruposUtilizador.GruposUtilizador = @grupoUtilizador";
                strSqlPrincipal += strOrdem;
                somatorio += strOrdem;

                parametros.Add(new Connection.ParametrosSql("@grupoUtilizador", grupoUtilizador.ToString()));
            }


            // Paging applies only when both values are present and positive. Only then is the
            // total read from the count query, which shares the filters but has no joins or
            // ordering.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina--;
                // The page number is 1-based: pagina 3 with 20 rows per page becomes 2 after the
                // decrement, so nlinhas is 40 and rows 41 to 60 are fetched.
                int nlinhas = pagina.Value * numeroRegistos.Value;

                // SQL Server accepts OFFSET/FETCH only after an ORDER BY, so the ordering is added
                // in this branch; without paging, rows come back in no guaranteed order.
                strSqlPrincipal += " ORDER BY tbWeb_DEstadosGruposUtilizador.GruposUtilizador ASC, tbWeb_DEstadosGruposUtilizador.Estado ASC ";
                strSqlPrincipal += " OFFSET " + nlinhas + " ROWS ";
                strSqlPrincipal += " FETCH NEXT " + numeroRegistos + " ROWS ONLY ";

                //Calcular total do resultado da pesquisa
                totalRegistos = int.Parse(this.coneccao.GetRegistos(somatorio, parametros).Tables[0].Rows[0].ItemArray[0].ToString());
                strSqlPrincipal = strSqlPrincipal.Replace("@paginado", "0 Total");
            }
            else
            {
                // Without paging, every matching row is returned and the total is reported as 0
                // rather than counted.
                totalRegistos = 0;
            }

            // Each DataRow of the first result table is passed to the model constructor; query
            // errors are not caught here and reach the caller.
            List<Model.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Model> lstRegistos =
                 (this.coneccao.GetRegistos(strSqlPrincipal, parametros).Tables[0].AsEnumerable().
                 Select(tabela => new Model.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Model(tabela))).ToList<Model.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Model>();
            return lstRegistos;
        }

        /// <summary>
        /// Inserts one row whose key is computed here rather than read from the model. Returns true
        /// with message OK, or false with the database error text.
        /// </summary>
        public bool NovoRegisto(Model.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Model model, out string saiMensagem)
        {
            // Runs before the try block, so a failure while reading the current maximum propagates
            // as an exception instead of becoming a false result.
            int id = GetMaxInRegisto();

            StringBuilder strSql = new StringBuilder();

            strSql.Append("INSERT INTO tbWeb_DEstadosGruposUtilizador");
            strSql.Append("      (");
            strSql.Append("          Id");
            strSql.Append("          ,Estado");
            strSql.Append("          ,GruposUtilizador");
            strSql.Append("          ,UtilizadorCriacao");
            strSql.Append("          ,DataCriacao");
            strSql.Append("          ,UtilizadorAlteracao");
            strSql.Append("          ,DataAlteracao");
            strSql.Append("		)");
            strSql.Append("      VALUES");
            strSql.Append("         (");
            strSql.Append("          @Id");
            strSql.Append("          ,@Estado");
            strSql.Append("          ,@GruposUtilizador");
            strSql.Append("          ,@UtilizadorCriacao");
            strSql.Append("          ,@DataCriacao");
            strSql.Append("          ,@UtilizadorAlteracao");
            strSql.Append("          ,@DataAlteracao");
            strSql.Append("         )");

            List<Connection.ParametrosSql> paramentros = new List<Connection.ParametrosSql>();

            paramentros.Add(new Connection.ParametrosSql("@Id", id));
            paramentros.Add(new Connection.ParametrosSql("@Estado", model.Estado));
            paramentros.Add(new Connection.ParametrosSql("@GruposUtilizador", model.GruposUtilizador));
            paramentros.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));
            // Both dates are sent as text with second precision, so fractions of a second are
            // dropped.
            paramentros.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao.ToString("yyyy-MM-dd HH:mm:ss")));
            paramentros.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", model.UtilizadorAlteracao));
            paramentros.Add(new Connection.ParametrosSql("@DataAlteracao", model.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));

            try
            {
                this.coneccao.SetExecuta(strSql.ToString(), paramentros);
                saiMensagem = "OK";
                return true; ;
            }
            catch (Exception e)
            { 
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by Id; the result is true whenever SetExecuta does not throw, including when no
        /// row has that Id.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("DELETE FROM tbWeb_DEstadosGruposUtilizador");
            strSql.Append("       WHERE Id = @Id");

            List<Connection.ParametrosSql> paramentros = new List<Connection.ParametrosSql>();

            paramentros.Add(new Connection.ParametrosSql("@Id", id.ToString()));

            try
            {
                this.coneccao.SetExecuta(strSql.ToString(), paramentros);
                saiMensagem = "OK";
                return true; ;
            }
            catch (Exception e)
            { 
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// The next key is the table's highest Id plus one. ISNULL makes an empty table yield 1,
        /// and a maximum of 7 yields 8.
        /// </summary>
        private int GetMaxInRegisto()
        {
            int id = 0;

            string strMax = "SELECT ISNULL(MAX(Id),0) from tbWeb_DEstadosGruposUtilizador";

            id = int.Parse(this.coneccao.GetValor(strMax));
            id += 1;

            return id;
        }
    }
}
