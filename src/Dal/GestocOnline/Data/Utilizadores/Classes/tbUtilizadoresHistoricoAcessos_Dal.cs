/*
 * Reads and writes the user access history table. DevolveRegistos fills the ##WHERE## marker of a
 * fixed query with an optional user filter, appends SQL Server paging and returns the rows newest
 * first. NovoLogLogin inserts one entry and reports the outcome through a flag and a message
 * instead of throwing. Both run through the Connection created from the database name passed to
 * the constructor.
 */
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    public class tbUtilizadoresHistoricoAcessos_Dal : ItbUtilizadoresHistoricoAcessos_Dal
    {
        private Connection coneccao;

        public tbUtilizadoresHistoricoAcessos_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Total is COUNT(*) OVER(), which is evaluated before OFFSET/FETCH. Every row therefore
        /// carries the number of rows matching the filter, not the size of the page. The fixed
        /// WHERE on Id gives the appended AND clause something to attach to.
        /// </summary>
        internal string QueryPrincipal()
        {
            return "" + " SELECT " + "       tbUtilizadoresHistricoAcessos.Id " + "      ,tbUtilizadoresHistricoAcessos.GrupoUtilizador " + "      ,tbUtilizadoresHistricoAcessos.Utilizador " + "      ,tbUtilizadoresHistricoAcessos.IpExterno " + "      ,tbUtilizadoresHistricoAcessos.IpInterno " + "      ,tbUtilizadoresHistricoAcessos.DataAcesso " + "      ,tbUtilizadoresHistricoAcessos.NomeComputador " + "      ,tbUtilizadoresHistricoAcessos.Resultado " + "      ,Total = COUNT(*) OVER() " + " FROM tbUtilizadoresHistricoAcessos (nolock) " + " WHERE tbUtilizadoresHistricoAcessos.Id != '' " + " ##WHERE## " + " ORDER BY DataAcesso Desc ";
        }

        public List<tbUtilizadoresHistoricoAcessos_Model> DevolveRegistos(
          int numeroPagina,
          int numeroRegistos,
          string utilizador)
        {
            List<Connection.ParametrosSql> ParamList = new List<Connection.ParametrosSql>();
            string str1 = this.QueryPrincipal();
            string str2 = "";
            // Matches the user name anywhere in the column. The value stays a parameter; only the
            // % wildcards are concatenated in SQL.
            if (!string.IsNullOrEmpty(utilizador))
            {
                str2 = " AND tbUtilizadoresHistricoAcessos.Utilizador LIKE '%' + @utilizador + '%'";
                ParamList.Add(new Connection.ParametrosSql("@utilizador", utilizador));
            }
            string Query = str1.Replace("##WHERE##", str2);
            // Pages are 1-based: page 3 with 20 rows per page gives an offset of (3-1)*20 = 40 and
            // fetches rows 41 to 60. OFFSET/FETCH must follow the query's ORDER BY, which is why
            // it is appended at the end. If either value is zero or negative, all matching rows
            // are returned.
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                --numeroPagina;
                int num = numeroPagina * numeroRegistos;
                Query += " OFFSET @Offset ROWS FETCH NEXT @NumeroRegistos ROWS ONLY ";
                ParamList.Add(new Connection.ParametrosSql("@Offset", (object)num));
                ParamList.Add(new Connection.ParametrosSql("@NumeroRegistos", (object)numeroRegistos));
            }
            return this.coneccao.GetRegistos(Query, ParamList).Tables[0].AsEnumerable().Select<DataRow, tbUtilizadoresHistoricoAcessos_Model>((Func<DataRow, tbUtilizadoresHistoricoAcessos_Model>)(tabela => new tbUtilizadoresHistoricoAcessos_Model(tabela))).ToList<tbUtilizadoresHistoricoAcessos_Model>();
        }

        /// <summary>
        /// The INSERT lists no columns, so the eight values must match the table's column count and
        /// order exactly, Id included.
        /// </summary>
        public bool NovoLogLogin(tbUtilizadoresHistoricoAcessos_Model logLogin, out string saiMensagem)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("INSERT INTO tbUtilizadoresHistricoAcessos");
            stringBuilder.Append("      VALUES");
            stringBuilder.Append("         (");
            stringBuilder.Append("\t\t        @Id");
            stringBuilder.Append("\t\t       ,@GrupoUtilizador");
            stringBuilder.Append("             ,@Utilizador");
            stringBuilder.Append("\t\t       ,@IpExterno");
            stringBuilder.Append("             ,@IpInterno");
            stringBuilder.Append("             ,@DataAcesso");
            stringBuilder.Append("             ,@NomeComputador");
            stringBuilder.Append("             ,@Resultado");
            stringBuilder.Append("         )");
            List<Connection.ParametrosSql> parametrosList = new List<Connection.ParametrosSql>();
            parametrosList.Add(new Connection.ParametrosSql("@Id", (object)logLogin.Id));
            parametrosList.Add(new Connection.ParametrosSql("@GrupoUtilizador", (object)logLogin.GrupoUtilizador));
            parametrosList.Add(new Connection.ParametrosSql("@Utilizador", (object)logLogin.Utilizador));
            parametrosList.Add(new Connection.ParametrosSql("@IpExterno", (object)logLogin.IpExterno));
            parametrosList.Add(new Connection.ParametrosSql("@IpInterno", (object)logLogin.IpInterno));
            parametrosList.Add(new Connection.ParametrosSql("@DataAcesso", (object)logLogin.DataAcesso));
            parametrosList.Add(new Connection.ParametrosSql("@NomeComputador", (object)logLogin.NomeComputador));
            parametrosList.Add(new Connection.ParametrosSql("@Resultado", (object)logLogin.Resultado));
            // Any exception from the insert is caught. The method returns true with "OK" on
            // success, and false with "Erro - " plus the exception message otherwise.
            try
            {
                this.coneccao.SetExecuta(stringBuilder.ToString(), parametrosList);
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
