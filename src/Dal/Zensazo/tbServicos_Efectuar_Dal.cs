/*
 * Lists, inserts, changes and deletes rows of tbServicos_Efectuar through a Connection built from
 * the database name given to the constructor. Listing loads a SQL template file and fills its
 * filter tokens. Inserts let the database assign the code and read it back with SCOPE_IDENTITY.
 * Updates and deletes address a row by inCodigo. Write methods report through an out message
 * ("OK", or "Erro - " plus the exception text) together with a 0 or false result.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Dal.Zensazo
{
    public class tbServicos_Efectuar_Dal
    {

        #region Variaveis

        Connection coneccao;

        #endregion

        #region Construtores

        /// <summary>
        /// Inicialização de componentes
        /// </summary>
        public tbServicos_Efectuar_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Método que vai buscar os Serviço_Efectuar
        /// </summary>
        /// <param name="inCodigo">Código do serviço a filtrar</param>
        /// <param name="inGrupo">Grupo do serviço a filtrar</param>
        /// <param name="ficheiro">Ficheiro com a Query SQL</param>
        /// <returns>Retornar uma lista com e Serviços existentes</returns>
        public List<tbServicos_Efectuar_Model> DevolveRegistos(int inCodigo, int inGrupo, string teDesignacao, string ficheiro)
        {
            // Conditions accumulate here and are not reset per filter, so each slot receives every
            // active condition so far. With inCodigo 3 and inGrupo 7, the @inGrupo token becomes
            // both the inCodigo and the inGrupo tests, which repeats the first test without
            // changing the rows returned.
            string nomeCampo = "";
            List<ParametrosSql> list = new List<ParametrosSql>();
            string sb;
            sb = QueryPrincipal(ficheiro);

            // A positive value turns the filter on; zero or a negative value erases the token.
            if (inCodigo > 0)
            {
                nomeCampo += " AND tbServicos_Efectuar.inCodigo = @inCodigo";
                sb = sb.Replace("@inCodigo", nomeCampo);
                list.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                sb = sb.Replace("@inCodigo", "");
            }

            if (inGrupo > 0)
            {
                nomeCampo += " AND tbServicos_Efectuar.inGrupo = @inGrupo";
                sb = sb.Replace("@inGrupo", nomeCampo);
                list.Add(new ParametrosSql("inGrupo", inGrupo.ToString()));
            }
            else
            {
                sb = sb.Replace("@inGrupo", "");
            }

            // Whitespace-only text counts as empty here. The LIKE wraps the value in % so it
            // matches anywhere in the designation.
            if (!string.IsNullOrWhiteSpace(teDesignacao))
            {
                nomeCampo += " AND tbServicos_Efectuar.teDesignacao like '%' + @teDesignacao + '%'";
                sb = sb.Replace("@teDesignacao", nomeCampo);
                list.Add(new ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
                sb = sb.Replace("@teDesignacao", "");

            // No ORDER BY is added, so row order comes from the template. Only the first result
            // table is mapped, and no rows gives an empty list.
            return coneccao.GetRegistos(sb, list).Tables[0].AsEnumerable().Select(tabela => new tbServicos_Efectuar_Model(tabela)).ToList();
        }

        /// <summary>
        /// Método que vai inserir os dados de novos Serviços
        /// </summary>
        /// <param name="model">Modelo do Serviço a inserir os dados</param>
        /// <returns>Retornar o Código atribuido ao Serviço</returns>
        public int AdicionaRegisto(tbServicos_Efectuar_Model model, out string saiMensagem)
        {
            StringBuilder queryString = new StringBuilder();
            queryString.Append("INSERT INTO tbServicos_Efectuar");
            queryString.Append("      (");
            queryString.Append("           [teDesignacao]");
            queryString.Append("\t\t    ,[inOrdem]");
            queryString.Append("          ,[inGrupo]");
            queryString.Append("\t\t    ,[loAlterado]");
            queryString.Append("\t\t)");
            queryString.Append("         VALUES");
            queryString.Append("         (");
            queryString.Append("\t\t        @teDesignacao");
            queryString.Append("\t\t       ,@inOrdem");
            queryString.Append("\t\t       ,@inGrupo");
            // loAlterado is always 1 for new rows; no parameter supplies it.
            queryString.Append("\t\t       ,1");
            queryString.Append("         )");
            // Returns, in the same batch, the identity generated by this INSERT, which GetValor
            // hands back as text.
            queryString.Append(" SELECT SCOPE_IDENTITY()");
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@teDesignacao", model.teDesignacao));
            parametros.Add(new ParametrosSql("@inOrdem", model.inOrdem));
            parametros.Add(new ParametrosSql("@inGrupo", model.inGrupo));
            try
            {
                int inCodigo;
                // If the returned text is not an int, inCodigo stays 0 while the message still
                // says "OK".
                int.TryParse(coneccao.GetValor(queryString.ToString(), parametros), out inCodigo);
                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Método que vai alterar os dados de um Serviço
        /// </summary>
        /// <param name="model">Serviço a atualizar os dados</param>
        /// <returns>true em caso de sucesso</returns>
        public bool AlteraRegisto(tbServicos_Efectuar_Model model, out string saiMensagem)
        {
            StringBuilder queryString = new StringBuilder();
            queryString.Append("UPDATE tbServicos_Efectuar");
            queryString.Append("\t\t    SET teDesignacao = @teDesignacao");
            queryString.Append("\t\t    ,inGrupo = @inGrupo");
            queryString.Append("\t\t    ,inOrdem = @inOrdem");
            queryString.Append("\t\t    WHERE inCodigo=@inCodigo");
            List<ParametrosSql> parametros = new List<ParametrosSql>() {
                new ParametrosSql("@teDesignacao", model.teDesignacao),
                new ParametrosSql("@inGrupo", model.inGrupo),
                new ParametrosSql("@inCodigo", model.inCodigo),
                new ParametrosSql("@inOrdem", model.inOrdem)
            };
            try
            {
                // true only means the statement ran without an exception; an inCodigo that matches
                // no row still gives true.
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Método que vai apagar um Serviço
        /// </summary>
        /// <param name="id">Número do Serviço</param>
        /// <returns>true em caso de sucesso</returns>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            StringBuilder queryString = new StringBuilder();
            queryString.Append("DELETE FROM tbServicos_Efectuar");
            queryString.Append("\t\t    WHERE inCodigo=@inCodigo");
            List<ParametrosSql> parametros = new List<ParametrosSql>() { new ParametrosSql("@inCodigo", id) };
            try
            {
                // As with the update, an id that matches no row still returns true with "OK".
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #endregion

        #region Métodos auxiliares                

        /// <summary>
        /// Método que vai buscar o ficheiro SQL com a query para ser alterado conforme o método
        /// </summary>
        /// <param name="ficheiro">Caminho do ficheiro</param>
        /// <returns>Devolve uma string com a Query</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryString = new StringBuilder();
            // Reads the whole template file as text; a relative path resolves against the current
            // directory, and a missing file throws to the caller.
            StreamReader querySql = new StreamReader(ficheiro);
            queryString.Append(querySql.ReadToEnd());
            querySql.Close();
            return queryString.ToString();
        }
        #endregion
    }
}
