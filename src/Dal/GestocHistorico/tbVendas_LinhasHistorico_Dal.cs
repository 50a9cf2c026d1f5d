/*
 * Copies a list of tbVendas_LinhasHistorico_Model records into the tbVendas_Linhas table, one
 * INSERT per record, through a Connection built once from the bd string. AdicionaRegisto walks the
 * list in order and builds a fresh set of 71 named parameters for each record, matching the
 * statement's placeholders, then runs it with SetExecuta. The first insert that throws stops the
 * loop and returns false with the exception message, and rows already sent for earlier records
 * stay as they are. QueryPrincipal is not on that path: it returns the whole text of a file for
 * use as a query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.IO;

namespace Dal.GestocHistorico
{
    using Model = global::Model.GestocHistorico;
    /// <summary> 
    /// DAL for dbo.tbVendas_LinhasHistorico
    /// </summary>
    public class tbVendas_LinhasHistorico_Dal
    {
        /// <summary>
        /// The Connection every insert in AdicionaRegisto goes through.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// bd goes straight to Connection; the class keeps no other state, so the same instance can
        /// be handed several lists in turn.
        /// </summary>
        public tbVendas_LinhasHistorico_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the entire contents of the file at path ficheiro unchanged; nothing in the text
        /// is parameterised or checked before it is returned.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder strSelect = new StringBuilder();
            // StreamReader detects the encoding from a byte order mark if there is one and
            // otherwise reads UTF-8. A relative path resolves against the process's current
            // directory. A missing file throws from this constructor, and the exception reaches
            // the caller.
            StreamReader f = new StreamReader(ficheiro);
            strSelect.Append(f.ReadToEnd());
            f.Close();

            // The StringBuilder adds nothing to the text, so the result is exactly what ReadToEnd
            // returned.
            return strSelect.ToString();
        }

        /// <summary>
        /// Insere cada registo da lista na tabela tbVendas_Linhas
        /// </summary>
        /// <param name="modelo">Lista do model tbVendas_LinhasHistorico_Model</param>
        /// <param name="saiMensagem">"OK" ou a mensagem de erro</param>
        /// <returns>true se todos os registos foram inseridos</returns>
        public bool AdicionaRegisto(List<Model.tbVendas_LinhasHistorico_Model> modelo, out string saiMensagem)
        {
            // Rebuilt with the same text on every iteration; only the parameter values differ
            // between records.
            string strInsert = string.Empty;
            // Set before the loop, so an empty list returns true with "OK" without touching the
            // database. A null list throws from the foreach below instead of returning false.
            saiMensagem = "OK";

            // Records go in list order, and nothing here checks for duplicates, so two equal
            // records in the list become two rows.
            foreach (Model.tbVendas_LinhasHistorico_Model registo in modelo)
            {
                // The column list and the VALUES placeholders are matched by position, 71 of each.
                // Adding, removing or moving an entry in one list but not the other shifts every
                // later value into the wrong column or makes the statement fail. The placeholder
                // names must also match the parameters added below.
                strInsert = " INSERT INTO tbVendas_Linhas " +
                             "   (         " +
                             "        inCodigo_Alteracao," +
                             "        inCodigo," +
                             "        inEntidade," +
                             "          dhData," +
                             "          inNumero_Linha," +
                             "          teDocumento_Tipo," +
                             "         inDocumento_Numero," +
                             "       inArtigo," +
                             "        teArtigo_Codigo," +
                             "         teReferencia," +
                             "        teDescricao," +
                             "         byArmazem," +
                             "       teUnidade," +
                             "       nuQuantidade," +
                             "        nuIva_Taxa," +
                             "          teComplementar_Referencia," +
                             "       teComplementar_Marca," +
                             "       loStock," +
                             "         byOperador," +
                             "          dhData_Hora," +
                             "         teProcesso," +
                             "          byFilial," +
                             "        teReferencia_Fornecedor," +
                             "         dhData_Execucao," +
                             "          loGuia_Entrada," +
                             "          loGuia_Saida," +
                             "          loDocumento_Entrada," +
                             "          loDocumento_Saida," +
                             "          loEncomenda_Entrada," +
                             "          loEncomenda_Saida," +
                             "          loServico_Interno," +
                             "          loServico_Externo," +
                             "          loSeparados," +
                             "          loNumero_Serie," +
                             "          loMovimentou_Stock," +
                             "          loIntegrado," +
                             "          loComprado," +
                             "          loGenerico," +
                             "          nuLargura," +
                             "          nuAltura," +
                             "          moPreco_Unitario_Bruto," +
                             "          moPreco_Unitario_Liquido," +
                             "          moIva_Unitario_Valor," +
                             "          moIva_Total_Valor," +
                             "          moPreco_Total_Bruto," +
                             "          moPreco_Total_Descontado," +
                             "          moPreco_Total_Liquido," +
                             "         nuDesconto_Linha_Primeiro_Percentagem ," +
                             "      nuDesconto_Linha_Segundo_Percentagem ," +
                             "      nuDesconto_Linha_Terceiro_Percentagem ," +
                             "      nuDesconto_Linha_Quarto_Percentagem ," +
                             "      nuDesconto_Linha_Quinto_Percentagem ," +
                             "      nuDesconto_Linha_Percentagem ," +
                             "      moDesconto_Linha_Unitario_Valor ," +
                             "      moDesconto_Linha_Total_Valor ," +
                             "      nuDesconto_Comercial_Percentagem ," +
                             "      moDesconto_Comercial_Unitario_Valor ," +
                             "      moDesconto_Comercial_Total_Valor ," +
                             "      moDesconto_Unitario_Valor ," +
                             "      moDesconto_Total_Valor ," +
                             "      nuDesconto_Percentagem," +
                             "       inCentro," +
                             "       inMotivo_Isencao," +
                             "       moPreco_Unitario_Descontado," +
                             "       teGuia_Tipo," +
                             "       inGuia_Codigo," +
                             "       inGuia_Numero," +
                             "       tePosicao," +
                             "       teEncomenda_Tipo," +
                             "       inEncomenda_Codigo," +
                             "       inEncomenda_Numero" +
                             "    )" +
                             " VALUES" +
                             "  ( " +
                             "        @inCodigo_Alteracao," +
                             "        @inCodigo," +
                             "        @inEntidade," +
                             "          @dhData," +
                             "          @inNumero_Linha," +
                             "          @teDocumento_Tipo," +
                             "         @inDocumento_Numero," +
                             "       @inArtigo," +
                             "        @teArtigo_Codigo," +
                             "         @teReferencia," +
                             "        @teDescricao," +
                             "         @byArmazem," +
                             "       @teUnidade," +
                             "       @nuQuantidade," +
                             "        @nuIva_Taxa," +
                             "          @teComplementar_Referencia," +
                             "       @teComplementar_Marca," +
                             "       @loStock," +
                             "         @byOperador," +
                             "          @dhData_Hora," +
                             "         @teProcesso," +
                             "          @byFilial," +
                             "        @teReferencia_Fornecedor," +
                             "         @dhData_Execucao," +
                             "          @loGuia_Entrada," +
                             "          @loGuia_Saida," +
                             "          @loDocumento_Entrada," +
                             "          @loDocumento_Saida," +
                             "          @loEncomenda_Entrada," +
                             "          @loEncomenda_Saida," +
                             "          @loServico_Interno," +
                             "          @loServico_Externo," +
                             "          @loSeparados," +
                             "          @loNumero_Serie," +
                             "          @loMovimentou_Stock," +
                             "          @loIntegrado," +
                             "          @loComprado," +
                             "          @loGenerico," +
                             "          @nuLargura," +
                             "          @nuAltura," +
                             "          @moPreco_Unitario_Bruto," +
                             "          @moPreco_Unitario_Liquido," +
                             "          @moIva_Unitario_Valor," +
                             "          @moIva_Total_Valor," +
                             "          @moPreco_Total_Bruto," +
                             "          @moPreco_Total_Descontado," +
                             "          @moPreco_Total_Liquido," +
                             "          @nuDesconto_Linha_Primeiro_Percentagem ," +
                             "       @nuDesconto_Linha_Segundo_Percentagem ," +
                             "       @nuDesconto_Linha_Terceiro_Percentagem ," +
                             "       @nuDesconto_Linha_Quarto_Percentagem ," +
                             "       @nuDesconto_Linha_Quinto_Percentagem ," +
                             "       @nuDesconto_Linha_Percentagem ," +
                             "       @moDesconto_Linha_Unitario_Valor ," +
                             "       @moDesconto_Linha_Total_Valor ," +
                             "       @nuDesconto_Comercial_Percentagem ," +
                             "       @moDesconto_Comercial_Unitario_Valor ," +
                             "       @moDesconto_Comercial_Total_Valor ," +
                             "       @moDesconto_Unitario_Valor ," +
                             "       @moDesconto_Total_Valor ," +
                             "       @nuDesconto_Percentagem," +
                             "        @inCentro," +
                             "        @inMotivo_Isencao," +
                             "        @moPreco_Unitario_Descontado," +
                             "        @teGuia_Tipo," +
                             "        @inGuia_Codigo," +
                             "        @inGuia_Numero," +
                             "        @tePosicao," +
                             "        @teEncomenda_Tipo," +
                             "        @inEncomenda_Codigo," +
                             "        @inEncomenda_Numero" +
                             "    )";

                // A new list for each record, so no value from one record can carry over into the
                // next insert.
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                // Values go as they sit on the model; only the three date fields are turned into
                // text first.
                parametros.Add(new Connection.ParametrosSql("@inCodigo_Alteracao", registo.inCodigo_Alteracao));
                parametros.Add(new Connection.ParametrosSql("@inCodigo", registo.inCodigo));
                parametros.Add(new Connection.ParametrosSql("@inEntidade", registo.inEntidade));
                // dhData, dhData_Hora and dhData_Execucao are each sent as text in yyyy-MM-dd
                // HH:mm:ss form: 24-hour clock, whole seconds, fractions of a second dropped. In a
                // .NET custom format the ':' is the current culture's time separator.
                parametros.Add(new Connection.ParametrosSql("@dhData", registo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                // The line number is taken from the record as given; this method assigns no
                // numbers and no keys of its own.
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", registo.inNumero_Linha));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", registo.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", registo.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@inArtigo", registo.inArtigo));
                parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", registo.teArtigo_Codigo));
                parametros.Add(new Connection.ParametrosSql("@teReferencia", registo.teReferencia));
                parametros.Add(new Connection.ParametrosSql("@teDescricao", registo.teDescricao));
                parametros.Add(new Connection.ParametrosSql("@byArmazem", registo.byArmazem));
                parametros.Add(new Connection.ParametrosSql("@teUnidade", registo.teUnidade));
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", registo.nuQuantidade));
                parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", registo.nuIva_Taxa));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", registo.teComplementar_Referencia));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", registo.teComplementar_Marca));
                parametros.Add(new Connection.ParametrosSql("@loStock", registo.loStock));
                parametros.Add(new Connection.ParametrosSql("@byOperador", registo.byOperador));
                // Same text format as dhData, so a change to one date format should be made to all
                // three.
                parametros.Add(new Connection.ParametrosSql("@dhData_Hora", registo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@teProcesso", registo.teProcesso));
                parametros.Add(new Connection.ParametrosSql("@byFilial", registo.byFilial));
                parametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", registo.teReferencia_Fornecedor));
                // Third date field, formatted like the other two.
                parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", registo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", registo.loGuia_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", registo.loGuia_Saida));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", registo.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", registo.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", registo.loEncomenda_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", registo.loEncomenda_Saida));
                parametros.Add(new Connection.ParametrosSql("@loServico_Interno", registo.loServico_Interno));
                parametros.Add(new Connection.ParametrosSql("@loServico_Externo", registo.loServico_Externo));
                parametros.Add(new Connection.ParametrosSql("@loSeparados", registo.loSeparados));
                parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", registo.loNumero_Serie));
                parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", registo.loMovimentou_Stock));
                parametros.Add(new Connection.ParametrosSql("@loIntegrado", registo.loIntegrado));
                parametros.Add(new Connection.ParametrosSql("@loComprado", registo.loComprado));
                parametros.Add(new Connection.ParametrosSql("@loGenerico", registo.loGenerico));
                parametros.Add(new Connection.ParametrosSql("@nuLargura", registo.nuLargura));
                parametros.Add(new Connection.ParametrosSql("@nuAltura", registo.nuAltura));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", registo.moPreco_Unitario_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", registo.moPreco_Unitario_Liquido));
                parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", registo.moIva_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", registo.moIva_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", registo.moPreco_Total_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", registo.moPreco_Total_Descontado));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", registo.moPreco_Total_Liquido));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", registo.nuDesconto_Linha_Primeiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", registo.nuDesconto_Linha_Segundo_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", registo.nuDesconto_Linha_Terceiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", registo.nuDesconto_Linha_Quarto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", registo.nuDesconto_Linha_Quinto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", registo.nuDesconto_Linha_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", registo.moDesconto_Linha_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", registo.moDesconto_Linha_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", registo.nuDesconto_Comercial_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", registo.moDesconto_Comercial_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", registo.moDesconto_Comercial_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", registo.moDesconto_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", registo.moDesconto_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", registo.nuDesconto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@inCentro", registo.inCentro));
                parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", registo.inMotivo_Isencao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", registo.moPreco_Unitario_Descontado));
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", registo.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", registo.inGuia_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", registo.inGuia_Numero));
                parametros.Add(new Connection.ParametrosSql("@tePosicao", registo.tePosicao));
                parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", registo.teEncomenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", registo.inEncomenda_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", registo.inEncomenda_Numero));

                // Only the database call is inside the try. A failure while building the
                // parameters, such as a null record in the list, is not caught here and reaches
                // the caller instead of becoming a false return.
                try
                {
                    // Each record is sent in its own SetExecuta call, with the same statement text
                    // and that record's parameters.
                    coneccao.SetExecuta(strInsert, parametros);
                }
                catch (Exception ex)
                {
                    // The message is the bare exception text, without the "Erro - " prefix that
                    // tbWeb_DConteudoIncidencias_Dal uses, and it does not say which record
                    // failed.
                    saiMensagem = ex.Message;
                    // Returning here skips every remaining record; nothing is retried, and this
                    // method does nothing to remove rows inserted for earlier records.
                    return false;
                }
            }

            // Reached only when every record's insert completed without throwing, which includes
            // the empty list; saiMensagem is still "OK" from before the loop.
            return true;
        }
    }
}
