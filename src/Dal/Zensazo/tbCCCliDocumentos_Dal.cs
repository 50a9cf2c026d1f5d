/*
 * Reads and updates tbCCCliDocumentos rows and their lock state through one Connection built from
 * the bd string. Three list methods load a SQL template from a file, replace its @teCodigo
 * placeholder with a filter fragment or nothing, run it, and map each row of the first returned
 * table into tbCCCliDocumentos_Model. Two of those list methods then execute
 * SPtbCCCliDocumentosLock for the same code. ValidaDocumentoBloqueado reads tbCCCliDocumentosLock,
 * while DesbloqueiaDocumento and AlteraRegisto run SPtbCCCliDocumentosUnLock. Most methods catch
 * every exception and return an empty list, false or -1 instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCCCliDocumentos_Dal
    {
        /// <summary>
        /// Shared by every method of this instance; set once in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbCCCliDocumentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole file text unchanged. It has no exception handling, and callers invoke
        /// it before their try blocks, so a missing or unreadable file propagates out of the list
        /// methods.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder SQLstringBuilder = new StringBuilder();
            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            SQLstringBuilder.Append(file.ReadToEnd());
            file.Close();
            return SQLstringBuilder.ToString();
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistos(string teCodigo, string ficheiro)
        {
            string pesquisa = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string SQLNoFichero = QueryPrincipal(ficheiro);

            // Null or empty teCodigo removes the placeholder, so the template runs unfiltered.
            if (!string.IsNullOrEmpty(teCodigo))
            {
                pesquisa = "   AND tbCCCliDocumentos.teCodigo = @teCodigo ";
                // Replace swaps every "@teCodigo" in the template for the fragment, which itself
                // contains @teCodigo as a real parameter. For example, "WHERE 1=1 @teCodigo" with
                // teCodigo "FT" becomes "WHERE 1=1    AND tbCCCliDocumentos.teCodigo = @teCodigo",
                // and the parameter carries "FT".
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", pesquisa);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", "");
            }

            try
            {
                // Any failure, including a result with no tables, yields an empty list rather than
                // an exception.
                return coneccao.GetRegistos(SQLNoFichero, parametros).Tables[0].AsEnumerable().Select(tabela => { return new tbCCCliDocumentos_Model(tabela); }).ToList();
            }
            catch (Exception)
            {
                return new List<tbCCCliDocumentos_Model>();
            }
        }

        public bool ValidaDocumentoBloqueado(string codigo)
        {
            string strSQL = " SELECT lock FROM tbCCCliDocumentosLock WHERE teCodigo=@teCodigo";

            try
            {
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                // A null code is sent as an empty string.
                parametros.Add(new Connection.ParametrosSql("@teCodigo", codigo ?? ""));
                DataTable tabela = coneccao.GetRegistos(strSQL, parametros).Tables[0];
                if (tabela.Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // The lock value is parsed from its string form, so "True" or "False" parse. A
                    // DBNull becomes "" and makes bool.Parse throw, which the catch turns into
                    // false.
                    return bool.Parse(tabela.Rows[0].ItemArray[0].ToString());
                }
            }
            catch (Exception) { return false; }
        }

        public bool DesbloqueiaDocumento(string codigo)
        {
            bool retorno = false;
            try
            {
                string strSQL = " EXEC SPtbCCCliDocumentosUnLock @teCodigo";
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                parametros.Add(new Connection.ParametrosSql("@teCodigo", codigo));
                // True means only that SetExecuta returned without throwing, not that any lock
                // existed to remove.
                coneccao.SetExecuta(strSQL, parametros);
                retorno = true;
            }
            catch (Exception) { }

            return retorno;
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistosNumeradores(string teCodigo, string ficheiro)
        {
            string pesquisa = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string SQLNoFichero = QueryPrincipal(ficheiro);

            if (!string.IsNullOrEmpty(teCodigo))
            {
                pesquisa = "   AND tbCCCliDocumentos.teCodigo = @teCodigo ";
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", pesquisa);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", "");
            }

            try
            {
                // The query runs before the lock procedure. If the lock call throws, the rows
                // already read are discarded and an empty list is returned.
                DataSet lista = coneccao.GetRegistos(SQLNoFichero, parametros);
                List<Connection.ParametrosSql> parametrosLock = new List<Connection.ParametrosSql>();
                // With no code, the lock procedure is still called, with an empty string.
                parametrosLock.Add(new Connection.ParametrosSql("@teCodigo", teCodigo ?? ""));
                coneccao.SetExecuta("EXEC SPtbCCCliDocumentosLock @teCodigo", parametrosLock);

                return lista.Tables[0].AsEnumerable().Select(tabela => { return new tbCCCliDocumentos_Model(tabela); }).ToList();
            }
            catch (Exception)
            {
                return new List<tbCCCliDocumentos_Model>();
            }
        }

        public List<tbCCCliDocumentos_Model> DevolveRegistosIntegracaoInterna(string teCodigo, string ficheiro)
        {
            string pesquisa = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string SQLNoFichero = QueryPrincipal(ficheiro);

            if (!string.IsNullOrEmpty(teCodigo))
            {
                // The filter uses teIntegracao_Interna_Documentos instead of teCodigo, while the
                // placeholder replaced is still the text @teCodigo.
                pesquisa = pesquisa + "  AND tbCCCliDocumentos.teIntegracao_Interna_Documentos like @teIntegracao";
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", pesquisa);
                // The LIKE pattern is "%;" + code + "%". Code "FT" gives "%;FT%", which matches
                // any value containing ";FT", including ";FTX".
                parametros.Add(new Connection.ParametrosSql("@teIntegracao", "%;" + teCodigo + "%"));
            }
            else
            {
                SQLNoFichero = SQLNoFichero.Replace("@teCodigo", "");
            }

            try
            {
                DataSet lista = coneccao.GetRegistos(SQLNoFichero, parametros);
                List<Connection.ParametrosSql> parametrosLock = new List<Connection.ParametrosSql>();
                parametrosLock.Add(new Connection.ParametrosSql("@teCodigo", teCodigo ?? ""));
                // The lock procedure receives the searched code even though the rows were matched
                // through the integration column.
                coneccao.SetExecuta("EXEC SPtbCCCliDocumentosLock @teCodigo", parametrosLock);

                return lista.Tables[0].AsEnumerable().Select(tabela => { return new tbCCCliDocumentos_Model(tabela); }).ToList();
            }
            catch (Exception)
            {
                return new List<tbCCCliDocumentos_Model>();
            }
        }

        public List<string> GetTiposDocumentoPorNivel(int nivel)
        {
            // The base filter excludes empty codes, and each level adds its own conditions.
            string strSQL = "SELECT teCodigo FROM tbCCCliDocumentos (nolock) WHERE teCodigo != '' ";

            // A nivel other than 1, 2 or 3 adds no filter, so every row with a non-empty teCodigo
            // is returned.
            switch (nivel)
            {
                case 1:
                    // Level 1 requires loComercial and excludes byProcesso 3 to 7. Levels 2 and 3
                    // instead require byProcesso 4 and differ only in loInvisivel, which is 0 for
                    // level 2 and 1 for level 3.
                    strSQL += " AND loComercial = 1";
                    strSQL += " AND (ISNULL(tePerfis,'') = '' OR ISNULL(tePerfis,'') NOT LIKE '%;3;%')";
                    strSQL += " AND (byAmbito = 1 OR byAmbito = 3)";
                    strSQL += " AND NOT(loRequisicoes_Movimenta = 1 AND loStock_Movimenta = 0 AND byProcesso = 0)";
                    strSQL += " AND byProcesso NOT IN(3,4,5,6,7)";
                    break;
                case 2:
                    strSQL += " AND loLiquidacao = 0 AND loLetra = 0 AND loConta_Corrente = 0 AND loInvisivel = 0 ";
                    strSQL += " AND(ISNULL(tePerfis, '') = '' OR tePerfis NOT LIKE '%;3;%')";
                    strSQL += " AND(byAmbito = 1 OR byAmbito = 3)";
                    strSQL += " AND(teDocumento_Fiscal NOT IN('VD', 'TV', 'TD'))";
                    strSQL += " AND NOT(loRequisicoes_Movimenta = 1 AND loStock_Movimenta = 0 AND byProcesso = 0)";
                    strSQL += " AND byProcesso = 4";
                    break;
                case 3:
                    strSQL += " AND loLiquidacao = 0";
                    strSQL += " AND loLetra = 0";
                    strSQL += " AND loConta_Corrente = 0";
                    strSQL += " AND loInvisivel = 1";
                    strSQL += " AND (ISNULL(tePerfis,'') = '' OR ISNULL(tePerfis,'') NOT LIKE '%;3;%')";
                    strSQL += " AND (byAmbito IN(1,3))";
                    strSQL += " AND(teDocumento_Fiscal NOT IN('VD', 'TV', 'TD'))";
                    strSQL += " AND NOT(loRequisicoes_Movimenta = 1 AND loStock_Movimenta = 0 AND byProcesso = 0)";
                    strSQL += " AND byProcesso = 4";
                    break;
            }

            strSQL += " ORDER BY inOrdem ASC";

            // This method has no try block, so database errors reach the caller.
            return coneccao.GetRegistos(strSQL).Tables[0].AsEnumerable().Select(dataRow => dataRow.Field<string>("teCodigo")).ToList();
        }

        public int DevolveNivelDocumento_PorCodigo(string teCodigo)
        {
            string strSQL = "SELECT byTipo FROM tbCCCliDocumentos WHERE teCodigo=@teCodigo";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));

            try
            {
                // First throws when no row matches, and Convert.ToInt32 throws on DBNull. Both
                // cases return -1, so -1 stands for both unknown code and missing byTipo.
                return Convert.ToInt32(coneccao.GetRegistos(strSQL, parametros).Tables[0].AsEnumerable().Select(dataRow => dataRow["byTipo"]).First());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #region Altera Regitos
        public bool AlteraRegisto(tbCCCliDocumentos_Model modelo, out string saiMensagem)
        {
            saiMensagem = "";
            bool retorno = false;

            try
            {
                // The update and the unlock run as one batch that shares the @teCodigo parameter,
                // so a successful save also releases the lock taken by the list methods.
                string strSQL = "UPDATE tbCCCliDocumentos SET inNumerador = @inNumerador, teNumExterno = @teNumExterno, teFiliais_Numeradores = @teFiliais_Numeradores WHERE teCodigo = @teCodigo; EXEC SPtbCCCliDocumentosUnLock @teCodigo";

                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                // The numerator is passed as its string form, like the other parameters.
                parametros.Add(new Connection.ParametrosSql("@inNumerador", modelo.inNumerador.ToString()));
                parametros.Add(new Connection.ParametrosSql("@teNumExterno", modelo.teNumExterno));
                parametros.Add(new Connection.ParametrosSql("@teFiliais_Numeradores", modelo.teFiliais_Numeradores));
                parametros.Add(new Connection.ParametrosSql("@teCodigo", modelo.teCodigo));

                coneccao.SetExecuta(strSQL, parametros);
                // Reached only if SetExecuta did not throw. The message is then "OK"; on failure
                // it is "Erro - " followed by the exception text, and the method returns false.
                retorno = true;

                saiMensagem = "OK";
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
            }

            return retorno;
        }
        #endregion
    }
}
