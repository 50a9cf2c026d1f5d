/*
 * Reads and writes rows of the tbTerceiros table through a Connection built from the database name
 * passed to the constructor. Listing loads a SQL template from a file and swaps its @inCodigo,
 * @teNome, @teContribuinte and @paginado markers for filter clauses or blanks. It then appends
 * ORDER BY and optional OFFSET paging, and maps each returned row to a tbTerceiros_Model.
 * Inserting first computes the next inCodigo as the current maximum plus one, while updating
 * matches on the model's inCodigo. Errors from either write statement are caught and reported
 * through the out message instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using static Dal.Connection;
using Model.Gestoc;

namespace Dal.Zensazo
{
    public class tbTerceiros_Dal
    {
        /// <summary>
        /// Created once per instance and shared by every query and command this class runs.
        /// </summary>
        private Connection coneccao;
        public tbTerceiros_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        #region Queries
        /// <summary>
        /// Returns the whole text of the file at the given path unchanged. Every filter inserted
        /// below begins with AND, so each marker in the file must sit after an existing WHERE
        /// condition.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var tmp = new StringBuilder();
            var leitura = new StreamReader(ficheiro);
            tmp.Append(leitura.ReadToEnd());
            leitura.Close();
            return tmp.ToString();
        }
        #endregion

        /// <summary>
        /// An id of 0 or less, or a null or empty string, means no filter on that column. Paging
        /// applies only when pagina and numeroRegistos are both positive.
        /// </summary>
        public List<tbTerceiros_Model> DevolveRegistos(int id, string teNome, string teContribuinte,int? pagina, int? numeroRegistos, string ficheiro)
        {
            string filtro = "";
            List<ParametrosSql> parametross = new List<ParametrosSql>();
            string tmp = this.QueryPrincipal(ficheiro);

            #region inCodigo
            if (id > 0)
            {
                filtro = "   AND tbTerceiros.inCodigo = @inCodigo ";
                // The inserted clause itself contains @inCodigo, so after the swap the marker
                // becomes a real SQL parameter, bound by the entry added next.
                tmp = tmp.Replace("@inCodigo", filtro);
                parametross.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                // With no filter the marker is erased and no parameter is added, so the parameter
                // list only ever holds names that appear in the final text.
                tmp = tmp.Replace("@inCodigo", "");
            }
            #endregion

            #region Nome
            if (!string.IsNullOrEmpty(teNome))
            {
                // Percent signs on both sides match the text anywhere in the name, so "abc" finds
                // "xabcx"; the value itself stays a bound parameter.
                filtro = "   AND tbTerceiros.teNome LIKE '%'+@teNome+'%' ";
                tmp = tmp.Replace("@teNome", filtro);
                parametross.Add(new ParametrosSql("@teNome", teNome));
            }
            else
            {
                tmp = tmp.Replace("@teNome", "");
            }
            #endregion

            #region Contribuinte
            if (!string.IsNullOrEmpty(teContribuinte))
            {
                // Same substring match as the name filter, applied to teContribuinte.
                filtro = "   AND tbTerceiros.teContribuinte LIKE '%'+@teContribuinte+'%' ";
                tmp = tmp.Replace("@teContribuinte", filtro);
                parametross.Add(new ParametrosSql("@teContribuinte", teContribuinte));
            }
            else
            {
                tmp = tmp.Replace("@teContribuinte", "");
            }
            #endregion

            // Added after every marker is replaced; the OFFSET clause below depends on it, since
            // SQL Server accepts OFFSET only after ORDER BY.
            tmp += "    ORDER BY tbTerceiros.inCodigo ";

            #region Paginado
            // Both values must be non-null and above zero; otherwise the whole ordered result is
            // returned.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // pagina is 1-based: page 3 with 20 rows becomes 2, giving offset 40 and rows 41
                // to 60.
                pagina -= 1;
                var offset = pagina * numeroRegistos;
                tmp += $" OFFSET {offset} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // COUNT(*) OVER() is evaluated before OFFSET trims the rows, so each returned row
                // carries the full count of matching records.
                tmp = tmp.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                // Without paging the marker still yields a Total column, fixed at 0.
                tmp = tmp.Replace("@paginado", "0 Total");
            }
            #endregion

            // Only the first table of the result is read, and each of its rows becomes one
            // tbTerceiros_Model.
            return this.coneccao.GetRegistos(tmp, parametross).Tables[0].AsEnumerable().Select(tabela =>
                new tbTerceiros_Model(tabela)
            ).ToList<tbTerceiros_Model>();

        }
        /// <summary>
        /// On success it returns the new inCodigo and sets saiMensagem to "OK". If the statement
        /// throws, it returns 0 and sets saiMensagem to "Erro - " plus the exception message.
        /// </summary>
        public int AdicionaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            // Read before the insert and used both as the new row's key and as the return value.
            // It is outside the try block, so a failure here is not turned into a message.
            var maximo = this.GetMaxInCodigo();
            StringBuilder scriptSql = new StringBuilder();
            // Fragments are joined without line breaks, so each one keeps its leading spaces or
            // tabs to keep SQL tokens apart.
            scriptSql.Append("INSERT INTO tbTerceiros");
            scriptSql.Append("      (");
            scriptSql.Append("          inCodigo");
            scriptSql.Append("		    ,teNome");
            scriptSql.Append("		    ,teMorada");
            scriptSql.Append("		    ,teContribuinte");
            scriptSql.Append("		    ,teTelefone");
            scriptSql.Append("		    ,teFax");
            scriptSql.Append("		    ,teMail");
            scriptSql.Append("		    ,teSite");
            scriptSql.Append("		    ,byMoeda");
            scriptSql.Append("		    ,teMoeDescricao");
            scriptSql.Append("		    ,dhDatCriacao");
            scriptSql.Append("		    ,dhDatEntrada");
            scriptSql.Append("		    ,meObservacoes");
            scriptSql.Append("		    ,loSuspenso");
            scriptSql.Append("		    ,teContacto");
            scriptSql.Append("		    ,inLocalidade");
            scriptSql.Append("		    ,inCodigo_Postal");
            scriptSql.Append("		    ,loAlterado");
            scriptSql.Append("		)");
            scriptSql.Append("      VALUES");
            scriptSql.Append("         (");
            scriptSql.Append("		        @inCodigo");
            scriptSql.Append("		       ,@teNome");
            scriptSql.Append("		       ,@teMorada");
            scriptSql.Append("		       ,@teContribuinte");
            scriptSql.Append("		       ,@teTelefone");
            scriptSql.Append("		       ,@teFax");
            scriptSql.Append("		       ,@teMail");
            scriptSql.Append("		       ,@teSite");
            scriptSql.Append("		       ,@byMoeda");
            scriptSql.Append("		       ,@teMoeDescricao");
            scriptSql.Append("		       ,@dhDatCriacao");
            scriptSql.Append("		       ,@dhDatEntrada");
            scriptSql.Append("		       ,@meObservacoes");
            scriptSql.Append("		       ,@loSuspenso");
            scriptSql.Append("		       ,@teContacto");
            scriptSql.Append("		       ,@inLocalidade");
            scriptSql.Append("		       ,@inCodigo_Postal");
            scriptSql.Append("		       ,@loAlterado");
            scriptSql.Append("         )");
            // Runs in the same batch as the INSERT, so both are sent by a single SetExecuta call.
            scriptSql.Append("EXEC WebTrataCamposNulls 'tbTerceiros'");

            // Names here must match the placeholders in the VALUES list one for one.
            List<ParametrosSql> lista = new List<ParametrosSql>() {
                    new ParametrosSql("@inCodigo", maximo.ToString())
                    ,new ParametrosSql("@teNome", modelo.teNome)
                    ,new ParametrosSql("@teMorada", modelo.teMorada)
                    ,new ParametrosSql("@teContribuinte", modelo.teContribuinte)
                    ,new ParametrosSql("@teTelefone", modelo.teTelefone)
                    ,new ParametrosSql("@teFax", modelo.teFax)
                    ,new ParametrosSql("@teMail", modelo.teMail)
                    ,new ParametrosSql("@teSite", modelo.teSite)
                    ,new ParametrosSql("@byMoeda", modelo.byMoeda.ToString())
                    ,new ParametrosSql("@teMoeDescricao", modelo.teMoeDescricao)
                    ,new ParametrosSql("@dhDatCriacao", modelo.dhDatCriacao)
                    ,new ParametrosSql("@dhDatEntrada", modelo.dhDatEntrada)
                    ,new ParametrosSql("@meObservacoes", modelo.meObservacoes)
                    ,new ParametrosSql("@loSuspenso", modelo.loSuspenso)
                    ,new ParametrosSql("@teContacto", modelo.teContacto)
                    ,new ParametrosSql("@inLocalidade", modelo.inLocalidade.ToString())
                    ,new ParametrosSql("@inCodigo_Postal", modelo.inCodigo_Postal.ToString())
                    ,new ParametrosSql("@loAlterado", modelo.loAlterado)
                };
            try
            {
                this.coneccao.SetExecuta(scriptSql.ToString(), lista);
                saiMensagem = "OK";
                return maximo;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every listed column of the row whose inCodigo equals modelo.inCodigo. It
        /// returns true with "OK", or false with "Erro - " and the exception message. No
        /// affected-row count is checked.
        /// </summary>
        public bool AtualizaRegisto(tbTerceiros_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder scriptSql = new StringBuilder();
            scriptSql.Append("UPDATE tbTerceiros");
            scriptSql.Append("      SET");
            scriptSql.Append("		     teNome = @teNome");
            scriptSql.Append("		    ,teMorada = @teMorada");
            scriptSql.Append("          ,teContribuinte = @teContribuinte");
            scriptSql.Append("          ,teTelefone = @teTelefone");
            scriptSql.Append("          ,teFax = @teFax");
            scriptSql.Append("		    ,teMail = @teMail");
            scriptSql.Append("		    ,teSite = @teSite");
            scriptSql.Append("		    ,byMoeda = @byMoeda");
            scriptSql.Append("		    ,teMoeDescricao = @teMoeDescricao");
            scriptSql.Append("		    ,dhDatCriacao = @dhDatCriacao");
            scriptSql.Append("		    ,dhDatEntrada = @dhDatEntrada");
            scriptSql.Append("		    ,meObservacoes = @meObservacoes");
            scriptSql.Append("		    ,loSuspenso = @loSuspenso");
            scriptSql.Append("		    ,teContacto = @teContacto");
            scriptSql.Append("		    ,inLocalidade = @inLocalidade");
            scriptSql.Append("		    ,inCodigo_Postal = @inCodigo_Postal");
            scriptSql.Append("		    ,loAlterado = @loAlterado");
            scriptSql.Append("      WHERE");
            scriptSql.Append("		        inCodigo = @inCodigo");
            // As in the insert, this runs in the same batch right after the UPDATE.
            scriptSql.Append("      EXEC WebTrataCamposNulls 'tbTerceiros'");

            List<ParametrosSql> lista = new List<ParametrosSql>() {
                    new ParametrosSql("@inCodigo", modelo.inCodigo)
                    ,new ParametrosSql("@teNome", modelo.teNome)
                    ,new ParametrosSql("@teMorada", modelo.teMorada)
                    ,new ParametrosSql("@teContribuinte", modelo.teContribuinte)
                    ,new ParametrosSql("@teTelefone", modelo.teTelefone)
                    ,new ParametrosSql("@teFax", modelo.teFax)
                    ,new ParametrosSql("@teMail", modelo.teMail)
                    ,new ParametrosSql("@teSite", modelo.teSite)
                    ,new ParametrosSql("@byMoeda", modelo.byMoeda)
                    ,new ParametrosSql("@teMoeDescricao", modelo.teMoeDescricao)
                    ,new ParametrosSql("@dhDatCriacao", modelo.dhDatCriacao)
                    ,new ParametrosSql("@dhDatEntrada", modelo.dhDatEntrada)
                    ,new ParametrosSql("@meObservacoes", modelo.meObservacoes)
                    ,new ParametrosSql("@loSuspenso", modelo.loSuspenso)
                    ,new ParametrosSql("@teContacto", modelo.teContacto)
                    ,new ParametrosSql("@inLocalidade", modelo.inLocalidade)
                    ,new ParametrosSql("@inCodigo_Postal", modelo.inCodigo_Postal)
                    ,new ParametrosSql("@loAlterado", modelo.loAlterado)
                };
            try
            {
                this.coneccao.SetExecuta(scriptSql.ToString(), lista);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return false;
            }
        }
        private int GetMaxInCodigo()
        {
            // On an empty table MAX gives NULL, which ISNULL turns into 0, so the first code is 1;
            // a current maximum of 57 yields 58.
            return int.Parse(this.coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbTerceiros")) + 1;
        }

    }
}
