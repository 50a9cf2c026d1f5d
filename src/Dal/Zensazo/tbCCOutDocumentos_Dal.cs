/*
 * Lists and updates tbCCOutDocumentos rows through a Connection made from the database name.
 * DevolveRegistos loads a SQL template from a file and replaces the @teCodigo and @teDescricao
 * tokens with equality filters plus bound parameters, or removes them when the argument is null or
 * empty. It then maps each row of the first result table to a model. AlteraRegisto updates the
 * numbering fields of the row matched by teCodigo and reports the outcome as a bool and message
 * instead of throwing.
 */
#region USING.......................
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Model.Gestoc;
using System.Linq;
#endregion

namespace Dal.Zensazo
{
    public class tbCCOutDocumentos_Dal
    {
        private Connection coneccao;
        #region CONSTRUTOR..................
        public tbCCOutDocumentos_Dal(string bd)
        { coneccao = new Connection(bd); }
        #endregion

        #region LER FICHEIRO DAS QUERYS....
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sSql = new StringBuilder();
            using (StreamReader navSql = new StreamReader(ficheiro))
            {
                sSql.Append(navSql.ReadToEnd());
                navSql.Close();
            }
            return sSql.ToString();
        }
        /// <summary>
        /// Devolve Codido e descricao do documento
        /// </summary>
        public List<tbCCOutDocumentos_Model> DevolveRegistos(string teCodigo, string teDescricao, string ficheiro)
        {
            #region variaveis
            string varSql = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            //Inicializa variavel com o codigo SQL
            string varFinal = QueryPrincipal(ficheiro);
            #endregion

            #region Verifica se veio codigo
            // A null or empty code drops the code filter. The token is still removed from the
            // template.
            if (!string.IsNullOrEmpty(teCodigo))
            {
                varSql = "   AND tbCCOutDocumentos.teCodigo = @teCodigo ";
                // The clause reuses the token as its parameter name. This is safe because Replace
                // does not rescan the text it inserted.
                varFinal = varFinal.Replace("@teCodigo", varSql);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                varFinal = varFinal.Replace("@teCodigo", "");
            }
            #endregion

            #region Verifica se veio descricao 
            // Matching is exact equality on teDescricao, not a partial match.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                varSql = "   AND tbCCOutDocumentos.teDescricao = @teDescricao ";
                varFinal = varFinal.Replace("@teDescricao", varSql);
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                varFinal = varFinal.Replace("@teDescricao", "");
            }
            #endregion

            return coneccao.GetRegistos(varFinal, parametros).Tables[0].AsEnumerable()
               .Select(
                   tabela => new tbCCOutDocumentos_Model(tabela)
                   ).ToList();


        }
        #endregion

        #region ALTERA REGISTO
        /// <summary>
        /// Writes only inNumerador, teNumExterno and teFiliais_Numeradores. teCodigo is used only
        /// to pick the row.
        /// </summary>
        public bool AlteraRegisto(tbCCOutDocumentos_Model modelo, out string saiMensagem)
        {
            bool sai = false;
            saiMensagem = "";
            try
            {
                string varSql = "UPDATE tbCCOutDocumentos SET inNumerador = @inNumerador, teNumExterno = @teNumExterno, teFiliais_Numeradores = @teFiliais_Numeradores WHERE teCodigo = @teCodigo";
                List<Connection.ParametrosSql> varParam = new List<Connection.ParametrosSql>();
                // inNumerador is bound as its string form, not as a number.
                varParam.Add(new Connection.ParametrosSql("@inNumerador", modelo.inNumerador.ToString()));
                varParam.Add(new Connection.ParametrosSql("@teNumExterno", modelo.teNumExterno));
                varParam.Add(new Connection.ParametrosSql("@teFiliais_Numeradores", modelo.teFiliais_Numeradores));
                varParam.Add(new Connection.ParametrosSql("@teCodigo", modelo.teCodigo));
                coneccao.SetExecuta(varSql, varParam);
                sai = true;
                saiMensagem = "OK";
            }
            catch (Exception ex)
            {
                // sai stays false, and the message carries "Erro - " plus the exception text.
                saiMensagem = "Erro - " + ex.Message;
            }
            return sai;
        }
        #endregion
    }
}
