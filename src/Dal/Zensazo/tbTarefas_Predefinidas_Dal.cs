/*
 * Keeps the predefined tasks in tbTarefas_Predefinidas. DevolveRegistos builds a filtered query
 * from a template file plus a COUNT query with the same filters, and always returns the total
 * through an out value. AdicionaRegisto takes the next code from DevolveUltimoId and then inserts,
 * EditaRegisto changes the description and time, and ApagaRegisto deletes by code. Each write
 * method reports its result as a bool plus a message that is "OK" or "Erro: " followed by the
 * exception text.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbTarefas_Predefinidas_Dal
    {
        private Connection coneccao;

        /// <summary>
        /// Inicializa o acesso à base de dados
        /// </summary>
        /// <param name="bd">Base de dados</param>
        public tbTarefas_Predefinidas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve a query principal
        /// </summary>
        /// <param name="ficheiro">Caminho para o ficheiro com a Query principal</param>
        /// <returns>Query de consulta principal</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            Query.Append(sr.ReadToEnd());
            sr.Close();       

            return Query.ToString();
        }

        /// <summary>
        /// Devolve a lista de registo, conforme os parametros de entrada
        /// </summary>
        /// <param name="inCodigo">Filtro pelo código da Tarefa Pré-Definida</param>
        /// <param name="teDescricao">Filtro pela descrição da Tarefa Pré-Definida</param>
        /// <param name="ficheiro">Caminho para o ficheiro .sql com a QueryPrincipal</param>
        /// <returns>Lista de registos equivalentes os parametros de entrada</returns>
        public List<tbTarefas_Predefinidas_Model> DevolveRegistos(int? inCodigo , string teDescricao, string ficheiro, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Holds the clause being added, so the template and QueryCount receive exactly the
            // same text.
            string ParaAcrescentar = "";
            List<Connection.ParametrosSql> ParametrosCon = new List<Connection.ParametrosSql>();

            string Query = QueryPrincipal(ficheiro);
            string QueryCount = "SELECT COUNT(*) FROM tbTarefas_Predefinidas WHERE inCodigo> 0";

            // A null, zero or negative code means no filter on the code.
            if (inCodigo != null && inCodigo > 0)
            {
                ParaAcrescentar = "   AND tbTarefas_Predefinidas.inCodigo = @inCodigo ";
                Query = Query.Replace("@inCodigo", ParaAcrescentar);
                QueryCount += ParaAcrescentar;
                ParametrosCon.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                Query = Query.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrEmpty(teDescricao))
            {
                // Matches the text anywhere in the description. The same clause also narrows the
                // count.
                ParaAcrescentar = "   AND tbTarefas_Predefinidas.teDescricao LIKE '%'+@teDescricao+'%' ";
                Query = Query.Replace("@teDescricao", ParaAcrescentar);
                QueryCount += ParaAcrescentar;
                ParametrosCon.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                Query = Query.Replace("@teDescricao", "");
            }

            // There is no leading space before ORDER BY, so the template must end with whitespace
            // or this keyword would join its last token.
            Query += "ORDER BY tbTarefas_Predefinidas.inCodigo ";


            // Unlike the other lists, nothing replaces @paginado here, and the total comes back
            // only through the out value. For example, with 23 matching rows, pagina = 3 and
            // numeroRegistos = 10 skip 20 rows and return 3, with totalRegistos 23.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                var skiprows = ((pagina - 1) * numeroRegistos);

                Query += $" OFFSET {skiprows} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
            }

            // Runs whether or not paging is used, and counts every row that matches the filters,
            // not just the returned page.
            totalRegistos = int.Parse(coneccao.GetRegistos(QueryCount, ParametrosCon).Tables[0].Rows[0].ItemArray[0].ToString());

            DataTable TabelaDados = coneccao.GetRegistos(Query, ParametrosCon).Tables[0];

            return TabelaDados.AsEnumerable().Select(tabela => new tbTarefas_Predefinidas_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the next free code rather than the last one: MAX(inCodigo) + 1, or 1 for an
        /// empty table because ISNULL turns the empty MAX into 0. NOLOCK reads the table without
        /// waiting on locks held by others.
        /// </summary>
        private int DevolveUltimoId()
        {
            string Query = $"SELECT ISNULL(MAX(inCodigo),0) FROM tbTarefas_Predefinidas (NOLOCK)";

            return (int.Parse(coneccao.GetRegistos(Query).Tables[0].Rows[0].ItemArray[0].ToString()) + 1);
        }

        public bool AdicionaRegisto(tbTarefas_Predefinidas_Model modelo, out int saiId, out string saiMensagem)
        {
            // The code is worked out by a separate query before the insert, and the model's own
            // inCodigo is ignored.
            int codigoNovo = DevolveUltimoId();


            String Query = "INSERT INTO tbTarefas_Predefinidas " +
                        "(     inCodigo,     teDescricao,    nuTempo ) " +
                        "VALUES (     @inCodigo,     @teDescricao,     @nuTempo )";

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo", codigoNovo),
                new Connection.ParametrosSql("@teDescricao",modelo.teDescricao ),
                new Connection.ParametrosSql("@nuTempo", modelo.nuTempo)
            };

            try
            {
                coneccao.SetExecuta(Query, parms);
                // saiId is set to the new code only after the insert succeeds. On failure it is 0.
                saiId = codigoNovo;
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiId = 0;
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Updates teDescricao and nuTempo of the row whose code is modelo.inCodigo. A code with no
        /// row changes nothing.
        /// </summary>
        public bool EditaRegisto(tbTarefas_Predefinidas_Model modelo, out string saiMensagem)
        {
            String Query = "UPDATE tbTarefas_Predefinidas " +
                   "SET     teDescricao=@teDescricao," +
                   "     nuTempo=@nuTempo " +
                   "WHERE tbTarefas_Predefinidas.inCodigo=@inCodigo ";

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo",modelo.inCodigo ),
                new Connection.ParametrosSql("@teDescricao", modelo.teDescricao),
                new Connection.ParametrosSql("@nuTempo", modelo.nuTempo)
            };

            try
            {
                coneccao.SetExecuta(Query, parms);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the single task with this code. A code that does not exist deletes nothing and
        /// still returns true.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            String QStr = "DELETE FROM tbTarefas_Predefinidas WHERE inCodigo=@inCodigo";

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                coneccao.SetExecuta(QStr.ToString(), parms);                
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

       
    }
}
