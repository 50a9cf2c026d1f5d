/*
 * Inserts one sales header row into the tbVendas_Cabecalhos table and reports back the change code
 * the database stored for it. AdicionaRegisto first reads the current highest inCodigo_Alteracao
 * through the shared Connection. It then builds a parameterized INSERT whose column list, VALUES
 * list and parameter list follow one order, copying almost every property of the model into a
 * named parameter. The code actually stored is worked out again inside the INSERT under locking
 * hints and returned through an OUTPUT clause, and that value overwrites the one read first. The
 * caller gets the result both as the return value and as a text message in an out parameter.
 * QueryPrincipal separately returns the full text of a file as one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Model.GestocHistorico;

namespace Dal.GestocHistorico
{
    /// <summary>
    /// Each instance wraps a single Connection, so every call on an instance goes to the database
    /// chosen at construction. Apart from that connection, the class keeps no state between calls,
    /// so one instance can serve several inserts in turn.
    /// </summary>
    public class tbVendas_CabecalhoHistorico_Dal
    {
        /// <summary>
        /// Created once in the constructor and used for both queries in AdicionaRegisto: the plain
        /// MAX lookup and the parameterized INSERT. Both go through GetRegistos, and their results
        /// are read back as the first table of a DataSet.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// The bd string is handed unchanged to the Connection constructor, so what it has to
        /// contain, and what happens when it is empty or invalid, is decided there and not in this
        /// class.
        /// </summary>
        public tbVendas_CabecalhoHistorico_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole content of the file at the given path, for instance the text of a SQL
        /// script. A relative path is resolved against the process's current directory. A missing
        /// file makes the StreamReader constructor throw before anything is read, so the caller
        /// gets an exception instead of an empty string.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sqlQuery = new StringBuilder();
            // StreamReader decodes as UTF-8 by default and switches encoding only when the file
            // starts with a byte-order mark, so a file in another encoding needs that mark to be
            // read as intended.
            StreamReader sql = new StreamReader(ficheiro);
            sqlQuery.Append(sql.ReadToEnd());
            // Closing here releases the file handle before the text is returned, so the file is no
            // longer held open once the method hands back its result.
            sql.Close();
            // The builder holds only the one appended text, so the returned string is exactly the
            // file content, including any trailing line breaks.
            return sqlQuery.ToString();
        }

        /// <summary>
        /// Inserts the model as a new header row and returns the inCodigo_Alteracao value stored
        /// for it, or 0 if the INSERT throws. saiMensagem becomes "OK" on success, or "Erro - "
        /// followed by the exception message on failure. The model's inCodigo_Alteracao is written
        /// twice: first with the looked-up maximum plus one, then with the value the INSERT
        /// reports. The first lookup sits outside the try block, so an exception there reaches the
        /// caller instead of being turned into a message and a 0.
        /// </summary>
        public int AdicionaRegisto(tbVendas_CabecalhoHistorico_Model modelo, out string saiMensagem)
        {


            // Holds the code this method returns. It is set from modelo.inCodigo_Alteracao after
            // the lookup and set again, through the chained assignment in the try block, from the
            // value the INSERT reports.
            int maximoCodigoAlteracao = 0;
            // C# requires an out parameter to be assigned before the method returns normally, so
            // it gets an initial text here. Both exits of the try block replace it, with "OK" or
            // with the error text.
            saiMensagem = "tbVendas_Cabecalhos_Dal.AdicionaRegisto - 0";
            //=================================================================
            // Vai buscar o maior codigo e soma 1. por causa do EasyAdv que usa 
            // codigo para fazer updade no proximo envio
            // Modelo.Cabecalho
            //===================================================================
            modelo.inCodigo_Alteracao =
                int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo_Alteracao),1) FROM tbVendas_Cabecalhos").
                Tables[0].Rows[0].ItemArray[0].ToString()) + 1;

            //Gera um inteiro com o resultado do maior codigo  de alteracao + 1
            maximoCodigoAlteracao = modelo.inCodigo_Alteracao;



            //===========================================================
            // CABEÇALHO
            //============================================================
            StringBuilder sqlQuery = new StringBuilder();

            // The column names start here. Each fragment is padded with trailing spaces so that
            // consecutive Append calls never join two tokens into one word. The column list pairs
            // with the VALUES list strictly by position, so a column added here needs its value at
            // the same place after VALUES.
            sqlQuery.Append("INSERT INTO tbVendas_Cabecalhos             ");
            sqlQuery.Append("(                                           ");
            // inCodigo_Alteracao is first in the list. Its value is the subquery that opens the
            // VALUES list, not a parameter.
            sqlQuery.Append("   inCodigo_Alteracao                       ");
            sqlQuery.Append("   ,dhData_Alteracao                        ");
            sqlQuery.Append("   ,byOperador_Alteracao                    ");
            sqlQuery.Append("   ,teDocumento_Tipo                        ");
            sqlQuery.Append("   ,inDocumento_Numero                      ");
            // This column is written in lower case here while its placeholder is @teTipo. The
            // placeholder name must match the parameter name below, and the column name is
            // whatever the table defines.
            sqlQuery.Append("   ,tetipo                                  ");
            sqlQuery.Append("   ,teMotivo_Anulacao                       ");
            sqlQuery.Append("   ,byTipo                                  ");
            // This dh column and the others receive text parameters in a fixed year-month-day,
            // 24-hour pattern, so any conversion into a date type happens in the database during
            // the insert.
            sqlQuery.Append("   ,dhData_Emissao                          ");
            sqlQuery.Append("   ,dhData_Vencimento                       ");
            sqlQuery.Append("   ,inEntidade                              ");
            sqlQuery.Append("   ,teNome                                  ");
            sqlQuery.Append("   ,teMorada                                ");
            sqlQuery.Append("   ,teLocalidade                            ");
            sqlQuery.Append("   ,teCodigo_Postal                         ");
            sqlQuery.Append("   ,teContribuinte                          ");
            sqlQuery.Append("   ,inCliente                               ");
            sqlQuery.Append("   ,byVendedor                              ");
            sqlQuery.Append("   ,byCondicao_Pagamento                    ");
            sqlQuery.Append("   ,byOperador                              ");
            sqlQuery.Append("   ,byMoeda                                 ");
            sqlQuery.Append("   ,teEncomenda                             ");
            sqlQuery.Append("   ,teRequisicao                            ");
            sqlQuery.Append("   ,nuDesconto_Comercial                    ");
            // The money totals from moTotal_Mercadoria to moTotal_Servicos_Externos are matched
            // one to one by the @moTotal_ placeholders in the same order after VALUES. Reordering
            // one list without the other would put amounts into the wrong columns.
            sqlQuery.Append("   ,moTotal_Mercadoria                      ");
            sqlQuery.Append("   ,moTotal_Desconto                        ");
            sqlQuery.Append("   ,moTotal_Descontado                      ");
            sqlQuery.Append("   ,moTotal_Iva                             ");
            sqlQuery.Append("   ,moTotal_Liquido                         ");
            sqlQuery.Append("   ,moTotal_Portes                          ");
            sqlQuery.Append("   ,moTotal_Iva_Portes                      ");
            sqlQuery.Append("   ,moTotal_Servicos_Internos               ");
            sqlQuery.Append("   ,moTotal_Servicos_Externos               ");
            sqlQuery.Append("   ,meObservacoes                           ");
            sqlQuery.Append("   ,byExpedicao                             ");
            sqlQuery.Append("   ,teLocal_Carga                           ");
            sqlQuery.Append("   ,dhData_Carga                            ");
            sqlQuery.Append("   ,dhHora_Carga                            ");
            sqlQuery.Append("   ,teLocal_Descarga                        ");
            sqlQuery.Append("   ,dhData_Descarga                         ");
            sqlQuery.Append("   ,dhHora_Descarga                         ");
            sqlQuery.Append("   ,meMensagem                              ");
            // The lo columns get the model's values unchanged through parameters. How they map to
            // the column type is left to the parameter handling, with no conversion in this
            // method.
            sqlQuery.Append("   ,loImprime                               ");
            sqlQuery.Append("   ,meRosto                                 ");
            sqlQuery.Append("   ,meGarantia                              ");
            sqlQuery.Append("   ,byRubrica                               ");
            sqlQuery.Append("   ,loLiquidado                             ");
            sqlQuery.Append("   ,dhData_Liquidacao                       ");
            sqlQuery.Append("   ,inTesouraria_Numero                     ");
            sqlQuery.Append("   ,teAlteracoes                            ");
            sqlQuery.Append("   ,byFilial                                ");
            sqlQuery.Append("   ,meTrabalhos_Efectuar                    ");
            sqlQuery.Append("   ,teProcesso                              ");
            sqlQuery.Append("   ,teQuilometros                           ");
            sqlQuery.Append("   ,dhData_Inicio                           ");
            sqlQuery.Append("   ,dhData_Fim                              ");
            sqlQuery.Append("   ,teContacto                              ");
            sqlQuery.Append("   ,teFecho_Tipo                            ");
            sqlQuery.Append("   ,inFecho_Numero                          ");
            sqlQuery.Append("   ,byArmazem                               ");
            sqlQuery.Append("   ,teExpedicao_Descricao                   ");
            sqlQuery.Append("   ,loStock_Confirmado                      ");
            sqlQuery.Append("   ,dhData_Execucao                         ");
            sqlQuery.Append("   ,inProduzido                             ");
            sqlQuery.Append("   ,loProducao_Terminada                    ");
            sqlQuery.Append("   ,loTransporte_Imprime                    ");
            sqlQuery.Append("   ,moRetencao                              ");
            sqlQuery.Append("   ,moAcerto                                ");
            // inEstado and inExportacao are copied from the model like the other fields. This
            // method sets neither of them itself; the only value it computes is the change code.
            sqlQuery.Append("   ,inEstado                                ");
            sqlQuery.Append("   ,inExportacao                            ");
            sqlQuery.Append("   ,teParametros_Sinistro                   ");
            sqlQuery.Append("   ,dhData_Sinistro                         ");
            sqlQuery.Append("   ,dhHora_Sinistro                         ");
            sqlQuery.Append("   ,teCausa_Sinistro                        ");
            sqlQuery.Append("   ,meLocal_Sinistro                        ");
            sqlQuery.Append("   ,meDescricao_Sinistro                    ");
            sqlQuery.Append("   ,teLocal_Reparacao                       ");
            sqlQuery.Append("   ,dhData_Prevista_Reparacao               ");
            sqlQuery.Append("   ,dhHora_Prevista_Reparacao               ");
            sqlQuery.Append("   ,teReferencia_Vidro                      ");
            sqlQuery.Append("   ,moReferencia_Vidro_Valor                ");
            sqlQuery.Append("   ,moMontagem_Friso_Valor                  ");
            sqlQuery.Append("   ,moVidro_Origem_Valor                    ");
            sqlQuery.Append("   ,moAdiantamento                          ");
            sqlQuery.Append("   ,inCentro                                ");
            sqlQuery.Append("   ,teResumo                                ");
            sqlQuery.Append("   ,dhComissoes                             ");
            sqlQuery.Append("   ,teTelefone                              ");
            sqlQuery.Append("   ,teTelemovel                             ");
            sqlQuery.Append("   ,teMail                                  ");
            sqlQuery.Append("   ,teAssinatura                            ");
            sqlQuery.Append("   ,inVersao                                ");
            sqlQuery.Append("   ,teEntidade_Facturacao                   ");
            sqlQuery.Append("   ,nuCambio                                ");
            // Each column from here down to inRota also has its placeholder at the same relative
            // place after VALUES and a parameter in parms. All three lists must keep that order
            // for the insert to map values correctly.
            sqlQuery.Append("   ,loMostrar_Mensagem_Outras_Isencoes      ");
            /*====================================
             GESTOR 19
            ======================================*/
            sqlQuery.Append("   ,teAssinatura_Dados                      ");
            // This column and its neighbours go through the same positional pairing; their
            // placeholders sit in the matching block after VALUES.
            sqlQuery.Append("   ,teCodigo_Identificacao_AT               ");
            /*====================================
            GESTOR 19
           ======================================*/
            sqlQuery.Append("   ,inPrecos_Imprimiu                       ");
            /*====================================
             GESTOR 20
            ======================================*/
            sqlQuery.Append("   ,inAutorizador                           ");
            sqlQuery.Append("   ,teFuncionarios                          ");
            /*==========================================================
            GEST(CW54)/20.11 - Adicionar campo "DataHora Exportacao" ao settlement
            ==========================================================*/
            sqlQuery.Append("   ,teExportacao_Pagamentos                 ");
            /*==========================================================
             FIM GEST(CW54)/20.11
            ==========================================================*/
            sqlQuery.Append("   ,loRecepcao                              ");
            // loRecepcao and loEnviado are copied straight from the model, so whatever the caller
            // left in them is what the new row records.
            sqlQuery.Append("   ,loEnviado                               ");
            /*==========================================================
            GEST/OPER - ADICIONAR TIPO SERVICO/CANAL VENDA
            ==========================================================*/
            sqlQuery.Append("   ,inTipo_Servico                          ");
            // inTipo_Servico and inCanal_Venda come next and pair with the placeholders of the
            // same names after VALUES.
            sqlQuery.Append("   ,inCanal_Venda                           ");
            /*==========================================================
             FIM GEST/OPER - ADICIONAR TIPO SERVICO/CANAL VENDA
            ==========================================================*/
            sqlQuery.Append("   ,teReboque_Matricula                     ");
            sqlQuery.Append("   ,teReboque_Quilometros_Inicial           ");
            sqlQuery.Append("   ,teReboque_Quilometros_Final             ");
            sqlQuery.Append("   ,inMotivo_Isencao                        ");
            sqlQuery.Append("   ,teCodigo_Unico                          ");
            sqlQuery.Append("   ,inEquipamento                           ");
            // dhData_Prevista_Entrega receives formatted text like the other dates. inRota, which
            // follows, is the last column, and its placeholder is the last one before the closing
            // parenthesis.
            sqlQuery.Append("   ,dhData_Prevista_Entrega                 ");

            /*==================================
             * GESTOR 4.04 - INCLUIR CAMPO INT1 - ROTA
            =================================*/

            sqlQuery.Append("   ,inRota                                 ");
            /*=================================
             * Fim - GESTOR 4.04
            ================================*/
            sqlQuery.Append(")                                           ");
            // The OUTPUT clause makes the INSERT return the stored inCodigo_Alteracao as a
            // one-row, one-column result. That is why the statement runs through GetRegistos and
            // is read from the first cell of the first table. In SQL Server syntax, OUTPUT must
            // sit between the column list and VALUES.
            sqlQuery.Append("OUTPUT INSERTED.inCodigo_Alteracao VALUES   ");
            // Opens the VALUES list. Its entries follow the column list above in the same order,
            // with the subquery counting as the first.
            sqlQuery.Append("(                                           ");
            // With an empty table MAX yields NULL, ISNULL turns it into 1 and the new row gets 2.
            // With a current maximum of 41 the row gets 42. UPDLOCK with HOLDLOCK keeps update and
            // range locks on what the subquery reads until the statement's transaction ends. Two
            // concurrent inserts therefore cannot both read 41: the second waits, then reads 42
            // and stores 43.
            sqlQuery.Append("   (SELECT ISNULL(MAX(inCodigo_Alteracao),1) + 1 FROM tbVendas_Cabecalhos WITH (UPDLOCK, HOLDLOCK))");
            // From here each placeholder is filled from the parms entry with the same name, so the
            // spelling here and below must match exactly, including the @ sign.
            sqlQuery.Append("   ,@dhData_Alteracao                       ");
            sqlQuery.Append("   ,@byOperador_Alteracao                   ");
            // This fragment begins with a tab instead of spaces. SQL treats both as whitespace, so
            // the statement reads the same.
            sqlQuery.Append("	 ,@teDocumento_Tipo                      ");
            sqlQuery.Append("   ,@inDocumento_Numero                     ");
            sqlQuery.Append("   ,@teTipo                                 ");
            sqlQuery.Append("   ,@teMotivo_Anulacao                      ");
            sqlQuery.Append("   ,@byTipo                                 ");
            sqlQuery.Append("   ,@dhData_Emissao                         ");
            sqlQuery.Append("   ,@dhData_Vencimento                      ");
            sqlQuery.Append("   ,@inEntidade                             ");
            sqlQuery.Append("   ,@teNome                                 ");
            sqlQuery.Append("   ,@teMorada                               ");
            sqlQuery.Append("   ,@teLocalidade                           ");
            sqlQuery.Append("   ,@teCodigo_Postal                        ");
            sqlQuery.Append("   ,@teContribuinte                         ");
            sqlQuery.Append("   ,@inCliente                              ");
            sqlQuery.Append("   ,@byVendedor                             ");
            sqlQuery.Append("   ,@byCondicao_Pagamento                   ");
            sqlQuery.Append("   ,@byOperador                             ");
            sqlQuery.Append("   ,@byMoeda                                ");
            sqlQuery.Append("   ,@teEncomenda                            ");
            sqlQuery.Append("   ,@teRequisicao                           ");
            sqlQuery.Append("   ,@nuDesconto_Comercial                   ");
            // The @moTotal_ placeholders appear in the same order as their columns above. Changing
            // one group without the other shifts amounts into neighbouring columns.
            sqlQuery.Append("   ,@moTotal_Mercadoria                     ");
            sqlQuery.Append("   ,@moTotal_Desconto                       ");
            sqlQuery.Append("   ,@moTotal_Descontado                     ");
            sqlQuery.Append("   ,@moTotal_Iva                            ");
            sqlQuery.Append("   ,@moTotal_Liquido                        ");
            sqlQuery.Append("   ,@moTotal_Portes                         ");
            sqlQuery.Append("   ,@moTotal_Iva_Portes                     ");
            sqlQuery.Append("   ,@moTotal_Servicos_Internos              ");
            sqlQuery.Append("   ,@moTotal_Servicos_Externos              ");
            sqlQuery.Append("   ,@meObservacoes                          ");
            sqlQuery.Append("   ,@byExpedicao                            ");
            sqlQuery.Append("   ,@teLocal_Carga                          ");
            sqlQuery.Append("   ,@dhData_Carga                           ");
            sqlQuery.Append("   ,@dhHora_Carga                           ");
            sqlQuery.Append("   ,@teLocal_Descarga                       ");
            sqlQuery.Append("   ,@dhData_Descarga                        ");
            sqlQuery.Append("   ,@dhHora_Descarga                        ");
            sqlQuery.Append("   ,@meMensagem                             ");
            sqlQuery.Append("   ,@loImprime                              ");
            sqlQuery.Append("   ,@meRosto                                ");
            sqlQuery.Append("   ,@meGarantia                             ");
            sqlQuery.Append("   ,@byRubrica                              ");
            sqlQuery.Append("   ,@loLiquidado                            ");
            sqlQuery.Append("   ,@dhData_Liquidacao                      ");
            sqlQuery.Append("   ,@inTesouraria_Numero                    ");
            sqlQuery.Append("   ,@teAlteracoes                           ");
            sqlQuery.Append("   ,@byFilial                               ");
            sqlQuery.Append("   ,@meTrabalhos_Efectuar                   ");
            sqlQuery.Append("   ,@teProcesso                             ");
            sqlQuery.Append("   ,@teQuilometros                          ");
            sqlQuery.Append("   ,@dhData_Inicio                          ");
            sqlQuery.Append("   ,@dhData_Fim                             ");
            sqlQuery.Append("   ,@teContacto                             ");
            sqlQuery.Append("   ,@teFecho_Tipo                           ");
            sqlQuery.Append("   ,@inFecho_Numero                         ");
            sqlQuery.Append("   ,@byArmazem                              ");
            sqlQuery.Append("   ,@teExpedicao_Descricao                  ");
            sqlQuery.Append("   ,@loStock_Confirmado                     ");
            sqlQuery.Append("   ,@dhData_Execucao                        ");
            sqlQuery.Append("   ,@inProduzido                            ");
            sqlQuery.Append("   ,@loProducao_Terminada                   ");
            sqlQuery.Append("   ,@loTransporte_Imprime                   ");
            sqlQuery.Append("   ,@moRetencao                             ");
            sqlQuery.Append("   ,@moAcerto                               ");
            sqlQuery.Append("   ,@inEstado                               ");
            sqlQuery.Append("   ,@inExportacao                           ");
            sqlQuery.Append("   ,@teParametros_Sinistro                  ");
            sqlQuery.Append("   ,@dhData_Sinistro                        ");
            sqlQuery.Append("   ,@dhHora_Sinistro                        ");
            sqlQuery.Append("   ,@teCausa_Sinistro                       ");
            sqlQuery.Append("   ,@meLocal_Sinistro                       ");
            sqlQuery.Append("   ,@meDescricao_Sinistro                   ");
            sqlQuery.Append("   ,@teLocal_Reparacao                      ");
            sqlQuery.Append("   ,@dhData_Prevista_Reparacao              ");
            sqlQuery.Append("   ,@dhHora_Prevista_Reparacao              ");
            sqlQuery.Append("   ,@teReferencia_Vidro                     ");
            sqlQuery.Append("   ,@moReferencia_Vidro_Valor               ");
            sqlQuery.Append("   ,@moMontagem_Friso_Valor                 ");
            sqlQuery.Append("   ,@moVidro_Origem_Valor                   ");
            sqlQuery.Append("   ,@moAdiantamento                         ");
            sqlQuery.Append("   ,@inCentro                               ");
            sqlQuery.Append("   ,@teResumo                               ");
            sqlQuery.Append("   ,@dhComissoes                            ");
            sqlQuery.Append("   ,@teTelefone                             ");
            sqlQuery.Append("   ,@teTelemovel                            ");
            sqlQuery.Append("   ,@teMail                                 ");
            sqlQuery.Append("   ,@teAssinatura                           ");
            sqlQuery.Append("   ,@inVersao                               ");
            sqlQuery.Append("   ,@teEntidade_Facturacao                  ");
            sqlQuery.Append("   ,@nuCambio                               ");
            // The placeholders from here to @inRota mirror the column block that starts after
            // loMostrar_Mensagem_Outras_Isencoes, one for one and in the same order.
            sqlQuery.Append("   ,@loMostrar_Mensagem_Outras_Isencoes     ");
            /*====================================
             * GESTOR 19
            =====================================*/
            sqlQuery.Append("   ,@teAssinatura_Dados                     ");
            // Pairs with teCodigo_Identificacao_AT in the column list. Its value is the model's
            // text as is, with no formatting applied here.
            sqlQuery.Append("   ,@teCodigo_Identificacao_AT              ");

            /*====================================
             * GESTOR 19
            =====================================*/
            sqlQuery.Append("   ,@inPrecos_Imprimiu                      ");
            /*====================================
             * GESTOR 20
            =====================================*/
            sqlQuery.Append("   ,@inAutorizador                          ");
            // @inAutorizador and @teFuncionarios follow the same order as their columns, so
            // inserting a new field between them needs changes in all three lists.
            sqlQuery.Append("   ,@teFuncionarios                         ");

            /*==========================================================
            GEST(CW54)/20.12 - Adicionar campo "DataHora Exportacao" ao settlement
            ==========================================================*/
            sqlQuery.Append("   ,@teExportacao_Pagamentos                ");
            /*==========================================================
             FIM GEST(CW54)/20.12
            ==========================================================*/
            sqlQuery.Append("   ,@loRecepcao                             ");
            // @loRecepcao and @loEnviado pair with the two columns of the same names in the same
            // positions.
            sqlQuery.Append("   ,@loEnviado                              ");
            /*==========================================================
            GEST/OPER - ADICIONAR TIPO SERVICO 2/CANAL VENDA 2
            ==========================================================*/
            sqlQuery.Append("   ,@inTipo_Servico                         ");
            // @inTipo_Servico and @inCanal_Venda close that block before the towing and equipment
            // fields.
            sqlQuery.Append("   ,@inCanal_Venda                          ");
            /*==========================================================
             FIM GEST/OPER - ADICIONAR TIPO SERVICO 2 /CANAL VENDA 2
            ==========================================================*/
            sqlQuery.Append("   ,@teReboque_Matricula                    ");
            sqlQuery.Append("   ,@teReboque_Quilometros_Inicial          ");
            sqlQuery.Append("   ,@teReboque_Quilometros_Final            ");
            sqlQuery.Append("   ,@inMotivo_Isencao                       ");
            sqlQuery.Append("   ,@teCodigo_Unico                         ");
            sqlQuery.Append("   ,@inEquipamento                          ");
            // @dhData_Prevista_Entrega receives formatted text like every other dh placeholder.
            // @inRota, which follows, must stay the last entry to match the column list.
            sqlQuery.Append("   ,@dhData_Prevista_Entrega                ");
            /*==================================
             * GESTOR 4.05 - INCLUIR CAMPO INT1 - ROTA
            =================================*/

            sqlQuery.Append("   ,@inRota                                 ");
            /*=================================
             * Fim - GESTOR 4.05
            ================================*/
            sqlQuery.Append(")                                           ");


            // Each ParametrosSql pairs a placeholder name used in the statement with the model
            // value it carries. Every @name in the VALUES list needs an entry here with exactly
            // that name.
            var parms = new List<Connection.ParametrosSql>();
            parms.Add(new Connection.ParametrosSql("@inCodigo_Alteracao", modelo.inCodigo_Alteracao));
            // dhData_Alteracao is passed as the model holds it, unlike the other dh fields below,
            // which are first turned into text.
            parms.Add(new Connection.ParametrosSql("@dhData_Alteracao", modelo.dhData_Alteracao));
            parms.Add(new Connection.ParametrosSql("@byOperador_Alteracao", modelo.byOperador_Alteracao));
            parms.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            parms.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            parms.Add(new Connection.ParametrosSql("@teTipo", modelo.teTipo));
            parms.Add(new Connection.ParametrosSql("@teMotivo_Anulacao", modelo.teMotivo_Anulacao));
            parms.Add(new Connection.ParametrosSql("@byTipo", modelo.byTipo));
            // The DateTime is turned into text as four-digit year, month and day, then hours on a
            // 24-hour clock, minutes and seconds. A time of 2:05:07.900 in the afternoon becomes
            // 14:05:07, so fractions of a second are not stored. The same pattern is used for
            // every formatted date below.
            parms.Add(new Connection.ParametrosSql("@dhData_Emissao", modelo.dhData_Emissao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhData_Vencimento", modelo.dhData_Vencimento.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
            parms.Add(new Connection.ParametrosSql("@teNome", modelo.teNome));
            parms.Add(new Connection.ParametrosSql("@teMorada", modelo.teMorada));
            parms.Add(new Connection.ParametrosSql("@teLocalidade", modelo.teLocalidade));
            parms.Add(new Connection.ParametrosSql("@teCodigo_Postal", modelo.teCodigo_Postal));
            parms.Add(new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte));
            parms.Add(new Connection.ParametrosSql("@inCliente", modelo.inCliente));
            parms.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
            parms.Add(new Connection.ParametrosSql("@byCondicao_Pagamento", modelo.byCondicao_Pagamento));
            parms.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
            parms.Add(new Connection.ParametrosSql("@byMoeda", modelo.byMoeda));
            parms.Add(new Connection.ParametrosSql("@teEncomenda", modelo.teEncomenda));
            parms.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
            // nuDesconto_Comercial and the money totals that follow are passed as the model's own
            // typed values. No rounding or formatting happens here, unlike the dates.
            parms.Add(new Connection.ParametrosSql("@nuDesconto_Comercial", modelo.nuDesconto_Comercial));
            parms.Add(new Connection.ParametrosSql("@moTotal_Mercadoria", modelo.moTotal_Mercadoria));
            parms.Add(new Connection.ParametrosSql("@moTotal_Desconto", modelo.moTotal_Desconto));
            parms.Add(new Connection.ParametrosSql("@moTotal_Descontado", modelo.moTotal_Descontado));
            parms.Add(new Connection.ParametrosSql("@moTotal_Iva", modelo.moTotal_Iva));
            parms.Add(new Connection.ParametrosSql("@moTotal_Liquido", modelo.moTotal_Liquido));
            parms.Add(new Connection.ParametrosSql("@moTotal_Portes", modelo.moTotal_Portes));
            parms.Add(new Connection.ParametrosSql("@moTotal_Iva_Portes", modelo.moTotal_Iva_Portes));
            parms.Add(new Connection.ParametrosSql("@moTotal_Servicos_Internos", modelo.moTotal_Servicos_Internos));
            parms.Add(new Connection.ParametrosSql("@moTotal_Servicos_Externos", modelo.moTotal_Servicos_Externos));
            parms.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            parms.Add(new Connection.ParametrosSql("@byExpedicao", modelo.byExpedicao));
            parms.Add(new Connection.ParametrosSql("@teLocal_Carga", modelo.teLocal_Carga));
            // dhData_Carga and dhHora_Carga both use the full date-and-time pattern. The Hora
            // value therefore still carries its date part and the Data value its time part, and
            // both halves of whatever the model holds are sent.
            parms.Add(new Connection.ParametrosSql("@dhData_Carga", modelo.dhData_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhHora_Carga", modelo.dhHora_Carga.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teLocal_Descarga", modelo.teLocal_Descarga));
            parms.Add(new Connection.ParametrosSql("@dhData_Descarga", modelo.dhData_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhHora_Descarga", modelo.dhHora_Descarga.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@meMensagem", modelo.meMensagem));
            // loImprime and the other lo flags go in unconverted, so their stored form depends on
            // the model's type and the column's type.
            parms.Add(new Connection.ParametrosSql("@loImprime", modelo.loImprime));
            parms.Add(new Connection.ParametrosSql("@meRosto", modelo.meRosto));
            parms.Add(new Connection.ParametrosSql("@meGarantia", modelo.meGarantia));
            parms.Add(new Connection.ParametrosSql("@byRubrica", modelo.byRubrica));
            parms.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));
            // dhData_Liquidacao is always formatted, even when loLiquidado is false. An unset
            // DateTime in the model is therefore sent as its default value turned into text, not
            // as NULL.
            parms.Add(new Connection.ParametrosSql("@dhData_Liquidacao", modelo.dhData_Liquidacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@inTesouraria_Numero", modelo.inTesouraria_Numero));
            parms.Add(new Connection.ParametrosSql("@teAlteracoes", modelo.teAlteracoes));
            parms.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
            parms.Add(new Connection.ParametrosSql("@meTrabalhos_Efectuar", modelo.meTrabalhos_Efectuar));
            parms.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
            parms.Add(new Connection.ParametrosSql("@teQuilometros", modelo.teQuilometros));
            // dhData_Inicio and dhData_Fim are formatted on their own. No check ties one to the
            // other, so an end before the start is stored as given.
            parms.Add(new Connection.ParametrosSql("@dhData_Inicio", modelo.dhData_Inicio.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhData_Fim", modelo.dhData_Fim.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teContacto", modelo.teContacto));
            parms.Add(new Connection.ParametrosSql("@teFecho_Tipo", modelo.teFecho_Tipo));
            parms.Add(new Connection.ParametrosSql("@inFecho_Numero", modelo.inFecho_Numero));
            parms.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
            parms.Add(new Connection.ParametrosSql("@teExpedicao_Descricao", modelo.teExpedicao_Descricao));
            parms.Add(new Connection.ParametrosSql("@loStock_Confirmado", modelo.loStock_Confirmado));
            // dhData_Execucao uses the same text pattern. Like every formatted date here, it never
            // reaches the database as NULL, because ToString always produces text.
            parms.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido));
            parms.Add(new Connection.ParametrosSql("@loProducao_Terminada", modelo.loProducao_Terminada));
            parms.Add(new Connection.ParametrosSql("@loTransporte_Imprime", modelo.loTransporte_Imprime));
            parms.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
            parms.Add(new Connection.ParametrosSql("@moAcerto", modelo.moAcerto));
            parms.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            parms.Add(new Connection.ParametrosSql("@inExportacao", modelo.inExportacao));
            parms.Add(new Connection.ParametrosSql("@teParametros_Sinistro", modelo.teParametros_Sinistro));
            // The two sinistro date and time fields use the full pattern, like the carga and
            // descarga pairs.
            parms.Add(new Connection.ParametrosSql("@dhData_Sinistro", modelo.dhData_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhHora_Sinistro", modelo.dhHora_Sinistro.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teCausa_Sinistro", modelo.teCausa_Sinistro));
            parms.Add(new Connection.ParametrosSql("@meLocal_Sinistro", modelo.meLocal_Sinistro));
            parms.Add(new Connection.ParametrosSql("@meDescricao_Sinistro", modelo.meDescricao_Sinistro));
            parms.Add(new Connection.ParametrosSql("@teLocal_Reparacao", modelo.teLocal_Reparacao));
            // dhData_Prevista_Reparacao and dhHora_Prevista_Reparacao follow the same rule: both
            // carry a full date and time.
            parms.Add(new Connection.ParametrosSql("@dhData_Prevista_Reparacao", modelo.dhData_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@dhHora_Prevista_Reparacao", modelo.dhHora_Prevista_Reparacao.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teReferencia_Vidro", modelo.teReferencia_Vidro));
            parms.Add(new Connection.ParametrosSql("@moReferencia_Vidro_Valor", modelo.moReferencia_Vidro_Valor));
            parms.Add(new Connection.ParametrosSql("@moMontagem_Friso_Valor", modelo.moMontagem_Friso_Valor));
            parms.Add(new Connection.ParametrosSql("@moVidro_Origem_Valor", modelo.moVidro_Origem_Valor));
            parms.Add(new Connection.ParametrosSql("@moAdiantamento", modelo.moAdiantamento));
            parms.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro));
            parms.Add(new Connection.ParametrosSql("@teResumo", modelo.teResumo));
            // dhComissoes is formatted with the same pattern as the other dates, so it is stored
            // to the second.
            parms.Add(new Connection.ParametrosSql("@dhComissoes", modelo.dhComissoes.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teTelefone", modelo.teTelefone));
            parms.Add(new Connection.ParametrosSql("@teTelemovel", modelo.teTelemovel));
            parms.Add(new Connection.ParametrosSql("@teMail", modelo.teMail));
            parms.Add(new Connection.ParametrosSql("@teAssinatura", modelo.teAssinatura));
            parms.Add(new Connection.ParametrosSql("@inVersao", modelo.inVersao));
            parms.Add(new Connection.ParametrosSql("@teEntidade_Facturacao", modelo.teEntidade_Facturacao));
            parms.Add(new Connection.ParametrosSql("@nuCambio", modelo.nuCambio));
            // The entries from here to @inRota are added in the same order as the matching columns
            // and placeholders. Keeping all three lists aligned makes a missing name easy to spot.
            parms.Add(new Connection.ParametrosSql("@loMostrar_Mensagem_Outras_Isencoes", modelo.loMostrar_Mensagem_Outras_Isencoes));
            /*==================================
              * GESTOR 19
             ================================*/
            parms.Add(new Connection.ParametrosSql("@teAssinatura_Dados", modelo.teAssinatura_Dados));
            /*=======================================
            CODIGO ATD(AT)
            ========================================*/
            parms.Add(new Connection.ParametrosSql("@teCodigo_Identificacao_AT", modelo.teCodigo_Identificacao_AT));
          
            /*================
             * GESTOR 19
            =================*/
            parms.Add(new Connection.ParametrosSql("@inPrecos_Imprimiu", modelo.inPrecos_Imprimiu));
            /*================
             * GESTOR 20
            =================*/
            parms.Add(new Connection.ParametrosSql("@inAutorizador", modelo.inAutorizador));
            // @teFuncionarios is passed as the model's text, and any structure inside that text is
            // left to the code that reads it back.
            parms.Add(new Connection.ParametrosSql("@teFuncionarios", modelo.teFuncionarios));
            /*==========================================================
            GEST(CW54)/20.11 - Adicionar campo "DataHora Exportacao" ao settlement
            ==========================================================*/
            parms.Add(new Connection.ParametrosSql("@teExportacao_Pagamentos", modelo.teExportacao_Pagamentos));
            /*==========================================================
             FIM GEST(CW54)/20.11
            ==========================================================*/
            parms.Add(new Connection.ParametrosSql("@loRecepcao", modelo.loRecepcao));
            // @loEnviado carries the model's flag unchanged, so a new header is stored with
            // whatever the caller set.
            parms.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
            /*====================================
             * GEST/OPER - ADICIONAR TIPO SERVICO/CANAL VENDA
            ======================================*/
            parms.Add(new Connection.ParametrosSql("@inTipo_Servico", modelo.inTipo_Servico));
            // @inCanal_Venda pairs with inCanal_Venda, which closes the service and channel block
            // in the statement.
            parms.Add(new Connection.ParametrosSql("@inCanal_Venda", modelo.inCanal_Venda));
            /*====================================
             * FIM GEST/OPER - ADICIONAR TIPO SERVICO/CANAL VENDA
            ======================================*/
            parms.Add(new Connection.ParametrosSql("@teReboque_Matricula", modelo.teReboque_Matricula));
            // The towing kilometre fields are passed as text values. No numeric check or
            // comparison between the initial and final readings happens here.
            parms.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Inicial", modelo.teReboque_Quilometros_Inicial));
            parms.Add(new Connection.ParametrosSql("@teReboque_Quilometros_Final", modelo.teReboque_Quilometros_Final));
            // @inMotivo_Isencao and @teCodigo_Unico are copied unchanged, so keeping them
            // consistent with loMostrar_Mensagem_Outras_Isencoes is up to the caller.
            parms.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
            parms.Add(new Connection.ParametrosSql("@teCodigo_Unico", modelo.teCodigo_Unico));
            parms.Add(new Connection.ParametrosSql("@inEquipamento", modelo.inEquipamento));
            // dhData_Prevista_Entrega is formatted like the other dates, so a model that never set
            // it still sends the text of the default DateTime.
            parms.Add(new Connection.ParametrosSql("@dhData_Prevista_Entrega", modelo.dhData_Prevista_Entrega.ToString("yyyy-MM-dd HH:mm:ss")));
            /*==================================
             * GESTOR 4.04 - INCLUIR CAMPO INT1 - ROTA
            =================================*/

            parms.Add(new Connection.ParametrosSql("@inRota", modelo.inRota));
            /*=================================
             * Fim - GESTOR 4.04
            ================================*/

            try
            {
                // Runs the INSERT and reads the single value produced by OUTPUT. Convert.ToInt32
                // takes the boxed database integer directly. The chained assignment puts the same
                // number in the model and in the local, so the caller's model ends up holding the
                // code that is returned. If the statement throws, for example while converting one
                // of the text dates, both assignments are skipped and the model keeps the value
                // from the earlier lookup.
                maximoCodigoAlteracao = modelo.inCodigo_Alteracao = Convert.ToInt32(coneccao.GetRegistos(sqlQuery.ToString(), parms).Tables[0].Rows[0][0]);

                // "OK" is the success text. Together with the returned code, it is what the caller
                // can check to tell this path from the failure path below.
                saiMensagem = "OK";
                // Returns the code taken from the OUTPUT clause. Because the subquery and the
                // insert run as one statement, this is the value actually stored, not the one read
                // before the insert.
                return maximoCodigoAlteracao;

            }
            catch (Exception erro)
            {
                // Only the exception message is kept, prefixed with "Erro - ". The exception type
                // and stack trace are not passed on, and the exception is not rethrown.
                saiMensagem = "Erro - " + erro.Message;
                // On this path the method returns 0 while modelo.inCodigo_Alteracao still holds
                // the value from the first lookup. Callers should go by the return value and the
                // message, not by the model.
                return 0;
            }


        }
    }
}
