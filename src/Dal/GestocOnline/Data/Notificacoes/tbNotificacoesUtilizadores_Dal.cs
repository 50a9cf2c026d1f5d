using Dal.GestocOnline.Model.Notificacoes;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <remarks>
    /// Modelo de acesso a dados
    /// Esta classe é a responsável por ir buscar os dados BD
    /// </remarks>

    public class tbNotificacoesUtilizadores_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        private readonly Connection coneccao;

        //Colunas da tabela tbNotificacoesUtilizadores que podem ser usadas na pesquisa por parametro
        private static readonly string[] ColunasPesquisa = { "IdNotificacao", "IdUtilizador", "Data" };

        /// <summary>
        /// Construptor
        /// </summary>
        public tbNotificacoesUtilizadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a query principal para correr na BD
        /// </summary>
        internal string QueryPrincipal()
        {
            // Inicia a query
            return ""
                + "SELECT [IdNotificacao]"
                + "      ,[IdUtilizador]"
                + "      ,[Data]"
                + " FROM [tbNotificacoesUtilizadores] ";
        }

        /// <summary>
        /// Devolve os registos da tabela tbNotificacoesUtilizadores
        /// </summary>
        public List<tbNotificacoesUtilizadores_Model> DevolveRegistos()
        {

            // No filter is applied, so every row of the table is read.
            string query = QueryPrincipal();

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoesUtilizadores_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Dev olve os registos da tabela tbNotificacoesUtilizadores dado o parametro
        /// </summary>
        public List<tbNotificacoesUtilizadores_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            string query = QueryPrincipal();
            query += "WHERE ";
            // Only whitelisted column names reach the SQL text. The searched value is always
            // passed as @pesquisa, and null becomes an empty string.
            query += ColunaPesquisa(parametro);
            query += " = ";
            query += "@pesquisa";

            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@pesquisa", pesquisa ?? ""));

            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoesUtilizadores_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve o nome da coluna da tabela tbNotificacoesUtilizadores correspondente ao parametro
        /// </summary>
        private static string ColunaPesquisa(string parametro)
        {
            // This accepts names with or without brackets and the table prefix, in any case. For
            // example, "tbNotificacoesUtilizadores.data" gives "[Data]". Anything else throws
            // ArgumentException.
            string nome = (parametro ?? "").Replace("[", "").Replace("]", "").Trim();
            if (nome.StartsWith("tbNotificacoesUtilizadores.", System.StringComparison.OrdinalIgnoreCase))
                nome = nome.Substring("tbNotificacoesUtilizadores.".Length);
            string coluna = ColunasPesquisa.FirstOrDefault(c => string.Equals(c, nome, System.StringComparison.OrdinalIgnoreCase));
            if (coluna == null)
                throw new System.ArgumentException("Coluna de pesquisa inválida.", nameof(parametro));
            return "[" + coluna + "]";
        }

        /// <summary>
        /// Adiciona um registo na tabela tbNotificacoesUtilizadores
        /// </summary>
        public bool AdicionaRegisto(tbNotificacoesUtilizadores_Model modelo, out string saiMensagem)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();

            query.Append("INSERT INTO [tbNotificacoesUtilizadores]");
            query.Append("           ([Id]");
            query.Append("           ,[IdNotificacao]");
            query.Append("           ,[IdUtilizador]");
            query.Append("           ,[Data])");
            // The id is computed inside the insert under UPDLOCK and HOLDLOCK, so concurrent
            // inserts cannot read the same MAX(Id). It starts at 1 when the table is empty.
            query.Append("     SELECT");
            query.Append("           ISNULL(MAX([Id]),0) + 1");
            query.Append("           ,'@Notificacao'");
            query.Append("           ,'@Utilizador'");
            query.Append("           ,'@Data'");
            query.Append("      FROM [tbNotificacoesUtilizadores] WITH (UPDLOCK, HOLDLOCK)");

            // The notification and user ids are integers, so no quote escaping is needed before
            // they replace the placeholders.
            query.Replace("@Notificacao", modelo.IdNotificacao.ToString());
            query.Replace("@Utilizador", modelo.IdUtilizador.ToString());
            // The date is written to the second, and fractional seconds are dropped.
            query.Replace("@Data", modelo.Data.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                coneccao.SetExecuta(query.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                // Failures return false with "Erro - " and the exception message. Success returns
                // true with "OK".
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Remove o registo da tabela tbNotificacoesUtilizadores dado idNotificao e idUtilizador
        /// </summary>
        public bool RemoveRegisto(int idNotificao,int idUtilizador, out string saiMensagem)
        {
            // Both ids are needed, so only the link between one notification and one user is
            // removed.
            string query = "DELETE FROM tbNotificacoesUtilizadores WHERE IdNotificacao = " + idNotificao.ToString() + "And IdUtilizador ="+idUtilizador.ToString();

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
        /// Devolve o proximo id a usar na tabela tbNotificacoesUtilizadores
        /// </summary>
        public int GetMaxInId()
        {
            // An empty table yields 0, so the next id is 1. The cast requires Id to be read as an
            // int.
            string query = "SELECT ISNULL(MAX(Id),0) FROM tbNotificacoesUtilizadores";
            return (int)coneccao.GetRegistos(query).Tables[0].Rows[0][0] + 1;
        }

    }
}
