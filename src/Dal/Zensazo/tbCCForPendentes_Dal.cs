/*
 * Reads and writes rows of tbCCForPendentes through one Connection built from the database name
 * given to the constructor. Listing loads a SQL template from a file. It then replaces the tokens
 * @byFilial, @byTipo, @teDocTipo, @dataInicio, @dataFim and @paginado with either a filter clause
 * plus its bound parameter or an empty string, and appends ordering and optional paging. Each
 * returned row becomes a model. Inserting binds every model field as a named parameter and reports
 * the outcome as a bool plus message instead of throwing. GetMaxInCodigo supplies the next inOrdem
 * value, one above the current maximum.
 */
#region USING.......................
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Gestoc;
#endregion

namespace Dal.Zensazo
{
    public class tbCCForPendentes_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every query and command of this instance.
        /// </summary>
        private Connection coneccao;
        #region CONSTRUTOR..................
        public tbCCForPendentes_Dal(string bd)
        { coneccao = new Connection(bd); }
        #endregion

        #region LER FICHEIRO DAS QUERYS....
        /// <summary>
        /// Returns the whole file as the SQL template. The file must hold the tokens that
        /// DevolveRegistos replaces. A missing or unreadable file throws from StreamReader straight
        /// to the caller.
        /// </summary>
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
        /// Devolve registos de acordo com os parametros
        /// </summary>
        /// <param name="byTipo"> 0- Todos 1- Email 2- Impressora 3-Email/Impressora sem envio </param>
        public List<tbCCForPendentes_Model> DevolveRegistos(int byTipo, List<string> tiposDoc, DateTime? dataInicio, DateTime? dataFim, int idFilial, int? pagina, int? numeroRegistos, string ficheiro)
        {
            #region variaveis
            string varSql = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            //Inicializa variavel com o codigo SQL
            string varFinal = QueryPrincipal(ficheiro);
            #endregion

            #region Verifica se veio com "Idfilial"
            // An idFilial of zero or below means no branch filter. The token is still removed so
            // that it does not stay in the SQL text.
            if (idFilial > 0)
            {
                varSql = "   AND tbCCForPendentes.byFilial = @byFilial ";
                // The inserted clause reuses the token text as its parameter name. This works
                // because Replace makes a single pass and does not rescan the text it inserted.
                varFinal = varFinal.Replace("@byFilial", varSql);
                parametros.Add(new Connection.ParametrosSql("@byFilial", idFilial));
            }
            else
            {
                varFinal = varFinal.Replace("@byFilial", "");
            }
            #endregion

            #region verifica o byTipo = 0-Todos 1-Email 2-Impressora 3-Email/Impressora sem envio
            // Per the summary, 0 means all types. Any value of 0 or below drops the filter.
            if (byTipo > 0)
            {
                varSql = "   AND tbCCForPendentes.byTipo = @byTipo ";
                varFinal = varFinal.Replace("@byTipo", varSql);
                parametros.Add(new Connection.ParametrosSql("@byTipo", byTipo));
            }
            else
            {
                varFinal = varFinal.Replace("@byTipo", "");
            }
            #endregion

            #region verifica "Tipos de Documentos"
            // tiposDoc must not be null, because Any() would throw. An empty list means no
            // document-type filter.
            if (tiposDoc.Any())
            {
                varSql = @" AND tbCCForPendentes.teDocTipo IN (";
                StringBuilder Tipos = new StringBuilder();
                Tipos.Append(varSql);
                int indice = 0;
                foreach (var item in tiposDoc)
                {
                    // Each value gets its own numbered parameter, so the values are bound rather
                    // than pasted into the SQL. For example, ["FT","NC"] builds " AND
                    // tbCCForPendentes.teDocTipo IN (@tipoDoc0,@tipoDoc1,".
                    string nomeParametro = "@tipoDoc" + indice;
                    Tipos.Append(string.Format("{0},", nomeParametro));
                    parametros.Add(new Connection.ParametrosSql(nomeParametro, item));
                    indice++;
                }
                varSql = Tipos.ToString();
                // Cuts the trailing comma left by the loop and closes the list, giving
                // "(@tipoDoc0,@tipoDoc1) ".
                varSql = varSql.Substring(0, varSql.Length - 1) + ") ";
                varFinal = varFinal.Replace("@teDocTipo", varSql);
            }
            else
            {
                varFinal = varFinal.Replace("@teDocTipo", "");
            }
            #endregion

            #region verifica as "datas"
            // DateTime.MinValue is treated the same as null, so neither adds a lower date bound.
            if (dataInicio!=null && dataInicio!=DateTime.MinValue)
            {
                varSql = "   AND tbCCForPendentes.dhDatEmissao >= @dataInicio ";
                varFinal = varFinal.Replace("@dataInicio", varSql);
                parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
            }
            else
            {
                varFinal = varFinal.Replace("@dataInicio", "");
            }
            // Same rule for the upper bound. Both bounds are inclusive, so a row whose emission
            // time equals dataFim is kept.
            if (dataFim != null && dataFim != DateTime.MinValue)
            {
                varSql = "   AND tbCCForPendentes.dhDatEmissao <= @dataFim ";
                varFinal = varFinal.Replace("@dataFim", varSql);
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                varFinal = varFinal.Replace("@dataFim", "");
            }
            #endregion

            #region ORDENACAO
            // Appended after the template, so the template text must end where an ORDER BY can
            // follow. The ordering is also needed by the OFFSET/FETCH clause added below.
            varFinal += " ORDER BY tbCCForPendentes.dhData_Execucao DESC";
            #endregion

            #region verifica se "Usa paginacao"
            // Paging applies only when both values are present and positive. pagina is 1-based.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                // Example: pagina 3 with numeroRegistos 20 becomes page index 2, so the offset is
                // 40 and rows 41 to 60 are returned.
                int totalRegistos = pagina.Value * numeroRegistos.Value;

                varFinal += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", totalRegistos, numeroRegistos);
                // COUNT(*) OVER() counts all filtered rows before OFFSET/FETCH trims them, so each
                // returned row carries the full total. Without paging, the constant "0 Total"
                // keeps a Total column in the result.
                varFinal = varFinal.Replace("@paginado", @"Total = COUNT(*) OVER()");
            }
            else
            {
                varFinal = varFinal.Replace("@paginado", @"0 Total");
            }
            #endregion

            // Only the first result table is mapped. An empty result gives an empty list.
            return coneccao.GetRegistos(varFinal, parametros).Tables[0].AsEnumerable()
               .Select(
                   tabela => new tbCCForPendentes_Model(tabela)
                   ).ToList();


        }
        #endregion

        /// <summary>
        /// The column list and the VALUES list below must stay in the same order and match the
        /// parameters added later. inOrdem comes from the model and is not generated here.
        /// </summary>
        public bool AdicionaRegisto(tbCCForPendentes_Model model, out string saiMensagem)
        {
            #region QUERY SQL
            StringBuilder varSql = new StringBuilder();
            varSql.Append(" INSERT INTO tbCCForPendentes");
            varSql.Append(" (");
            varSql.Append("          teDocTipo");
            varSql.Append("          ,inDocNumero");
            varSql.Append(" 		    ,teDocNumExterno");
            varSql.Append(" 		    ,teConta");
            varSql.Append(" 		    ,bySeccao");
            varSql.Append(" 		    ,dhDatEmissao");
            varSql.Append(" 		    ,dhDatVencimento");
            varSql.Append(" 		    ,inFornecedor");
            varSql.Append(" 		    ,teDescricao");
            varSql.Append(" 		    ,moValor");
            varSql.Append(" 		    ,moLiquido");
            varSql.Append(" 		    ,moPendente");
            varSql.Append(" 		    ,inOrdem");
            varSql.Append(" 		    ,teDocumentos_Liquidacao");
            varSql.Append(" 		    ,loLetras");
            varSql.Append(" 		    ,moPago");
            varSql.Append(" 		    ,loSeleccionado");
            varSql.Append(" 		    ,byFilial");
            varSql.Append(" 		    ,dhData_Execucao");
            varSql.Append(" 		    ,loPredatados");
            varSql.Append(" 		    ,byTipo");
            varSql.Append(" 		    ,inMoeda");
            varSql.Append(" 		    ,nuCambio");
            varSql.Append(" )");
            varSql.Append(" VALUES");
            varSql.Append(" (");
            varSql.Append("          @teDocTipo");
            varSql.Append("          ,@inDocNumero");
            varSql.Append(" 		    ,@teDocNumExterno");
            varSql.Append(" 		    ,@teConta");
            varSql.Append(" 		    ,@bySeccao");
            varSql.Append(" 		    ,@dhDatEmissao");
            varSql.Append(" 		    ,@dhDatVencimento");
            varSql.Append(" 		    ,@inFornecedor");
            varSql.Append(" 		    ,@teDescricao");
            varSql.Append(" 		    ,@moValor");
            varSql.Append(" 		    ,@moLiquido");
            varSql.Append(" 		    ,@moPendente");
            varSql.Append(" 		    ,@inOrdem");
            varSql.Append(" 		    ,@teDocumentos_Liquidacao");
            varSql.Append(" 		    ,@loLetras");
            varSql.Append(" 		    ,@moPago");
            varSql.Append(" 		    ,@loSeleccionado");
            varSql.Append(" 		    ,@byFilial");
            varSql.Append(" 		    ,@dhData_Execucao");
            varSql.Append(" 		    ,@loPredatados");
            varSql.Append(" 		    ,@byTipo");
            varSql.Append(" 		    ,@inMoeda");
            varSql.Append(" 		    ,@nuCambio");
            varSql.Append(" )");

            #endregion
            #region parametros
            // Each parameter name matches a token in the VALUES list. Adding a column requires a
            // change in all three places.
            List<Connection.ParametrosSql> _parametros = new List<Connection.ParametrosSql>();
            _parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
            _parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
            _parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
            _parametros.Add(new Connection.ParametrosSql("@teConta", model.teConta));
            _parametros.Add(new Connection.ParametrosSql("@bySeccao", model.bySeccao));
            _parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
            _parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
            _parametros.Add(new Connection.ParametrosSql("@inFornecedor", model.inFornecedor));
            _parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
            _parametros.Add(new Connection.ParametrosSql("@moValor", model.moValor));
            _parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
            _parametros.Add(new Connection.ParametrosSql("@moPendente", model.moPendente));
            _parametros.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem));
            _parametros.Add(new Connection.ParametrosSql("@teDocumentos_Liquidacao", model.teDocumentos_Liquidacao));
            _parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
            _parametros.Add(new Connection.ParametrosSql("@moPago", model.moPago));
            _parametros.Add(new Connection.ParametrosSql("@loSeleccionado", model.loSeleccionado));
            _parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
            _parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            _parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
            _parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
            _parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
            _parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
            #endregion

            #region Tratamento da chamada da função de execução sql
            try
            {
                coneccao.SetExecuta(varSql.ToString(), _parametros);
                // On success the message is "OK". Any exception from the execution is caught and
                // turned into "Erro - " plus its message, with false returned.
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// ISNULL turns the MAX of an empty table into 0, so the first value is 1. A current
        /// maximum of 57 gives 58. int.Parse throws if the returned text is not an integer.
        /// </summary>
        public int GetMaxInCodigo()
        {
            #region QUERY SQL
            string SelSql = "SELECT ISNULL(MAX(inOrdem),0) from tbCCForPendentes";
            #endregion
            return int.Parse(coneccao.GetValor(SelSql)) + 1;
        }
    }
}
