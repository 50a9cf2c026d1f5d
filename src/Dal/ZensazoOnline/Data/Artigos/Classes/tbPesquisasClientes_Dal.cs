/*
 * Reads an SQL template from a file, fills its optional filter tokens, adds paging, runs it
 * through Connection and turns each row into a search model. It also inserts one search record.
 * Each filter token in the template is either swapped for an AND clause or removed, and a matching
 * parameter is bound only when its clause was inserted. Paging is added after all replacements, so
 * the template must end with its ORDER BY.
 */
using Dal.GestocOnline.Data.Artigos.Interfaces;
using Dal.GestocOnline.Model.Artigos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.ZensazoOnline.Data.Artigos.Classes
{
    public class tbPesquisasClientes_Dal : ItbPesquisasClientes_Dal
    {
        /// <summary>
        /// Built once from the database name given to the constructor, and used by every query
        /// here.
        /// </summary>
        private Connection coneccao;

        public tbPesquisasClientes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole file as the SQL template. A relative path resolves against the
        /// process's current directory.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            texto.Append(reader.ReadToEnd());
            reader.Close();
            return texto.ToString();
        }

        public List<tbPesquisasClientes_Model> DevolveRegistos(int pagina, int numeroRegistos, string utilizador, string nomeCliente, string termoPesquisa, DateTime dataInicio, DateTime dataFim, string ficheiro)
        {
            string where = ""; 
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            var query = QueryPrincipal(ficheiro);

            // Every optional filter follows one pattern: the token is replaced by an AND clause
            // that reuses the token's own name as the SQL parameter, or by nothing. Replace does
            // not rescan the text it inserts, so the clause keeps its parameter.
            if (!string.IsNullOrEmpty(utilizador))
            {
                where = "   AND tbPesquisasClientes.UtilizadorPesquisa like '%'+@utilizador+'%' ";
                query = query.Replace("@utilizador", where);
                parametrosSqls.Add(new Connection.ParametrosSql("@utilizador", utilizador));
            }
            else
                query = query.Replace("@utilizador", "");

            if (!string.IsNullOrEmpty(nomeCliente))
            {
                where = "   AND tbPesquisasClientes.NomeCliente like '%'+@cliente+'%' ";
                query = query.Replace("@cliente", where);
                parametrosSqls.Add(new Connection.ParametrosSql("@cliente", nomeCliente));
            }
            else
                query = query.Replace("@cliente", "");


            if (!string.IsNullOrEmpty(termoPesquisa))
            {
                where = "   AND tbPesquisasClientes.TermoPesquisa like '%'+@referencia+'%' ";
                query = query.Replace("@referencia", where);
                parametrosSqls.Add(new Connection.ParametrosSql("@referencia", termoPesquisa));
            }
            else
                query = query.Replace("@referencia", "");

            // DateTime.MinValue, the default DateTime, means no bound. Dates are sent as
            // yyyy-MM-dd strings with no time part.
            if (dataInicio != DateTime.MinValue)
            {
                where = "   AND tbPesquisasClientes.Data >= @dataInicio ";
                query = query.Replace("@dataInicio", where);
                parametrosSqls.Add(new Connection.ParametrosSql("@dataInicio", dataInicio.ToString("yyyy-MM-dd")));
            }
            else
                query = query.Replace("@dataInicio", "");

            if (dataFim != DateTime.MinValue)
            {
                where = "   AND tbPesquisasClientes.Data <= @dataFim ";
                query = query.Replace("@dataFim", where);
                parametrosSqls.Add(new Connection.ParametrosSql("@dataFim", dataFim.ToString("yyyy-MM-dd")));
            }
            else
                query = query.Replace("@dataFim", "");

            // pagina starts at 1. For example, page 3 with 20 rows gives saltarRegistos = 40, so
            // rows 41 to 60 come back. SQL Server accepts OFFSET only after ORDER BY.
            pagina--;
            var saltarRegistos = pagina * numeroRegistos;

            query += $" OFFSET {saltarRegistos} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";

            DataTable dt = coneccao.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(tabela => new tbPesquisasClientes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Reports the result through the return value and saiMensagem instead of throwing.
        /// </summary>
        public bool AdicionaRegisto(tbPesquisasClientes_Model modelo, out string saiMensagem)
        {
            saiMensagem = "";

            // No column list is given, so the eight values must follow the table's insertable
            // columns in their declared order.
            string query = "INSERT INTO tbPesquisasClientes " +
                            "VALUES" +
                            " (" +
                            "     @IdCliente," +
                            "     @UtilizadorPesquisa," +
                            "     @NomeCliente," +
                            "     @TermoPesquisa," +
                            "     @Data," +
                            "     @Comprado," +
                            "     @Existe," +
                            "     @NumeroRegistos " +
                            ")";

            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            parametrosSqls.Add(new Connection.ParametrosSql("@IdCliente", modelo.IdCliente));
            parametrosSqls.Add(new Connection.ParametrosSql("@UtilizadorPesquisa", modelo.UtilizadorPesquisa));
            parametrosSqls.Add(new Connection.ParametrosSql("@NomeCliente", modelo.NomeCliente));
            parametrosSqls.Add(new Connection.ParametrosSql("@TermoPesquisa", modelo.TermoPesquisa));
            parametrosSqls.Add(new Connection.ParametrosSql("@Data", modelo.Data));
            parametrosSqls.Add(new Connection.ParametrosSql("@Comprado", modelo.Comprado));
            parametrosSqls.Add(new Connection.ParametrosSql("@Existe", modelo.Existe));
            parametrosSqls.Add(new Connection.ParametrosSql("@NumeroRegistos", modelo.NumeroRegistos));

            try
            {
                coneccao.SetExecuta(query.ToString(), parametrosSqls);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is caught. The caller gets false and the exception message prefixed
                // with Erro.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
