using Dal.GestocOnline.Data.Pendentes.Interfaces;
using Dal.GestocOnline.Model.Pendentes;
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

    public class GuiasPendentes_Dal : IGuiasPendentes_Dal
    {
        //O atributo coneccao faz a ligação a base de dados, e executa os scripts em sql.
        Connection coneccao;
        //Construtor da classe de acesso a dados
        public GuiasPendentes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a string do ficheiro para correr na BD
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the whole SQL file as text. The filters below work only on placeholder tokens
            // that this text contains.
            StringBuilder query = new StringBuilder();
            StreamReader Ler = new StreamReader(ficheiro);
            query.Append(Ler.ReadToEnd());
            Ler.Close();

            return query.ToString();
        }

        /// <summary>
        /// Devolve um registo da Guia Pendentes com base no que foi introduzido e também nos filtros
        /// </summary>
        //Frases encontradas dentro do método DevolveRegistos
        //"   AND  tbVendas_Cabecalhos.dhData_Emissao>= @dataInicio "   Retorna a data de emissão que esta à procura
        //"   AND tbVendas_Cabecalhos.dhData_Emissao<= @dataFim "     Retorna a data maxima de emissão que está à procura 
        //" AND dhData_Vencimento<GETDATE() "                         Retorna os registos com data de vencimento anterior a data Atual
        //"    AND  tbVendas_Cabecalhos.inEntidade=@inCliente "       Retorna informaçao da tabela tbVendas_Cabecalhos com base da entidade 
        //" AND tbCCCliDocumentos.teCodigo  IN ("                     Retorna informaçao  da tabela tbCCCliDocumentos com base numa condição 
        //" AND tbvendas_cabecalhos.inEstado NOT IN ("                Exclui a informação da tabela tbvendas_cabecalhos com base num estado  
        public List<GuiasPendentes_Model> DevolveRegistos(int pagina, int numeroRegistos, int idCliente, DateTime dataInicio, DateTime dataFim, List<string> documentos, bool vencido, List<int> listaEstadosIgnorar,string ficheiro)
        {
            string replace = "";
            //List<Connection.ParametrosSql> guarda os parametros da execução
            List<Connection.ParametrosSql> LitaParametrosExecucao = new List<Connection.ParametrosSql>();

            // The file text must hold the tokens @dataInicio, @dataFim, @vencido, @estados,
            // @inCliente and @documentos. Each branch below swaps its token for a clause or for
            // nothing. A token missing from the file leaves its filter without effect.
            string query = QueryPrincipal(ficheiro);

            //Código relativo ao filtro de paginação que é previamente introduzido pelo um utilizador de acordo com o numero de registos
            //que quer visualzar por pagina

            //guarda dentro das variaveis o numero de registos transferido pelo utilizador e em seguida diminui uma pagina
            //Para forçar o utilizador a visualizar apenas o número de registos na sua pagina.

            //Como funciona a query?
            //OFFSET serve para dizer que linha vai começar a consultar na base de dados
            //FETCH NEXT serve dar o numero de linhas que deseja visualizar tendo começado a ler na linha devia

            //Exemplo
            //Pagina = 3 e NumeroRegistos = 15
            //São saltados 30 registos
            //E em seguida dá os 15 registos que correspendera a 3ª pagina
            if (pagina > 0 && numeroRegistos > 0)
            {
                // pagina is 1-based. With pagina or numeroRegistos at zero or below, no OFFSET is
                // added and every row is returned. OFFSET/FETCH goes at the very end of the text,
                // so the SQL file has to end in its ORDER BY, which SQL Server requires for
                // OFFSET.
                pagina--;
                var numeroRegistosSaltar = pagina * numeroRegistos;
                query = query + string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", numeroRegistosSaltar, numeroRegistos);
            }

            //Filtros 

            if (dataInicio > DateTime.MinValue && dataFim > DateTime.MinValue)
            {
                //Filtro pela data de emissão minima
                replace = "   AND  tbVendas_Cabecalhos.dhData_Emissao>= @dataInicio ";
                // Replace changes every occurrence of the token. The inserted clause reuses the
                // same name, so afterwards @dataInicio is a real SQL parameter, bound on the next
                // line. Both dates must be set: with only one, neither date filter is applied.
                query = query.Replace("@dataInicio", replace);
                LitaParametrosExecucao.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));

                //Filtro pela data de emissão maxima
                replace = "   AND tbVendas_Cabecalhos.dhData_Emissao<= @dataFim  ";
                query = query.Replace("@dataFim", replace);
                LitaParametrosExecucao.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {//senão nao coloca nada
                query = query.Replace("@dataInicio", "");
                query = query.Replace("@dataFim", "");
            }

            // GETDATE is evaluated on the database server, so overdue follows the server clock.
            if (vencido)
            {//Filtro pelos documentos com data de vencimento anterior a data atual
                replace = "    AND dhData_Vencimento<GETDATE()  ";
                query = query.Replace("@vencido", replace);
            }
            else
            {//Caso contrario não acontece nada e a query continua "crua"
                query = query.Replace("@vencido", "");
            }

            // listaEstadosIgnorar and documentos must not be null, because Any throws on null. An
            // empty list removes that filter.
            if (listaEstadosIgnorar.Any())//Confirma se existem estados do documento a ignorar
            {
                //Filtro que exclui os estados indicados
                replace = " AND tbvendas_cabecalhos.inEstado NOT IN (";
                foreach (var item in listaEstadosIgnorar)
                {
                    // States are integers written straight into the text, not bound. The trailing
                    // comma is cut below, so [2, 5] gives " AND tbvendas_cabecalhos.inEstado NOT
                    // IN (2,5) ".
                    replace = replace + string.Format("{0},", item);
                }

                replace = replace.Substring(0, replace.Length - 1) + ") ";
                query = query.Replace("@estados", replace);
            }
            else
            {
                //Caso contrario não acontece nada
                query = query.Replace("@estados", "");
            }

            if (idCliente > 0)
            {//Filtro que sofre as alterações tendo como base a query por cliente
                replace = "    AND  tbVendas_Cabecalhos.inEntidade=@inCliente  ";
                query = query.Replace("@inCliente", replace);
                LitaParametrosExecucao.Add(new Connection.ParametrosSql("@inCliente", idCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }

            if (documentos.Any())//Confirmar se o utilizador colocou pelo menos um documento nos documentos da BD
            {//Filtro que sofre as alterações tendo como base a query por documento ,tbCCCliDocumentos
                replace = " AND tbCCCliDocumentos.teCodigo  IN (";
                int indice = 0;
                foreach (var item in documentos)
                {
                    // Each code gets its own parameter numbered from zero. ["A", "B"] becomes "IN
                    // (@documento0,@documento1) " with @documento0 = "A". These names do not
                    // contain the @documentos token, so the Replace that follows leaves them
                    // intact.
                    replace = replace + "@documento" + indice + ",";
                    LitaParametrosExecucao.Add(new Connection.ParametrosSql("@documento" + indice, item));
                    indice++;
                }

                replace = replace.Substring(0, replace.Length - 1) + ") ";
                query = query.Replace("@documentos", replace);
            }
            else
            {
                query = query.Replace("@documentos", "");
            }

            //Conecta o sistema da BD com o modelo
            //Retorna a BD e a query
            return coneccao.GetRegistos(query, LitaParametrosExecucao).Tables[0].AsEnumerable().Select(tabela =>
            {
                // One model per row of the first result set, in the order set by the SQL file.
                return new GuiasPendentes_Model(tabela);
            }).ToList();
        }
    }
}
