using Dal.GestocOnline.Model.Pendentes;
using Dal.GestocOnline.Data.Pendentes.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <remarks>
    /// Modelo de acesso a dados
    /// Esta classe é a responsável por ir buscar os dados BD
    /// </remarks>
    public class Pagamentos_Dal : IPagamentos_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        Connection coneccao;
        //Construtor da classe de acesso a dados
        public Pagamentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a string do ficheiro para correr na BD
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader Ler = new StreamReader(ficheiro);
            query.Append(Ler.ReadToEnd());
            Ler.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve um registo do resumo das cobranças com base no que foi introduzido e também nos filtros
        /// </summary>
        public Pagamentos_Model DevolveRegistos(DateTime dataInicio, DateTime dataFim, int idVendedor, string ficheiro)
        {
            //List<Connection.ParametrosSql> guarda os parametros da execução
            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);

            //Passar o parametro nos dois filtro inicias que existem "datas"

            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@CampoDataInicial", dataInicio));
            LitaParametrosExecucao.Add(new Connection.ParametrosSql("@CampoDataFinal", dataFim));

            //Filtra pelo vendedor do documento, ou remove o campo do vendedor da query
            if (idVendedor > 0)
            {
                query = query.Replace("@CampoIdVendedor ", " AND EXISTS (SELECT 1 FROM tbCompras_Linhas WHERE tbCompras_Linhas.teDocumento_Tipo = teDocTipo AND tbCompras_Linhas.inDocumento_Numero = inDocNumero AND tbCompras_Linhas.byVendedor = @idVendedor) ");
                LitaParametrosExecucao.Add(new Connection.ParametrosSql("@idVendedor", idVendedor));
            }
            else
            {
                query = query.Replace("@CampoIdVendedor ", "");
            }

            //Conecta o sistema da BD com o modelo
            //Retorna a BD e a query
            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new Pagamentos_Model(tabela);
            }).Single();
        }
    }
}
