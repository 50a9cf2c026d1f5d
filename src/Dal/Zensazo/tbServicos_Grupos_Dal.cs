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
    /// <summary>
    /// Data access for tbServicos_Grupos. inGrupo is the key, and it is computed in code, not by
    /// the database.
    /// </summary>
    public class tbServicos_Grupos_Dal
    {

        #region Variaveis

        Connection coneccao;

        #endregion

        #region Construtores   

        /// <summary>
        /// Inicialização de componentes
        /// </summary>
        public tbServicos_Grupos_Dal(string bd)
        {
            coneccao = new Connection(bd);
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
            StreamReader querySql = new StreamReader(ficheiro);
            queryString.Append(querySql.ReadToEnd());
            querySql.Close();
            return queryString.ToString();
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Método que vai buscar os Grupos de Serviços
        /// </summary>
        /// <param name="inGrupo">Grupo do serviço a filtrar</param>
        /// <param name="teCodigo">Código serviço a filtrar</param>
        /// <param name="teDesignacao">Designação serviço a filtrar</param>
        /// <param name="ficheiro">Ficheiro com a Query SQL</param>
        /// <returns>Retornar uma lista com e Grupos de serviços existentes</returns>
        public List<tbServicos_Grupos_Model> DevolveRegistos(int inGrupo, string teCodigo, string teDesignacao, string ficheiro)
        {
            string strCampo = "";
            List<ParametrosSql> list = new List<ParametrosSql>();
            string sb;
            sb = QueryPrincipal(ficheiro);
            // The query file must contain the markers @inGrupo, @teCodigo and @teDesignacao. Each
            // one is replaced by a clause or removed, depending on its argument.
            if (inGrupo > 0)
            {
                strCampo += " AND tbServicos_Grupos.inGrupo = @inGrupo";
                sb = sb.Replace("@inGrupo", strCampo);
                list.Add(new ParametrosSql("inGrupo", inGrupo.ToString()));
            }
            else
            {
                sb = sb.Replace("@inGrupo", "");
            }

            // Null, empty or whitespace-only text skips this filter. The same rule applies to
            // teDesignacao below.
            if (!string.IsNullOrWhiteSpace(teCodigo))
            {
                strCampo += " AND tbServicos_Grupos.teCodigo like '%' + @teCodigo + '%'";
                sb = sb.Replace("@teCodigo", strCampo);
                list.Add(new ParametrosSql("@teCodigo", teCodigo));
            }
            else
                sb = sb.Replace("@teCodigo", "");

            if (!string.IsNullOrWhiteSpace(teDesignacao))
            {
                strCampo += " AND tbServicos_Grupos.teDesignacao like '%' + @teDesignacao + '%'";
                sb = sb.Replace("@teDesignacao", strCampo);
                list.Add(new ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
                sb = sb.Replace("@teDesignacao", "");

            // One model is built per row of the first result table.
            return coneccao.GetRegistos(sb, list).Tables[0].AsEnumerable().Select(tabela => new tbServicos_Grupos_Model(tabela)).ToList();
        }
        /// <summary>
        /// Método que vai inserir os dados de novos Grupos de Serviços
        /// </summary>
        /// <param name="servicoGrupo">Modelo do Grupo de Serviços inserir os dados</param>
        /// <returns>Retornar o Código do Grupo de Serviço atribuido ao Serviço</returns>
        public int AdicionaRegisto(tbServicos_Grupos_Model servicoGrupo, out string saiMensagem)
        {
            // The code is computed before the insert and outside the try. An error while reading
            // it throws to the caller instead of filling saiMensagem.
            var codServ = GetMaxInCodigo();
            StringBuilder queryString = new StringBuilder();
            queryString.Append("INSERT INTO tbServicos_Grupos");
            queryString.Append("      (");
            queryString.Append("           [inGrupo]");
            queryString.Append("\t\t    ,[teCodigo]");
            queryString.Append("          ,[teDesignacao]");
            queryString.Append("\t\t    ,[inOrdem]");
            queryString.Append("\t\t)");
            queryString.Append("      VALUES");
            queryString.Append("         (");
            queryString.Append("\t\t        @inGrupo");
            queryString.Append("\t\t       ,@teCodigo");
            queryString.Append("\t\t       ,@teDesignacao");
            queryString.Append("             ,@inOrdem");
            queryString.Append("         )");
            // The previous fragment ends with ")", so EXEC still forms a separate statement even
            // without a space. The procedure runs in the same batch as the INSERT.
            queryString.Append("EXEC WebTrataCamposNulls 'tbServicos_Grupos'");
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inGrupo", codServ));
            parametros.Add(new ParametrosSql("@teCodigo", servicoGrupo.teCodigo));
            parametros.Add(new ParametrosSql("@teDesignacao", servicoGrupo.teDesignacao));
            parametros.Add(new ParametrosSql("@inOrdem", servicoGrupo.inOrdem));
            try
            {
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiMensagem = "OK";
                // Success returns the computed inGrupo. Failure returns 0 with the message
                // prefixed "Erro - ".
                return codServ;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Método que vai alterar os dados de um Grupo de Serviço
        /// </summary>
        /// <param name="model">Grupo de Serviço a atualizar os dados</param>
        /// <returns>true em caso de sucesso</returns>
        public bool AlteraRegisto(tbServicos_Grupos_Model model, out string saiM)
        {
            // The row is chosen by inGrupo, so this method never changes inGrupo itself.
            StringBuilder queryString = new StringBuilder();
            queryString.Append("UPDATE tbServicos_Grupos");
            queryString.Append("\t\t    SET teCodigo = @teCodigo");
            queryString.Append("\t\t    ,teDesignacao = @teDesignacao");
            queryString.Append("\t\t    ,inOrdem = @inOrdem");
            queryString.Append("\t\t    WHERE inGrupo=@inGrupo");
            List<ParametrosSql> parametros = new List<ParametrosSql>() {
                new ParametrosSql("@inGrupo", model.inGrupo),
                new ParametrosSql("@teCodigo", model.teCodigo),
                new ParametrosSql("@teDesignacao", model.teDesignacao),
                new ParametrosSql("@inOrdem", model.inOrdem)
            };
            try
            {
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Método que vai apagar um Grupo de Serviço
        /// </summary>
        /// <param name="inGrupo">Número do Grupo de Serviço</param>
        /// <returns>true em caso de sucesso</returns>
        public bool ApagaRegisto(int inGrupo, out string saiM)
        {
            // Deletes every row whose inGrupo matches the argument.
            StringBuilder queryString = new StringBuilder();
            queryString.Append("DELETE FROM tbServicos_Grupos");
            queryString.Append("\t\t    WHERE inGrupo=@inGrupo");
            List<ParametrosSql> parametros = new List<ParametrosSql>() { new ParametrosSql("@inGrupo", inGrupo) };
            try
            {
                coneccao.SetExecuta(queryString.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Next group code is the current maximum plus one, and 1 on an empty table. For example, a
        /// maximum of 7 gives 8. int.Parse throws if the returned text is not an integer.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inGrupo),0) from tbServicos_Grupos")) + 1;
        }

        #endregion
    }
}
