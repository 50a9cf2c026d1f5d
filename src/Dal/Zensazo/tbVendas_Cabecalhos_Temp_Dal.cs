/*
 * Stores, changes, lists and deletes header rows of tbVendas_Cabecalhos_Temp, each row mapped to a
 * tbVendas_Cabecalhos_Temp_Model. Every method builds T-SQL text and passes it, with named
 * parameters, to one Connection object created per instance from the constructor's string.
 * Inserting first clears loEnviado on rows with byArmazem = 1, then writes the new row. Its number
 * is either supplied by the model or taken as one above the highest inDocumento_Numero among rows
 * with loAlterado = 0. Listing reads a query template from a file and swaps placeholder tokens in
 * it for optional AND filters before running it. The write methods catch exceptions from running
 * their statement and report them through an out message instead of rethrowing.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Every method works on the single coneccao created in the constructor, so one instance always
    /// targets whatever the constructor's string selected. No other state is kept between calls,
    /// and the public methods can be called in any order.
    /// </summary>
    public class tbVendas_Cabecalhos_Temp_Dal
    {
        /// <summary>
        /// Set only in the constructor and read by every data method; the private setter means
        /// nothing outside this class can point an instance at another database after construction.
        /// </summary>
        private Connection coneccao { get; set; }
        /// <summary>
        /// The bd string is handed straight to Connection, and what it must contain is decided
        /// there; the connection object exists before any statement runs.
        /// </summary>
        public tbVendas_Cabecalhos_Temp_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at path ficheiro, which DevolveRegistos uses as its
        /// query template. The file is read again on every call, so edits to it take effect on the
        /// next query. A relative path resolves against the process's current directory, and a
        /// missing file throws from the StreamReader constructor; DevolveRegistos does not catch
        /// that.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            // The StringBuilder only holds the single ReadToEnd result, so the returned string
            // equals the file content.
            var Query = new StringBuilder();
            var sql = new System.IO.StreamReader(ficheiro);
            Query.Append(sql.ReadToEnd());
            // Close releases the file handle before the text is returned.
            sql.Close();
            return Query.ToString();
        }

        /// <summary>
        ///  Adiciona um registo à tabela
        /// </summary>
        public int AdicionaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, bool trataNulos, out string saiMensagem)
        {
            // Both exits of the try below overwrite this value, and any exception raised before
            // the try propagates out, so a call that returns never carries this text.
            saiMensagem = "tbVendas_Cabecalhos_Temp_Dal.AdicionaRegisto - 0";
            int codigo = 0;
            // A positive number in the model is used as is, with no check against the table; zero
            // or a negative value asks for a generated one. For example, a model with
            // inDocumento_Numero 57 is inserted as 57, while one with 0 gets the maximum plus one
            // from GetMaxInCodigo.
            if (modelo.inDocumento_Numero > 0)
            {
                codigo = modelo.inDocumento_Numero;
            }
            else
            {
                // Called before the try block, so a database or parsing failure here reaches the
                // caller as an exception rather than as a 0 return with an error message.
                codigo = GetMaxInCodigo();
            }
            // The INSERT is built from padded fragments with no line breaks, so the trailing
            // spaces in each fragment are what separate one token from the next. No model value is
            // written into the SQL text; values travel only as parameters.
            var query = new StringBuilder();
            // Column list and VALUES list pair by position: the n-th column receives the n-th
            // placeholder. A column added, removed or moved here must change at the same position
            // in the VALUES block and get a matching parameter entry below.
            query.Append("INSERT INTO tbVendas_Cabecalhos_Temp             ");
            query.Append("(                                           ");
            query.Append("   teDocumento_Tipo                         ");
            query.Append("   ,inDocumento_Numero                      ");
            query.Append("   ,byTipo                                  ");
            query.Append("   ,dhData_Emissao                          ");
            query.Append("   ,dhData_Vencimento                       ");
            query.Append("   ,inEntidade                              ");
            query.Append("   ,teNome                                  ");
            query.Append("   ,teMorada                                ");
            query.Append("   ,teLocalidade                            ");
            query.Append("   ,teCodigo_Postal                         ");
            query.Append("   ,teContribuinte                          ");
            query.Append("   ,inCliente                               ");
            query.Append("   ,byVendedor                              ");
            query.Append("   ,byCondicao_Pagamento                    ");
            query.Append("   ,byOperador                              ");
            query.Append("   ,byMoeda                                 ");
            query.Append("   ,teEncomenda                             ");
            query.Append("   ,teRequisicao                            ");
            query.Append("   ,nuDesconto_Comercial                    ");
            query.Append("   ,moTotal_Mercadoria                      ");
            query.Append("   ,moTotal_Desconto                        ");
            query.Append("   ,moTotal_Descontado                      ");
            query.Append("   ,moTotal_Iva                             ");
            query.Append("   ,moTotal_Liquido                         ");
            query.Append("   ,moTotal_Portes                          ");
            query.Append("   ,moTotal_Iva_Portes                      ");
            query.Append("   ,moTotal_Servicos_Internos               ");
            query.Append("   ,moTotal_Servicos_Externos               ");
            query.Append("   ,meObservacoes                           ");
            query.Append("   ,byExpedicao                             ");
            query.Append("   ,teLocal_Carga                           ");
            query.Append("   ,dhData_Carga                            ");
            query.Append("   ,dhHora_Carga                            ");
            query.Append("   ,teLocal_Descarga                        ");
            query.Append("   ,dhData_Descarga                         ");
            query.Append("   ,dhHora_Descarga                         ");
            query.Append("   ,meMensagem                              ");
            query.Append("   ,loImprime                               ");
            query.Append("   ,meRosto                                 ");
            query.Append("   ,meGarantia                              ");
            query.Append("   ,byRubrica                               ");
            query.Append("   ,loLiquidado                             ");
            query.Append("   ,dhData_Liquidacao                       ");
            query.Append("   ,inTesouraria_Numero                     ");
            query.Append("   ,teAlteracoes                            ");
            query.Append("   ,byFilial                                ");
            query.Append("   ,meTrabalhos_Efectuar                    ");
            query.Append("   ,teProcesso                              ");
            query.Append("   ,teQuilometros                           ");
            query.Append("   ,dhData_Inicio                           ");
            query.Append("   ,dhData_Fim                              ");
            query.Append("   ,teContacto                              ");
            query.Append("   ,teFecho_Tipo                            ");
            query.Append("   ,inFecho_Numero                          ");
            query.Append("   ,byArmazem                               ");
            query.Append("   ,teExpedicao_Descricao                   ");
            query.Append("   ,loStock_Confirmado                      ");
            query.Append("   ,dhData_Execucao                         ");
            query.Append("   ,inProduzido                             ");
            query.Append("   ,loProducao_Terminada                    ");
            query.Append("   ,loTransporte_Imprime                    ");
            query.Append("   ,moRetencao                              ");
            query.Append("   ,moAcerto                                ");
            query.Append("   ,inEstado                                ");
            query.Append("   ,inExportacao                            ");
            query.Append("   ,teParametros_Sinistro                   ");
            query.Append("   ,dhData_Sinistro                         ");
            query.Append("   ,dhHora_Sinistro                         ");
            query.Append("   ,teCausa_Sinistro                        ");
            query.Append("   ,meLocal_Sinistro                        ");
            query.Append("   ,meDescricao_Sinistro                    ");
            query.Append("   ,teLocal_Reparacao                       ");
            query.Append("   ,dhData_Prevista_Reparacao               ");
            query.Append("   ,dhHora_Prevista_Reparacao               ");
            query.Append("   ,teReferencia_Vidro                      ");
            query.Append("   ,moReferencia_Vidro_Valor                ");
            query.Append("   ,moMontagem_Friso_Valor                  ");
            query.Append("   ,moVidro_Origem_Valor                    ");
            query.Append("   ,moAdiantamento                          ");
            query.Append("   ,inCentro                                ");
            query.Append("   ,teResumo                                ");
            query.Append("   ,dhComissoes                             ");
            query.Append("   ,teTelefone                              ");
            query.Append("   ,teTelemovel                             ");
            query.Append("   ,teMail                                  ");
            query.Append("   ,teAssinatura                            ");
            query.Append("   ,inVersao                                ");
            query.Append("   ,teEntidade_Facturacao                   ");
            query.Append("   ,nuCambio                                ");
            query.Append("   ,loMostrar_Mensagem_Outras_Isencoes      ");
            query.Append("   ,teAssinatura_Dados                      ");
            query.Append("   ,teCodigo_Identificacao_AT               ");
            query.Append("   ,inPrecos_Imprimiu                       ");
            query.Append("   ,inAutorizador                           ");
            query.Append("   ,teFuncionarios                          ");
            query.Append("   ,teExportacao_Pagamentos                 ");
            query.Append("   ,loRecepcao                              ");
            query.Append("   ,loEnviado                               ");
            query.Append("   ,inTipo_Servico                          ");
            query.Append("   ,inCanal_Venda                           ");
            query.Append("   ,teReboque_Matricula                     ");
            query.Append("   ,teReboque_Quilometros_Inicial           ");
            query.Append("   ,teReboque_Quilometros_Final             ");
            query.Append("   ,inMotivo_Isencao                        ");
            query.Append("   ,teCodigo_Unico                          ");
            query.Append("   ,inEquipamento                           ");
            query.Append("   ,dhData_Prevista_Entrega                 ");
            query.Append("   ,inMesa                                  ");
            query.Append("   ,loAlterado                              ");
            query.Append(")                                           ");
            // From here the VALUES block repeats the column names prefixed with @, in the same
            // order as the column list above.
            query.Append("VALUES                                      ");
            query.Append("(                                           ");
            // This fragment begins with a tab instead of spaces; either is whitespace to the SQL
            // parser, so the statement is unaffected.
            query.Append("	@teDocumento_Tipo                         ");
            query.Append("   ,@inDocumento_Numero                     ");
            query.Append("   ,@byTipo                                 ");
            query.Append("   ,@dhData_Emissao                         ");
            query.Append("   ,@dhData_Vencimento                      ");
            query.Append("   ,@inEntidade                             ");
            query.Append("   ,@teNome                                 ");
            query.Append("   ,@teMorada                               ");
            query.Append("   ,@teLocalidade                           ");
            query.Append("   ,@teCodigo_Postal                        ");
            query.Append("   ,@teContribuinte                         ");
            query.Append("   ,@inCliente                              ");
            query.Append("   ,@byVendedor                             ");
            query.Append("   ,@byCondicao_Pagamento                   ");
            query.Append("   ,@byOperador                             ");
            query.Append("   ,@byMoeda                                ");
            query.Append("   ,@teEncomenda                            ");
            query.Append("   ,@teRequisicao                           ");
            query.Append("   ,@nuDesconto_Comercial                   ");
            query.Append("   ,@moTotal_Mercadoria                     ");
            query.Append("   ,@moTotal_Desconto                       ");
            query.Append("   ,@moTotal_Descontado                     ");
            query.Append("   ,@moTotal_Iva                            ");
            query.Append("   ,@moTotal_Liquido                        ");
            query.Append("   ,@moTotal_Portes                         ");
            query.Append("   ,@moTotal_Iva_Portes                     ");
            query.Append("   ,@moTotal_Servicos_Internos              ");
            query.Append("   ,@moTotal_Servicos_Externos              ");
            query.Append("   ,@meObservacoes                          ");
            query.Append("   ,@byExpedicao                            ");
            query.Append("   ,@teLocal_Carga                          ");
            query.Append("   ,@dhData_Carga                           ");
            query.Append("   ,@dhHora_Carga                           ");
            query.Append("   ,@teLocal_Descarga                       ");
            query.Append("   ,@dhData_Descarga                        ");
            query.Append("   ,@dhHora_Descarga                        ");
            query.Append("   ,@meMensagem                             ");
            query.Append("   ,@loImprime                              ");
            query.Append("   ,@meRosto                                ");
            query.Append("   ,@meGarantia                             ");
            query.Append("   ,@byRubrica                              ");
            query.Append("   ,@loLiquidado                            ");
            query.Append("   ,@dhData_Liquidacao                      ");
            query.Append("   ,@inTesouraria_Numero                    ");
            query.Append("   ,@teAlteracoes                           ");
            query.Append("   ,@byFilial                               ");
            query.Append("   ,@meTrabalhos_Efectuar                   ");
            query.Append("   ,@teProcesso                             ");
            query.Append("   ,@teQuilometros                          ");
            query.Append("   ,@dhData_Inicio                          ");
            query.Append("   ,@dhData_Fim                             ");
            query.Append("   ,@teContacto                             ");
            query.Append("   ,@teFecho_Tipo                           ");
            query.Append("   ,@inFecho_Numero                         ");
            query.Append("   ,@byArmazem                              ");
            query.Append("   ,@teExpedicao_Descricao                  ");
            query.Append("   ,@loStock_Confirmado                     ");
            query.Append("   ,@dhData_Execucao                        ");
            query.Append("   ,@inProduzido                            ");
            query.Append("   ,@loProducao_Terminada                   ");
            query.Append("   ,@loTransporte_Imprime                   ");
            query.Append("   ,@moRetencao                             ");
            query.Append("   ,@moAcerto                               ");
            query.Append("   ,@inEstado                               ");
            query.Append("   ,@inExportacao                           ");
            query.Append("   ,@teParametros_Sinistro                  ");
            query.Append("   ,@dhData_Sinistro                        ");
            query.Append("   ,@dhHora_Sinistro                        ");
            query.Append("   ,@teCausa_Sinistro                       ");
            query.Append("   ,@meLocal_Sinistro                       ");
            query.Append("   ,@meDescricao_Sinistro                   ");
            query.Append("   ,@teLocal_Reparacao                      ");
            query.Append("   ,@dhData_Prevista_Reparacao              ");
            query.Append("   ,@dhHora_Prevista_Reparacao              ");
            query.Append("   ,@teReferencia_Vidro                     ");
            query.Append("   ,@moReferencia_Vidro_Valor               ");
            query.Append("   ,@moMontagem_Friso_Valor                 ");
            query.Append("   ,@moVidro_Origem_Valor                   ");
            query.Append("   ,@moAdiantamento                         ");
            query.Append("   ,@inCentro                               ");
            query.Append("   ,@teResumo                               ");
            query.Append("   ,@dhComissoes                            ");
            query.Append("   ,@teTelefone                             ");
            query.Append("   ,@teTelemovel                            ");
            query.Append("   ,@teMail                                 ");
            query.Append("   ,@teAssinatura                           ");
            query.Append("   ,@inVersao                               ");
            query.Append("   ,@teEntidade_Facturacao                  ");
            query.Append("   ,@nuCambio                               ");
            query.Append("   ,@loMostrar_Mensagem_Outras_Isencoes     ");
            query.Append("   ,@teAssinatura_Dados                     ");
            query.Append("   ,@teCodigo_Identificacao_AT              ");
            query.Append("   ,@inPrecos_Imprimiu                      ");
            query.Append("   ,@inAutorizador                          ");
            query.Append("   ,@teFuncionarios                         ");
            query.Append("   ,@teExportacao_Pagamentos                ");
            query.Append("   ,@loRecepcao                             ");
            query.Append("   ,@loEnviado                              ");
            query.Append("   ,@inTipo_Servico                         ");
            query.Append("   ,@inCanal_Venda                          ");
            query.Append("   ,@teReboque_Matricula                    ");
            query.Append("   ,@teReboque_Quilometros_Inicial          ");
            query.Append("   ,@teReboque_Quilometros_Final            ");
            query.Append("   ,@inMotivo_Isencao                       ");
            query.Append("   ,@teCodigo_Unico                         ");
            query.Append("   ,@inEquipamento                          ");
            query.Append("   ,@dhData_Prevista_Entrega                ");
            query.Append("   ,@inMesa                                 ");
            query.Append("   ,@loAlterado                             ");
            // This parenthesis ends the INSERT; anything appended after it becomes a further
            // statement in the same command text.
            query.Append(")                                           ");
            ///trata nulos
            if (trataNulos)
            {
                // The leading space keeps EXEC apart from the closing parenthesis already
                // appended.
                query.Append(" EXEC WebTrataCamposNulls 'tbVendas_Cabecalhos_Temp'");
            }

            // Each @name placeholder in the statement has an entry here under the same name, and
            // the list follows the column order. A column added to the INSERT needs its entry
            // added here as well.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            // Uses codigo rather than modelo.inDocumento_Numero, so a generated number is what
            // gets stored and returned; the model object itself is not given that number.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", codigo));
            parametros.Add(new Connection.ParametrosSql("@byTipo", modelo.byTipo));
            // Dates are sent as text in year-month-day hour:minute:second form with a 24-hour
            // clock, for the database to convert. Every DateTime field in this list is formatted
            // the same way, including those left at DateTime.MinValue.
            parametros.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
            parametros.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            parametros.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            parametros.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            parametros.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            parametros.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente));
            parametros.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
            parametros.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento));
            parametros.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
            parametros.Add(new Connection.ParametrosSql("@byMoeda", modelo.byMoeda));
            parametros.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            parametros.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            // Numeric, monetary and boolean fields are passed as their own .NET values, not as
            // text, unlike the dates.
            parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Portes", modelo.moTotal_Portes));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Iva_Portes", modelo.moTotal_Iva_Portes));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Servicos_Internos", modelo.moTotal_Servicos_Internos));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Servicos_Externos", modelo.moTotal_Servicos_Externos));
            parametros.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            parametros.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao));
            parametros.Add(new Connection.ParametrosSql("@teLocal_Carga", modelo.teLocal_Carga));
            parametros.Add(new Connection.ParametrosSql("@dhData_Carga", modelo.dhData_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhHora_Carga", modelo.dhHora_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teLocal_Descarga", modelo.teLocal_Descarga));
            parametros.Add(new Connection.ParametrosSql("@dhData_Descarga", modelo.dhData_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhHora_Descarga", modelo.dhHora_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@meMensagem", modelo.meMensagem));
            parametros.Add(new Connection.ParametrosSql("@loImprime", modelo.loImprime));
            parametros.Add(new Connection.ParametrosSql("@meRosto", modelo.meRosto));
            parametros.Add(new Connection.ParametrosSql("@meGarantia", modelo.meGarantia));
            parametros.Add(new Connection.ParametrosSql("@byRubrica", modelo.byRubrica));
            parametros.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));
            parametros.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@inTesouraria_Numero", modelo.inTesouraria_Numero));
            parametros.Add(new Connection.ParametrosSql("@teAlteracoes", modelo.teAlteracoes));
            parametros.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
            parametros.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            parametros.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            parametros.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            parametros.Add(new Connection.ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            parametros.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
            parametros.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero));
            parametros.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
            parametros.Add(new Connection.ParametrosSql("@teExpedicao_Descricao", modelo.teExpedicao_Descricao));
            parametros.Add(new Connection.ParametrosSql("@loStock_Confirmado", modelo.loStock_Confirmado));
            parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido));
            parametros.Add(new Connection.ParametrosSql("@loProducao_Terminada", modelo.loProducao_Terminada));
            parametros.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
            parametros.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
            parametros.Add(new Connection.ParametrosSql("@moAcerto", modelo.moAcerto));
            parametros.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            parametros.Add(new Connection.ParametrosSql("@inExportacao", modelo.inExportacao));
            parametros.Add(new Connection.ParametrosSql("@teParametros_Sinistro", modelo.teParametros_Sinistro));
            parametros.Add(new Connection.ParametrosSql("@dhData_Sinistro", modelo.dhData_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhHora_Sinistro", modelo.dhHora_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teCausa_Sinistro", modelo.teCausa_Sinistro));
            parametros.Add(new Connection.ParametrosSql("@meLocal_Sinistro", modelo.meLocal_Sinistro));
            parametros.Add(new Connection.ParametrosSql("@meDescricao_Sinistro", modelo.meDescricao_Sinistro));
            parametros.Add(new Connection.ParametrosSql("@teLocal_Reparacao", modelo.teLocal_Reparacao));
            parametros.Add(new Connection.ParametrosSql("@dhData_Prevista_Reparacao", modelo.dhData_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhHora_Prevista_Reparacao", modelo.dhHora_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teReferencia_Vidro", modelo.teReferencia_Vidro));
            parametros.Add(new Connection.ParametrosSql("@moReferencia_Vidro_Valor", modelo.moReferencia_Vidro_Valor));
            parametros.Add(new Connection.ParametrosSql("@moMontagem_Friso_Valor", modelo.moMontagem_Friso_Valor));
            parametros.Add(new Connection.ParametrosSql("@moVidro_Origem_Valor", modelo.moVidro_Origem_Valor));
            parametros.Add(new Connection.ParametrosSql("@moAdiantamento", modelo.moAdiantamento));
            parametros.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro));
            parametros.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            parametros.Add(new Connection.ParametrosSql("@dhComissoes", modelo.dhComissoes.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teTelefone", modelo.teTelefone));
            parametros.Add(new Connection.ParametrosSql("@teTelemovel", modelo.teTelemovel));
            parametros.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            parametros.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
            parametros.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao));
            parametros.Add(new Connection.ParametrosSql("@teEntidade_Facturacao", modelo.teEntidade_Facturacao));
            parametros.Add(new Connection.ParametrosSql("@nuCambio", modelo.nuCambio));
            parametros.Add(new Connection.ParametrosSql("@loMostrar_Mensagem_Outras_Isencoes", modelo.loMostrar_Mensagem_Outras_Isencoes));
            parametros.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Identificacao_AT", modelo.teCodigo_Identificacao_AT));
            parametros.Add(new Connection.ParametrosSql("@inPrecos_Imprimiu", modelo.inPrecos_Imprimiu));
            parametros.Add(new Connection.ParametrosSql("@inAutorizador", modelo.inAutorizador));
            parametros.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            parametros.Add(new Connection.ParametrosSql("@teExportacao_Pagamentos", modelo.teExportacao_Pagamentos));
            parametros.Add(new Connection.ParametrosSql("@loRecepcao", modelo.loRecepcao));
            parametros.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
            parametros.Add(new Connection.ParametrosSql("@inTipo_Servico", modelo.inTipo_Servico));
            parametros.Add(new Connection.ParametrosSql("@inCanal_Venda", modelo.inCanal_Venda));
            parametros.Add(new Connection.ParametrosSql("@teReboque_Matricula", modelo.teReboque_Matricula));
            parametros.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Inicial", modelo.teReboque_Quilometros_Inicial));
            parametros.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Final", modelo.teReboque_Quilometros_Final));
            parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Unico", modelo.teCodigo_Unico));
            parametros.Add(new Connection.ParametrosSql("@inEquipamento", modelo.inEquipamento));
            parametros.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@inMesa", modelo.inMesa));
            parametros.Add(new Connection.ParametrosSql("@loAlterado", modelo.loAlterado));

            // Clears the loEnviado flag on every row with byArmazem = 1, whatever the new row's
            // values. It has no placeholders, so it runs with an empty parameter list.
            string sql = "UPDATE tbVendas_Cabecalhos_Temp  SET loEnviado=0 WHERE byArmazem=1";

            try
            {
                // The reset runs before the insert, so the new row's own loEnviado, taken from the
                // model, is not overwritten by it. The two calls are separate and nothing in this
                // method groups them, so if the INSERT then fails, the reset has already been
                // applied.
                coneccao.SetExecuta(sql.ToString(), new List<Connection.ParametrosSql>());
                coneccao.SetExecuta(query.ToString(), parametros);
                // "OK" is the text callers test for success; the number returned below carries the
                // result.
                saiMensagem = "OK";
                // Returning codigo lets a caller that passed 0 learn the generated number, say 42,
                // and use it in later calls such as AlteraRegisto or ApagaRegisto.
                return codigo;
            }
            catch (Exception sqlex)
            {
                // The exception text is kept behind an "Erro - " prefix, while AlteraRegisto and
                // ApagaRegisto return the bare message.
                saiMensagem = "Erro - " + sqlex.Message;
                // A supplied number must be above 0, and a generated one is at least 1 as long as
                // stored numbers are not negative, so a return of 0 marks failure.
                return 0;
            }

        }



        /// <summary>
        /// Actualiza um registo na tabela.
        /// </summary>
        /// <param name="modelo">Model.Zensazo.tbVendas_Cabecalhos_Temp_Model</param>
        /// <returns>true ou false</returns>
        public bool AlteraRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {
            // Updates a chosen set of header columns for the document number in modelo. Columns
            // not listed, such as loAlterado, loEnviado, byArmazem and moTotal_Portes, keep their
            // stored values. Returns true with "OK" when the statement runs without an exception,
            // or false with the exception's message.
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE [tbVendas_Cabecalhos_Temp]");
            // The leading spaces keep SET apart from the bracketed table name, since the fragments
            // are joined with no line breaks; each later fragment likewise starts with whitespace.
            sql.Append("      SET");
            sql.Append("		     [inEntidade] = @inEntidade");
            sql.Append("          ,[teContribuinte] = @teContribuinte");
            sql.Append("          ,[teNome] = @teNome");
            sql.Append("          ,[teMorada] = @teMorada");
            sql.Append("          ,[teCodigo_Postal] = @teCodigo_Postal");
            sql.Append("          ,[teLocalidade] = @teLocalidade");
            sql.Append("          ,[inCliente] = @inCliente");
            sql.Append("          ,[teRequisicao] = @teRequisicao");
            sql.Append("          ,[dhData_Emissao] = @dhData_Emissao");
            sql.Append("          ,[dhData_Vencimento] = @dhData_Vencimento");
            sql.Append("          ,[teProcesso] = @teProcesso");
            sql.Append("          ,[teEncomenda] = @teEncomenda");
            sql.Append("          ,[byCondicao_Pagamento] = @byCondicao_Pagamento");
            sql.Append("          ,[inCentro] = @inCentro");
            sql.Append("          ,[nuDesconto_Comercial] = @nuDesconto_Comercial");
            sql.Append("          ,[byExpedicao] = @byExpedicao");
            sql.Append("          ,[byVendedor] = @byVendedor");
            sql.Append("          ,[byOperador] = @byOperador");
            sql.Append("          ,[byFilial] = @byFilial");
            sql.Append("          ,[moTotal_Mercadoria] = @moTotal_Mercadoria");
            sql.Append("          ,[moTotal_Desconto] = @moTotal_Desconto");
            sql.Append("          ,[moTotal_Descontado] = @moTotal_Descontado");
            sql.Append("          ,[moTotal_Iva] = @moTotal_Iva");
            sql.Append("          ,[moTotal_Liquido] = @moTotal_Liquido");
            sql.Append("          ,[teQuilometros] = @teQuilometros");
            // teDocumento_Tipo is among the columns being set, so an update can give a row another
            // document type while it keeps its number.
            sql.Append("          ,[teDocumento_Tipo] = @teDocumento_Tipo");
            sql.Append("          ,[inEstado] = @inEstado");
            sql.Append("          ,[teFuncionarios] = @teFuncionarios");
            sql.Append("          ,[teResumo] = @teResumo");
            sql.Append("          ,[meTrabalhos_Efectuar] = @meTrabalhos_Efectuar");
            sql.Append("          ,[meObservacoes] = @meObservacoes");
            sql.Append("          ,[teContacto] = @teContacto");
            sql.Append("          ,[inMesa] = @inMesa");
            sql.Append("          ,[loProducao_Terminada] = @loProducao_Terminada");
            sql.Append("          ,[loTransporte_Imprime] = @loTransporte_Imprime");
            sql.Append("          ,[teMail] = @teMail");
            // Rows are matched on inDocumento_Numero alone, without teDocumento_Tipo, so every row
            // carrying that number receives the same values. ApagaRegisto, by contrast, matches
            // number and type together.
            sql.Append("		WHERE inDocumento_Numero = @inDocumento_Numero");
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Several integer and Int16 fields are converted to strings before being passed, for
            // the database to convert, while the totals, the discount and inMesa go as their own
            // types.
            parametros.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            parametros.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            parametros.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            parametros.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            parametros.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            parametros.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            parametros.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
            parametros.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            parametros.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            parametros.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro.ToString()));
            parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
            parametros.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao.ToString()));
            parametros.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor.ToString()));
            parametros.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador.ToString()));
            parametros.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial.ToString()));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            parametros.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            // This is the key that selects the row. A number that matches no row makes the
            // statement change nothing, and the method still returns true, because only exceptions
            // turn into false.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            parametros.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            parametros.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            parametros.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            parametros.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            parametros.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            parametros.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            parametros.Add(new Connection.ParametrosSql("@inMesa", modelo.inMesa));
            parametros.Add(new Connection.ParametrosSql("@loProducao_Terminada", modelo.loProducao_Terminada));
            parametros.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
            parametros.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            // A null modelo throws while the parameters are built, before this try, so it reaches
            // the caller as an exception rather than as false.
            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception SqlEx)
            {
                saiMensagem = SqlEx.Message;
                return false;
            }
        }

        /// <summary>
        /// Devolve uma lista dos registos da tabela
        /// </summary>
        public List<tbVendas_Cabecalhos_Temp_Model> DevolveRegistos(string teTipoDoc, int inNumeroDocumento, Int16 byOperador, Int16 byFilial, bool? loAlterado, string teAssinatura, int inMesa, DateTime data,string ficheiro)
        {
            // Builds the listing query in three steps: read the template from ficheiro, then
            // replace each of eight placeholder tokens with either an AND condition plus its
            // parameter or with nothing, then run it and map each row of the first result table to
            // a model. The template must hold the tokens where an appended AND condition is valid.
            // A token missing from the template leaves its filter out even when a value is given,
            // while its parameter is still added.
            string filtro = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);
            if (!string.IsNullOrEmpty(teTipoDoc))
            {
                // Example: with teTipoDoc "ABC", a template text "WHERE 1=1 @teDocumentoTipo"
                // becomes "WHERE 1=1  AND tbVendas_Cabecalhos_Temp.teDocumento_Tipo =
                // @teDocumentoTipo ". The token thus turns into a condition that uses the same
                // name, now as a real parameter bound to "ABC".
                filtro = " AND tbVendas_Cabecalhos_Temp.teDocumento_Tipo = @teDocumentoTipo ";
                // string.Replace swaps every occurrence, so a token that appears twice in the
                // template yields the condition twice, both bound to the one parameter.
                sql = sql.Replace("@teDocumentoTipo", filtro);
                parametros.Add(new Connection.ParametrosSql("@teDocumentoTipo", teTipoDoc));
            }
            else
            {
                // With no filter the token is replaced by nothing; a token left in the text would
                // be read by T-SQL as an undeclared variable and the query would fail.
                sql = sql.Replace("@teDocumentoTipo", "");
            }
            // Zero or a negative number means no filter on the number, and the same rule holds for
            // byOperador, byFilial and inMesa below, so 0 never acts as a value to match.
            if (inNumeroDocumento > 0)
            {
                filtro = "  AND tbVendas_Cabecalhos_Temp.inDocumento_Numero = @inDocumento_Numero";
                // Each replacement inserts only its own token name, so later Replace calls for
                // other tokens leave earlier inserted text alone. A new token must not be a prefix
                // of another token's name, because Replace would also hit the longer one.
                sql = sql.Replace("@inDocumento_Numero", filtro);
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", inNumeroDocumento.ToString()));
            }
            else
            {
                sql = sql.Replace("@inDocumento_Numero", "");
            }

            // The Int16 operator and branch values follow the same positive-means-filter rule and
            // are sent as text.
            if (byOperador > 0)
            {
                filtro = "  AND tbVendas_Cabecalhos_Temp.byOperador = @byOperador";
                sql = sql.Replace("@byOperador", filtro);
                parametros.Add(new Connection.ParametrosSql("@byOperador", byOperador.ToString()));
            }
            else
            {
                sql = sql.Replace("@byOperador", "");
            }
            if (byFilial > 0)
            {
                filtro = "  AND tbVendas_Cabecalhos_Temp.byFilial = @byFilial";
                sql = sql.Replace("@byFilial", filtro);
                parametros.Add(new Connection.ParametrosSql("@byFilial", byFilial.ToString()));
            }
            else
            {
                sql = sql.Replace("@byFilial", "");
            }
            // The nullable bool gives three choices: null skips the filter, while true and false
            // each select rows with that flag value.
            if (loAlterado != null)
            {
                filtro = "  AND tbVendas_Cabecalhos_Temp.loAlterado = @loAlterado";
                sql = sql.Replace("@loAlterado", filtro);
                // bool's ToString yields "True" or "False", which is passed as text for the
                // database to convert to the flag column.
                parametros.Add(new Connection.ParametrosSql("@loAlterado", loAlterado.ToString()));
            }
            else
            {
                sql = sql.Replace("@loAlterado", "");
            }
            // Null and the empty string both skip the teAssinatura filter, so this method cannot
            // select rows whose teAssinatura is empty.
            if (!string.IsNullOrEmpty(teAssinatura))
            {
                filtro = " AND tbVendas_Cabecalhos_Temp.teAssinatura = @teAssinatura ";
                sql = sql.Replace("@teAssinatura", filtro);
                parametros.Add(new Connection.ParametrosSql("@teAssinatura", teAssinatura));
            }
            else
            {
                sql = sql.Replace("@teAssinatura", "");
            }
            if (inMesa > 0)
            {
                filtro = "  AND tbVendas_Cabecalhos_Temp.inMesa = @inMesa";
                sql = sql.Replace("@inMesa", filtro);
                // Unlike the other integers in this method, inMesa is passed as an int rather than
                // as text.
                parametros.Add(new Connection.ParametrosSql("@inMesa", inMesa));
            }
            else
            {
                sql = sql.Replace("@inMesa", "");
            }
            // DateTime.MinValue is also default(DateTime), so an unset date disables the filter.
            // Any later value keeps rows whose dhData_Emissao is at or after it.
            if (data > DateTime.MinValue)
            {
                filtro = " AND tbVendas_Cabecalhos_Temp.dhData_Emissao >= @data";
                sql = sql.Replace("@data", filtro);
                // Only the date part is sent, so the bound is midnight at the start of that day: a
                // value at 15:30 still keeps rows issued earlier that same day.
                parametros.Add(new Connection.ParametrosSql("@data", data.ToString("yyyy-MM-dd")));
            }
            else
            {
                sql = sql.Replace("@data", "");
            }

            // Only the first table of the GetRegistos result is read. Each DataRow becomes a model
            // through the model's DataRow constructor, and ToList builds the list at once. There
            // is no try here, so database errors propagate to the caller.
            return (coneccao.GetRegistos(sql, parametros).Tables[0].AsEnumerable().Select(tabela => { return new tbVendas_Cabecalhos_Temp_Model(tabela); })).ToList();

        }

        /// <summary>
        /// Apaga o registo da tabela
        /// </summary>
        /// <param name="modelo"></param>
        public bool ApagaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {
            // The row is identified by number and type together, so two rows sharing a number but
            // differing in type are deleted separately.
            string filtro = "";
            filtro = " DELETE FROM tbVendas_Cabecalhos_Temp " +
                    " WHERE " +
                    "inDocumento_Numero=@inDocumento_Numero" +
                    " AND teDocumento_Tipo = @teDocumento_Tipo";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Unlike in AlteraRegisto, the number goes as an int, not as text.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            // Returns true whenever the DELETE runs without an exception, including when no row
            // matched; errors come back as false with the bare exception message.
            try
            {
                coneccao.SetExecuta(filtro.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Supplies the next number for AdicionaRegisto. Only rows whose loAlterado is 0 are
        /// considered, so rows with any other loAlterado value do not raise the result.
        /// </summary>
        private int GetMaxInCodigo()
        {
            // ISNULL turns the NULL that MAX returns when no row matches into 0, so an empty set
            // yields number 1. With matching numbers 3, 7 and 41, the result is 42.
            string sql = "SELECT ISNULL(MAX(inDocumento_Numero),0) from tbVendas_Cabecalhos_Temp where loAlterado = 0";
            // The value from GetValor is parsed with int.Parse, which throws if it is not an
            // integer string; the + 1 is applied after parsing.
            return (int.Parse(coneccao.GetValor(sql)) + 1);
        }
    }
}
