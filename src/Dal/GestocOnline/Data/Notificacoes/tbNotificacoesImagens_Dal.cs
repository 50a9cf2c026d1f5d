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

    public class tbNotificacoesImagens_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        private readonly Connection coneccao;

        //Colunas da tabela tbNotificacoesImagens que podem ser usadas na pesquisa por parametro
        private static readonly string[] ColunasPesquisa = { "Id", "IdNotificacao", "Imagem" };

        /// <summary>
        /// Construptor
        /// </summary>
        public tbNotificacoesImagens_Dal(string bd)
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
                + "SELECT [Id]"
                + "      ,[IdNotificacao]"
                + "      ,[Imagem]"
                + " FROM [tbNotificacoesImagens] ";
        }

        /// <summary>
        /// Devolve a lista das notificacoes imagens da BD
        /// </summary>
        public List<tbNotificacoesImagens_Model> DevolveRegistos(int id, int idNotificacao)
        {

            // "Id > 0" gives each optional filter a fixed clause to join with AND. It also leaves
            // out rows whose Id is zero or negative.
            string query = QueryPrincipal();
            query += " WHERE Id > 0 ";
            // A zero or negative argument means no filter on that column, so DevolveRegistos(0, 0)
            // returns every image with a positive Id.
            if (id > 0)
            {
                query += string.Format(" AND Id = {0} ", id);
            }
            if (idNotificacao > 0)
            {
                query += string.Format(" AND IdNotificacao = {0} ", idNotificacao);
            }
           
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoesImagens_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve a lista de notificacoes imagens das BD dado um parametro e o valor do parametro
        /// </summary>
        public List<tbNotificacoesImagens_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            string query = QueryPrincipal();
            query += "WHERE ";
            // A column name cannot be sent as a SQL parameter, so it is checked against
            // ColunasPesquisa first. Only the value goes in @pesquisa, and a null value is sent as
            // an empty string.
            query += ColunaPesquisa(parametro);
            query += " = ";
            query += "@pesquisa";

            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();
            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@pesquisa", pesquisa ?? ""));

            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbNotificacoesImagens_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Devolve o nome da coluna da tabela tbNotificacoesImagens correspondente ao parametro
        /// </summary>
        private static string ColunaPesquisa(string parametro)
        {
            // Brackets and the table prefix are removed and case is ignored, so
            // "[tbNotificacoesImagens].[idnotificacao]" gives "[IdNotificacao]". A null, empty or
            // unknown name throws ArgumentException.
            string nome = (parametro ?? "").Replace("[", "").Replace("]", "").Trim();
            if (nome.StartsWith("tbNotificacoesImagens.", System.StringComparison.OrdinalIgnoreCase))
                nome = nome.Substring("tbNotificacoesImagens.".Length);
            string coluna = ColunasPesquisa.FirstOrDefault(c => string.Equals(c, nome, System.StringComparison.OrdinalIgnoreCase));
            if (coluna == null)
                throw new System.ArgumentException("Coluna de pesquisa inválida.", nameof(parametro));
            return "[" + coluna + "]";
        }

        /// <summary>
        /// Adiciona um registo na tabela tbNotificacoesImagens
        /// </summary>
        public bool AdicionaRegisto(tbNotificacoesImagens_Model modelo, out string saiMensagem)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();

            query.Append("INSERT INTO [tbNotificacoesImagens]");
            query.Append("           ([Id]");
            query.Append("           ,[IdNotificacao]");
            query.Append("           ,[Imagem])");
            // UPDLOCK with HOLDLOCK keeps the read of MAX(Id) locked until the insert ends, so two
            // concurrent inserts do not take the same id. An empty table starts at 1.
            query.Append("     SELECT ISNULL(MAX([Id]),0) + 1");
            query.Append("           ,'@Notificacao'");
            query.Append("           ,'@Imagem'");
            query.Append("       FROM [tbNotificacoesImagens] WITH (UPDLOCK, HOLDLOCK)");

            // @Notificacao is replaced before @Imagem, so image text that contains "@Notificacao"
            // is left unchanged.
            query.Replace("@Notificacao", modelo.IdNotificacao.ToString());
            // Doubling apostrophes keeps the text inside its quoted literal. For example, O'Neil
            // becomes O''Neil.
            query.Replace("@Imagem", (modelo.Imagem ?? "").Replace("'", "''"));
            try
            {
                coneccao.SetExecuta(query.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                // No exception leaves this method. The caller gets true and "OK", or false and the
                // error text prefixed with "Erro - ".
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Remove um registo na tabela tbNotificacoesImagens na base de dados dado o id
        /// </summary>
        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            string query = "DELETE FROM tbNotificacoesImagens WHERE Id = " + id.ToString();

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
        /// Devolve o proximo id a usar em tbnotificacoesimagens
        /// </summary>
        public int GetMaxInId()
        {
            // ISNULL makes an empty table yield 0, so the next id is 1. The unboxing cast needs Id
            // to come back as an int.
            string query = "SELECT ISNULL(MAX(Id),0) FROM tbNotificacoesImagens";
            return (int)coneccao.GetRegistos(query).Tables[0].Rows[0][0] + 1;
        }

    }
}
