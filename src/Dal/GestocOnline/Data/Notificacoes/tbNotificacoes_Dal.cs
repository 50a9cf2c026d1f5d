/*
 * Reads and writes rows of the tbNotificacoes table through one Connection built from the bd
 * string. DevolveRegistos lists rows with optional id and date filters and page slicing, and runs
 * a separate count query for the total. DevolveRegistosParametro searches one column, which
 * ColunaPesquisa checks against a fixed list, and passes the searched value as a SQL parameter.
 * The update, insert and delete methods write their values straight into the SQL text and catch
 * errors into saiMensagem instead of throwing. AdicionaRegisto first calls GetMaxInId to get the
 * new Id, then inserts with it.
 */
using Dal.GestocOnline.Model.Notificacoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <remarks>
    /// Modelo de acesso a dados
    /// Esta classe é a responsável por ir buscar os dados BD
    /// </remarks>

    public class tbNotificacoes_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        private readonly Connection coneccao;

        //Colunas da tabela tbNotificacoes que podem ser usadas na pesquisa por parametro
        private static readonly string[] ColunasPesquisa = { "Id", "Data", "Observacoes", "UtilizadorCriacao" };

        /// <summary>
        /// Construtor da classe 
        /// </summary>
        public tbNotificacoes_Dal(string bd)
        {
            // Every method runs its SQL through this single connection, so all calls on an
            // instance hit the same database.
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Inicia a string
        /// </summary>
        internal string QueryPrincipal()
        {
            // Inicia a query
            return ""
                + "SELECT [Id]"
                + "      ,[Data]"
                + "      ,[Observacoes]"
                + "      ,[UtilizadorCriacao]"
                + " FROM [tbNotificacoes]";
        }

        /// <summary>
        /// Devolve os registos da tabela tbnotificacoes com base nos filtros e na paginação
        /// </summary>
        public List<tbNotificacoes_Model> DevolveRegistos(int id,int pagina, int numeroRegistos, DateTime dataInicio, DateTime dataFim, out int totalRegistos)
        {

            string query = QueryPrincipal();
            //WHERE o id é superior a 0
            query += "WHERE Id > 0";
            // The count query gets exactly the same filter strings as the main query, so
            // totalRegistos counts the same rows before paging.
            string queryCount = "SELECT COUNT(*) " + "from tbNotificacoes "+ "WHERE Id > 0";

            // The filter is Id >= id, so id = 5 keeps rows 5, 6, 7 and so on, not only row 5; zero
            // or less adds no filter.
            if (id > 0)
            {
                string queryId = " AND Id >= " + id + " ";
                query += queryId;
                queryCount += queryId;
            }
            // The date filter applies only when both dates are set, with both ends inclusive, and
            // the dates go into the SQL as text in yyyy-MM-dd HH:mm:ss form.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                string queryData = " AND Data >= '" + dataInicio.ToString("yyyy-MM-dd HH:mm:ss") + "'" +
                    " AND Data <= '" + dataFim.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                query += queryData;
                queryCount += queryData;
            }

            // The count runs before ORDER BY and OFFSET are appended, so the total covers every
            // filtered row, not just one page.
            System.Data.DataRow dt = coneccao.GetRegistos(queryCount).Tables[0].Rows[0];
            totalRegistos = int.Parse(dt.ItemArray[0].ToString());

            // SQL Server accepts OFFSET/FETCH only after an ORDER BY, and ordering by Id keeps
            // page contents steady between calls.
            query += " ORDER BY tbNotificacoes.Id ";

            if (pagina > 0 && numeroRegistos > 0)
            {
                // Pages start at 1, e.g. pagina 3 with numeroRegistos 15 becomes 2 * 15 = 30
                // skipped rows, then the next 15; without both values positive the whole result
                // comes back.
                pagina--;
                int numeroRegistosSaltar = pagina * numeroRegistos;
                query = query + string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY",
                    numeroRegistosSaltar, numeroRegistos);
            }

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoes_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve um registo da tabela tbnotificacoes dado o parametro e a pesquisa
        /// </summary>
        public List<tbNotificacoes_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            string query = QueryPrincipal();
            query += " WHERE ";
            // An unknown column name throws here, before any SQL runs; only the value itself is
            // sent as a parameter, with null turned into an empty string.
            query += ColunaPesquisa(parametro);
            query += " = ";
            query += "@pesquisa";

            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@pesquisa", pesquisa ?? ""));
            
            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoes_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve o nome da coluna da tabela tbNotificacoes correspondente ao parametro
        /// </summary>
        private static string ColunaPesquisa(string parametro)
        {
            // Brackets, outer spaces and an optional table prefix are removed before a
            // case-insensitive match, so "[tbNotificacoes].[data]" resolves to "[Data]".
            string nome = (parametro ?? "").Replace("[", "").Replace("]", "").Trim();
            if (nome.StartsWith("tbNotificacoes.", StringComparison.OrdinalIgnoreCase))
                nome = nome.Substring("tbNotificacoes.".Length);
            string coluna = ColunasPesquisa.FirstOrDefault(c => string.Equals(c, nome, StringComparison.OrdinalIgnoreCase));
            if (coluna == null)
                throw new ArgumentException("Coluna de pesquisa inválida.", nameof(parametro));
            return "[" + coluna + "]";
        }

        /// <summary>
        /// Altera o registo na tabela tbNotificacoes
        /// </summary>
        public bool AlteraRegisto(tbNotificacoes_Model modelo,out string saiMensagem)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();

            query.Append("UPDATE [tbNotificacoes]");
            query.Append("   SET [Observacoes] = '@Observacoes'");
            query.Append(" WHERE Id = @Id");
            // @Id is replaced before the observation text is put in, so an observation that
            // contains "@Id" is kept as written.
            query.Replace("@Id", modelo.Id.ToString());
            query.Replace("@Observacoes", (modelo.Observacoes ?? "").Replace("'", "''"));

            try
            {
                coneccao.SetExecuta(query.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                // Unlike the other write methods, the failure message here is the bare exception
                // text with no "Erro - " prefix.
                saiMensagem = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Adiciona um registo na tabela tbNotificacoes
        /// </summary>
        public int AdicionaRegisto(tbNotificacoes_Model modelo, out string saiMensagem)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // The new Id is read before the insert is built; on an empty table GetMaxInId returns
            // 1.
            int maxId = GetMaxInId();

            query.Append("INSERT INTO [tbNotificacoes]");
            query.Append("           ([Id]");
            query.Append("           ,[Data]");
            query.Append("           ,[Observacoes]");
            query.Append("           ,[UtilizadorCriacao])");
            query.Append("     VALUES");
            query.Append("           ('@Id'");
            query.Append("           ,'@Data'");
            query.Append("           ,'@Observacoes'");
            query.Append("           ,'@UtilizadorCriacao')");

            query.Replace("@Id", maxId.ToString());
            query.Replace("@Data", modelo.Data.ToString("yyyy-MM-dd HH:mm:ss"));
            // Single quotes are doubled so the text stays inside its SQL string literal; null
            // becomes an empty string.
            query.Replace("@Observacoes", (modelo.Observacoes ?? "").Replace("'", "''"));
            query.Replace("@UtilizadorCriacao", (modelo.UtilizadorCriacao ?? "").Replace("'", "''"));

            try
            {
                coneccao.SetExecuta(query.ToString());
                saiMensagem = "OK";
                return maxId;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                // A return value of 0 means the insert failed, and saiMensagem then holds the
                // error.
                return 0;
            }
        }

        /// <summary>
        /// Remove um registo da tabela tbnotificaoes 
        /// </summary>
        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            string query = "DELETE FROM tbNotificacoes WHERE Id = " + id.ToString();

            try
            {
                coneccao.SetExecuta(query);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// devolve o proximo id a usar na tabela tbnotificacoes
        /// </summary>
        public int GetMaxInId()
        {
            string query = "SELECT ISNULL(MAX(Id),0) FROM tbNotificacoes";
            // Returns the highest Id plus one, so ids 1, 2 and 7 give 8, and an empty table gives
            // 0 + 1 = 1.
            return (int)coneccao.GetRegistos(query).Tables[0].Rows[0][0] + 1;
        }

    }
}
