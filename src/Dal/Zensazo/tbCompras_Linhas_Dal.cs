/*
 * Reads, inserts, updates and deletes purchase-line rows in the tbCompras_Linhas table through a
 * single Connection object built from the constructor's argument. Both insert methods take a list
 * of line models and return one int per model, in input order: the new row's inCodigo, or 0 where
 * that row failed. Before each insert they derive the next line number inside the document. Where
 * asked, they also fill description, reference, unit, VAT rate and totals from tbArtigos. Update
 * and delete methods target one row by inCodigo, except AlteraCamposVenda, which targets every
 * line of a document. DevolveRegistos loads a SELECT template from a file and turns its
 * placeholders into optional filters. Every method reports through an out message that is "OK" on
 * success or an exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dal;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
namespace Dal.Zensazo
{
    /// <summary>
    /// Each instance keeps its own coneccao, and every method runs its SQL through it, so all calls
    /// on one instance go to the same database. Methods never open or close anything themselves.
    /// Apart from that connection the class keeps no state between calls; every counter and total
    /// is a local variable recomputed per call.
    /// </summary>
    public class tbCompras_Linhas_Dal
    {

        //Declarações

        private Connection coneccao;



        /// <summary>
        /// The only field, coneccao, is created here from bd and never replaced, so an instance is
        /// bound for life to the database that bd selects in Connection. Nothing is queried at
        /// construction time; the first round trip happens in whichever method is called first.
        /// </summary>
        public tbCompras_Linhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file named by ficheiro, unchanged, for DevolveRegistos to
        /// use as its SELECT template. The path is resolved by StreamReader, so a relative name
        /// depends on the process's current directory. A missing file raises the usual I/O
        /// exception to the caller.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder coisa = new StringBuilder();
            // The file is read in one ReadToEnd call with StreamReader's default encoding
            // detection. The StringBuilder only wraps that one string, so the returned text is
            // exactly the file's content.
            System.IO.StreamReader arquivo = new System.IO.StreamReader(ficheiro);
            coisa.Append(arquivo.ReadToEnd());
            arquivo.Close();

            return coisa.ToString();
        }
        
        /// <summary>
        /// Inserts each model as a new row with an inCodigo that this method computes itself, not
        /// one the database generates. For each model it derives the code and the next line number,
        /// resolves article text and prices, builds the INSERT, and runs it. If the code collides
        /// with an existing row, it tries again. The returned list has exactly one entry per model:
        /// the code that was inserted, or 0 when that insert failed. saiMensagem holds the last
        /// failure's message, or "OK" when nothing failed.
        /// </summary>
        public List<int> AdicionaLinha(List<Model.Zensazo.tbCompras_Linhas_Model> modelo, Boolean trataNulos, out string saiMensagem)
        {
            // Entries are appended in the same order as modelo, so index i of the result always
            // matches modelo[i]. Callers rely on that to pair each model with its new inCodigo.
            List<int> saidatbCompras_Linhas = new List<int>();
            //Declarações
            string sequery = string.Empty;
            // These working variables are declared once outside the loop and reassigned for every
            // model. Each branch below assigns all of them, so no value from a previous model
            // reaches the next insert.
            int intCodigo = 0;
            int intLinha = 0;

            //Artigo
            decimal moPreco_Custo = 0;
            // The VAT rate is kept as an int. Both price branches therefore store a whole-number
            // rate in nuIva_Taxa, whatever precision the source value had.
            int taxa = 0;
            string teUnidade = "";
            string referencia = "";
            string teDescricao = "";

            //Linha
            decimal moIva = 0;
            decimal ivaUnitario = 0;
            decimal TotalBruto = 0;
            decimal TotalDes = 0;
            decimal TotalLiquido = 0;
            decimal dePrecoFinal = 0;


            // The message starts as "OK" and is only overwritten by a failure. One bad row among
            // many still leaves the message set to that row's error, even though the other rows
            // were inserted.
            saiMensagem = "OK";
            foreach (Model.Zensazo.tbCompras_Linhas_Model tabela in modelo)
            {
                // The loop repeats the whole preparation for one model until the insert succeeds
                // or fails with something other than a duplicate key. Each pass first reads
                // MAX(inCodigo) and adds 1. On an empty table ISNULL turns the missing maximum
                // into 1, so the first code used is 2. When the table's highest code is 57, the
                // next one is 58.
                while (true)
                {

                    #region Validação
                    //Obtem o valor do código
                    intCodigo = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbCompras_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;

                    // The line number is counted per document, meaning the pair of document number
                    // and document type. A document with no lines yet gets 1, and one whose
                    // highest inNumero_Linha is 4 gets 5. A null teDocumento_Tipo is sent to this
                    // lookup as an empty string. Because this runs inside the retry loop, a retry
                    // also recomputes the line number.
                    intLinha = System.Convert.ToInt32(
                        coneccao.GetRegistos(
                            "SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Linhas WHERE inDocumento_Numero = @inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo",
                            new List<Connection.ParametrosSql>()
                            {
                                new Connection.ParametrosSql("@inDocumento_Numero", tabela.inDocumento_Numero.ToString()),
                                new Connection.ParametrosSql("@teDocumento_Tipo", tabela.teDocumento_Tipo ?? "")
                            }).Tables[0].Rows[0].ItemArray[0]);
                    #endregion

                    #region Calcula os preços e descrições correctas para artigos
                    // Article numbers -2, -1 and 0 skip the tbArtigos lookup and keep the model's
                    // own text. Any other number fills an empty or null description or reference
                    // from the article record, and a non-empty value from the model always wins.
                    // These lookups run outside the try block further down. So a missing article
                    // row (Rows[0]) or a failed parse throws out of the whole method instead of
                    // adding 0 to the result list.
                    if (tabela.inArtigo != -2 && tabela.inArtigo != -1 && tabela.inArtigo != 0)
                    {
                        // ISNULL makes a null teDesignacao come back as an empty string, so
                        // teDescricao is never null when it is taken from the article. The article
                        // number is appended to the SQL text as an int, so only digits and a
                        // possible minus sign enter the statement.
                        teDescricao = string.IsNullOrEmpty(tabela.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : tabela.teDescricao;
                        referencia = string.IsNullOrEmpty(tabela.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : tabela.teReferencia;
                    }
                    else
                    {
                        // For the special article numbers, the model's description and reference
                        // go into the insert unchanged, null included.
                        teDescricao = tabela.teDescricao;
                        referencia = tabela.teReferencia;
                    }

                    #region Cálculo dos preços
                    //Obtem o preço de venda e a Taxa de Iva para fazer os cálculos
                    if (tabela.nmCalculaPrecos == true && tabela.inArtigo != -2)
                    {
                        // Prices are computed from the article only when the model asks for it and
                        // the article is not -2. Articles -1 and 0 still reach these lookups. The
                        // article's moPreco_Venda, with null read as 0, becomes the unit gross
                        // price stored in moPreco_Unitario_Bruto. The decimal.Parse call reads it
                        // back from its string form.
                        moPreco_Custo = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        // The rate comes from tbIva, joined on the article's byIva code. int.Parse
                        // accepts only integer text, so nuTaxa must come back in that form or this
                        // line throws. If the article or its VAT row is missing, Rows[0] throws
                        // instead.
                        taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        // The unit is taken from the article as text. A null database value turns
                        // into an empty string through ToString on the DBNull item.
                        teUnidade = (coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                        // Casting taxa to decimal before dividing by 100 keeps the fraction; plain
                        // int division would make every rate below 100 equal 0. Example with price
                        // 10, rate 23, quantity 2: moIva = 20 × 0.23 = 4.6 and ivaUnitario = 10 ×
                        // 0.23 = 2.3.
                        moIva = (moPreco_Custo * (decimal)tabela.nuQuantidade) * ((decimal)taxa / 100);
                        ivaUnitario = (moPreco_Custo) * ((decimal)taxa / 100);
                        TotalBruto = moPreco_Custo * (decimal)tabela.nuQuantidade;
                        // In this branch no discount is applied, so the discounted total equals
                        // the gross total. With the example above both are 20. The discount fields
                        // taken from the model further down are stored as they are and do not
                        // change these totals.
                        TotalDes = moPreco_Custo * (decimal)tabela.nuQuantidade;
                        // The net total adds VAT on top of the discounted total: 20 × (0.23 + 1) =
                        // 24.6. It is the same as TotalDes plus moIva for this branch.
                        TotalLiquido = TotalDes * (((decimal)taxa / 100) + 1);
                        // The unit net price is the unit price plus VAT: 10 × 1.23 = 12.3.
                        // Multiplied by quantity 2 it gives the 24.6 of TotalLiquido.
                        dePrecoFinal = moPreco_Custo * (((decimal)taxa / 100) + 1);

                    }
                    else
                    {
                        // When prices are not computed, every money value comes straight from the
                        // model as the caller supplied it. No consistency between unit and total
                        // figures is checked here.
                        moPreco_Custo = (decimal)tabela.moPreco_Unitario_Bruto;
                        // The cast to int drops the fraction of the model's rate, so 6.5 is stored
                        // as 6 and 23.9 as 23.
                        taxa = (int)tabela.nuIva_Taxa;
                        teUnidade = tabela.teUnidade;

                        // These six values overwrite any computed ones from an earlier model, so
                        // each row's totals come only from its own model.
                        moIva = tabela.moIva_Total_Valor;
                        ivaUnitario = tabela.moIva_Unitario_Valor;
                        TotalBruto = tabela.moPreco_Total_Bruto;
                        TotalDes = tabela.moPreco_Total_Descontado;
                        TotalLiquido = tabela.moPreco_Total_Liquido;
                        dePrecoFinal = tabela.moPreco_Unitario_Liquido;
                    }
                    #endregion

                    #endregion


                    #region QUERY
                    //query
                    sequery = " INSERT INTO tbCompras_Linhas " +
                            "   (        inCodigo, " +
                            "       inEntidade,  " +
                            "         dhData, " +
                            "         inNumero_Linha,  " +
                            "         teDocumento_Tipo, " +
                            "        inDocumento_Numero," +
                            "      inArtigo,  " +
                            "       teArtigo_Codigo, " +
                            "        teReferencia,  " +
                            "       teDescricao, " +
                            "        byArmazem," +
                            "      teUnidade," +
                            "      nuQuantidade,  " +
                            "       nuIva_Taxa," +
                            "         teComplementar_Referencia," +
                            "      teComplementar_Marca," +
                            "      loStock," +
                            "       byOperador," +
                            "         dhData_Hora," +
                            "         teProcesso," +
                            "         byFilial," +
                            "       teReferencia_Fornecedor," +
                            "         dhData_Execucao," +
                            "         loGuia_Entrada," +
                            "         loGuia_Saida," +
                            "         loDocumento_Entrada," +
                            "         loDocumento_Saida," +
                            "         loEncomenda_Entrada," +
                            "         loEncomenda_Saida," +
                            "         loServico_Interno," +
                            "         loServico_Externo," +
                            "         loSeparados," +
                            "         loNumero_Serie," +
                            "         loMovimentou_Stock," +
                            "         loIntegrado," +
                            "         loGenerico," +
                            "         nuLargura," +
                            "         nuAltura," +
                            "         moPreco_Unitario_Bruto," +
                            "         moPreco_Unitario_Liquido," +
                            "         moIva_Unitario_Valor," +
                            "         moIva_Total_Valor," +
                            "         moPreco_Total_Bruto," +
                            "         moPreco_Total_Descontado," +
                            "         moPreco_Total_Liquido," +
                            "     nuDesconto_Linha_Primeiro_Percentagem  ," +
                            "     nuDesconto_Linha_Segundo_Percentagem  ," +
                            "     nuDesconto_Linha_Terceiro_Percentagem  ," +
                            "     nuDesconto_Linha_Quarto_Percentagem  ," +
                            "     nuDesconto_Linha_Quinto_Percentagem  ," +
                            "     nuDesconto_Linha_Percentagem  ," +
                            "     moDesconto_Linha_Unitario_Valor  ," +
                            "     moDesconto_Linha_Total_Valor  ," +
                            "     nuDesconto_Comercial_Percentagem  ," +
                            "     moDesconto_Comercial_Unitario_Valor  ," +
                            "     moDesconto_Comercial_Total_Valor  ," +
                            "     moDesconto_Unitario_Valor  ," +
                            "     moDesconto_Total_Valor  ," +
                            "     nuDesconto_Percentagem," +
                            "     inMotivo_Isencao," +
                            "     moPreco_Unitario_Descontado," +
                            "     teGuia_Tipo," +
                            "     inGuia_Codigo," +
                            "     inGuia_Numero," +
                            "     teEncomenda_Tipo," +
                            "     inEncomenda_Codigo," +
                            "     inEncomenda_Numero," +
                            "     tePosicao," +
                            "     moPreco_Medio," +
                            "     moPreco_Total_Descontado_Com_Iva," +
                            "    moPreco_Unitario_Bruto_Com_Iva  ) " +
                            "   VALUES   " +
                            " (     " +
                            "     @inCodigo," +
                            "     @inEntidade, " +
                            "       @dhData, " +
                            "       @inNumero_Linha, " +
                            "       @teDocumento_Tipo," +
                            "       @inDocumento_Numero," +
                            "     @inArtigo, " +
                            "     @teArtigo_Codigo, " +
                            "     @teReferencia, " +
                            "     @teDescricao," +
                            "     @byArmazem," +
                            "       @teUnidade, " +
                            "     @nuQuantidade, " +
                            "     @nuIva_Taxa," +
                            "       @teComplementar_Referencia," +
                            "     @teComplementar_Marca," +
                            "     @loStock," +
                            "       @byOperador, " +
                            "       @dhData_Hora," +
                            "       @teProcesso," +
                            "       @byFilial," +
                            "     @teReferencia_Fornecedor," +
                            "       @dhData_Execucao," +
                            "       @loGuia_Entrada," +
                            "       @loGuia_Saida," +
                            "       @loDocumento_Entrada," +
                            "       @loDocumento_Saida," +
                            "       @loEncomenda_Entrada," +
                            "       @loEncomenda_Saida," +
                            "       @loServico_Interno," +
                            "       @loServico_Externo," +
                            "       @loSeparados," +
                            "       @loNumero_Serie," +
                            "       @loMovimentou_Stock," +
                            "       @loIntegrado," +
                            "       @loGenerico," +
                            "       @nuLargura," +
                            "       @nuAltura," +
                            "       @moPreco_Unitario_Bruto," +
                            "       @moPreco_Unitario_Liquido," +
                            "       @moIva_Unitario_Valor," +
                            "       @moIva_Total_Valor," +
                            "       @moPreco_Total_Bruto," +
                            "       @moPreco_Total_Descontado," +
                            "       @moPreco_Total_Liquido," +
                            "        @nuDesconto_Linha_Primeiro_Percentagem  , " +
                            "        @nuDesconto_Linha_Segundo_Percentagem  , " +
                            "        @nuDesconto_Linha_Terceiro_Percentagem  , " +
                            "        @nuDesconto_Linha_Quarto_Percentagem  , " +
                            "        @nuDesconto_Linha_Quinto_Percentagem  , " +
                            "        @nuDesconto_Linha_Percentagem  , " +
                            "        @moDesconto_Linha_Unitario_Valor  , " +
                            "        @moDesconto_Linha_Total_Valor  , " +
                            "        @nuDesconto_Comercial_Percentagem  , " +
                            "        @moDesconto_Comercial_Unitario_Valor  , " +
                            "        @moDesconto_Comercial_Total_Valor  , " +
                            "        @moDesconto_Unitario_Valor  , " +
                            "        @moDesconto_Total_Valor  , " +
                            "           @nuDesconto_Percentagem, " +
                            "           @inMotivo_Isencao, " +
                            "           @moPreco_Unitario_Descontado, " +
                            "           @teGuia_Tipo, " +
                            "           @inGuia_Codigo, " +
                            "           @inGuia_Numero, " +
                            "          @teEncomenda_Tipo, " +
                            "           @inEncomenda_Codigo, " +
                            "           @inEncomenda_Numero, " +
                            "           @tePosicao, " +
                            "           @moPreco_Medio, " +
                            "           @moPreco_Total_Descontado_Com_Iva," +
                            "          @moPreco_Unitario_Bruto_Com_Iva " +
                            "   );";
                    #endregion

                    #region Parametros
                    // A new parameter list is built on every pass, including retries, so the list
                    // never holds duplicates from an earlier attempt. The names match the
                    // @-placeholders of the INSERT above one for one.
                    List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

                    // The code computed at the top of this pass is inserted explicitly and is also
                    // what gets added to the result list on success.
                    parametros.Add(new Connection.ParametrosSql("@inCodigo", intCodigo));
                    parametros.Add(new Connection.ParametrosSql("@inEntidade", tabela.inEntidade));
                    // Dates travel as text in a "yyyy-MM-dd HH:mm:ss" pattern, so anything below
                    // whole seconds is dropped before the row is written. The same format is used
                    // for dhData_Hora and dhData_Execucao.
                    parametros.Add(new Connection.ParametrosSql("@dhData", tabela.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                    // The line number comes from the MAX+1 lookup, not from the model's
                    // inNumero_Linha, which this method ignores.
                    parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", intLinha));
                    parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", tabela.teDocumento_Tipo));
                    parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", tabela.inDocumento_Numero));
                    parametros.Add(new Connection.ParametrosSql("@inArtigo", tabela.inArtigo));
                    parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", tabela.teArtigo_Codigo));
                    // Reference and description use the resolved values from the article step, not
                    // the raw model fields, so tbArtigos text can replace empty model text.
                    parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                    parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                    parametros.Add(new Connection.ParametrosSql("@byArmazem", tabela.byArmazem));
                    parametros.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                    parametros.Add(new Connection.ParametrosSql("@nuQuantidade", tabela.nuQuantidade));
                    parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", taxa));
                    parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", tabela.teComplementar_Referencia));
                    parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", tabela.teComplementar_Marca));
                    parametros.Add(new Connection.ParametrosSql("@loStock", tabela.loStock));
                    parametros.Add(new Connection.ParametrosSql("@byOperador", tabela.byOperador));
                    parametros.Add(new Connection.ParametrosSql("@dhData_Hora", tabela.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                    parametros.Add(new Connection.ParametrosSql("@teProcesso", tabela.teProcesso));
                    parametros.Add(new Connection.ParametrosSql("@byFilial", tabela.byFilial));
                    parametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", tabela.teReferencia_Fornecedor));
                    parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", tabela.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                    parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", tabela.loGuia_Entrada));
                    parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", tabela.loGuia_Saida));
                    parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", tabela.loDocumento_Entrada));
                    parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", tabela.loDocumento_Saida));
                    parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", tabela.loEncomenda_Entrada));
                    parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", tabela.loEncomenda_Saida));
                    parametros.Add(new Connection.ParametrosSql("@loServico_Interno", tabela.loServico_Interno));
                    parametros.Add(new Connection.ParametrosSql("@loServico_Externo", tabela.loServico_Externo));
                    parametros.Add(new Connection.ParametrosSql("@loSeparados", tabela.loSeparados));
                    parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", tabela.loNumero_Serie));
                    parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", tabela.loMovimentou_Stock));
                    parametros.Add(new Connection.ParametrosSql("@loIntegrado", tabela.loIntegrado));
                    parametros.Add(new Connection.ParametrosSql("@loGenerico", tabela.loGenerico));
                    parametros.Add(new Connection.ParametrosSql("@nuLargura", tabela.nuLargura));
                    parametros.Add(new Connection.ParametrosSql("@nuAltura", tabela.nuAltura));
                    // The unit gross column receives moPreco_Custo. In the computed branch that is
                    // the article's sale price; otherwise it is the model's
                    // moPreco_Unitario_Bruto.
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Custo));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", dePrecoFinal));
                    parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", ivaUnitario));
                    parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", TotalBruto));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", TotalDes));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", TotalLiquido));
                    // All discount, order, guide and position fields pass through from the model
                    // untouched. The computed-price branch neither reads nor recalculates them.
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", tabela.nuDesconto_Linha_Primeiro_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", tabela.nuDesconto_Linha_Segundo_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", tabela.nuDesconto_Linha_Terceiro_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", tabela.nuDesconto_Linha_Quarto_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", tabela.nuDesconto_Linha_Quinto_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", tabela.nuDesconto_Linha_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", tabela.moDesconto_Linha_Unitario_Valor));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", tabela.moDesconto_Linha_Total_Valor));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", tabela.nuDesconto_Comercial_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", tabela.moDesconto_Comercial_Unitario_Valor));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", tabela.moDesconto_Comercial_Total_Valor));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", tabela.moDesconto_Unitario_Valor));
                    parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", tabela.moDesconto_Total_Valor));
                    parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", tabela.nuDesconto_Percentagem));
                    parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", tabela.inMotivo_Isencao));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", tabela.moPreco_Unitario_Descontado));
                    parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", tabela.teGuia_Tipo));
                    parametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", tabela.inGuia_Codigo));
                    parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", tabela.inGuia_Numero));
                    parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", tabela.teEncomenda_Tipo));
                    parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", tabela.inEncomenda_Codigo));
                    parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", tabela.inEncomenda_Numero));
                    parametros.Add(new Connection.ParametrosSql("@tePosicao", tabela.tePosicao));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Medio", tabela.moPreco_Medio));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", tabela.moPreco_Unitario_Bruto_Com_Iva));
                    parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", tabela.moPreco_Total_Descontado_Com_Iva));

                    #endregion

                    #region Try/Catch
                    try
                    {
                        // A successful insert records intCodigo and breaks out of the retry loop,
                        // so foreach moves on to the next model.
                        coneccao.SetExecuta(sequery, parametros);
                        saidatbCompras_Linhas.Add(intCodigo);
                        break;
                    }
                    catch (SqlException sqlEx)
                    {
                        // SQL Server error 2627 is a violation of a primary key or unique
                        // constraint. Here it means another row already took this inCodigo.
                        // continue restarts the while loop, which re-reads MAX(inCodigo) and the
                        // line number before trying again.
                        if (sqlEx.Number == 2627)
                            continue;

                        // Any other SQL error ends the attempts for this model only. A 0 marks the
                        // failure in the result list and the message is kept. The outer foreach
                        // still processes the remaining models.
                        saidatbCompras_Linhas.Add(0);
                        saiMensagem = sqlEx.Message;
                        break;
                    }
                    catch (Exception err)
                    {
                        // Non-SQL exceptions raised during execution are handled the same way: 0
                        // in the list, message kept, and the loop continues with the next model.
                        saidatbCompras_Linhas.Add(0);
                        saiMensagem = err.Message;
                        break;
                    }
                    #endregion
                }

            }
            // After all models are processed, and only when trataNulos is true, the stored
            // procedure WebTrataCamposNulls is run once with the table name. It runs even when
            // some inserts failed.
            if (trataNulos == true)
            {
                try
                {
                    // A failure here replaces saiMensagem but leaves the result list as it is. The
                    // caller can see codes for rows that were inserted together with an error
                    // message that came only from this call.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Linhas'");
                }
                catch (Exception err) { saiMensagem = err.Message; }
            }

            // The list always has the same count as modelo. An empty input yields an empty list
            // with "OK", but the null-handling procedure still runs if asked for.
            return saidatbCompras_Linhas;
        }
        
        /// <summary>
        /// Same insert as AdicionaLinha except in how the code is obtained. inCodigo is not sent at
        /// all; the database assigns it and the OUTPUT clause returns it. That removes the MAX+1
        /// query and the retry loop. This version also writes byVendas_Tipo, inVenda_Numero and
        /// teVenda_Tipo. The result list and saiMensagem follow the same one-entry-per-model rule.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<Model.Zensazo.tbCompras_Linhas_Model> modelo, Boolean trataNulos, out string saiMensagem)
        {
            List<int> saidatbCompras_Linhas = new List<int>();
            //Declarações
            string sequery = string.Empty;
            int intCodigo = 0;
            int intLinha = 0;

            //Artigo
            decimal moPreco_Custo = 0;
            int taxa = 0;
            string teUnidade = "";
            string referencia = "";
            string teDescricao = "";

            //Linha
            decimal moIva = 0;
            decimal ivaUnitario = 0;
            decimal TotalBruto = 0;
            decimal TotalDes = 0;
            decimal TotalLiquido = 0;
            decimal dePrecoFinal = 0;

            saiMensagem = "OK";
            // Each model is handled in one pass with no retry. Every insert either adds its
            // generated code or 0, then processing moves on.
            foreach (Model.Zensazo.tbCompras_Linhas_Model tabela in modelo)
            {

                #region Validação


                // The per-document line number is still computed with MAX+1 before the insert. A
                // null document type is again looked up as an empty string. As before, models for
                // the same document get 1, 2, 3… in list order, because each insert is visible to
                // the next lookup.
                intLinha = System.Convert.ToInt32(
                    coneccao.GetRegistos(
                        "SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Linhas WHERE inDocumento_Numero = @inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo",
                        new List<Connection.ParametrosSql>()
                        {
                            new Connection.ParametrosSql("@inDocumento_Numero", tabela.inDocumento_Numero.ToString()),
                            new Connection.ParametrosSql("@teDocumento_Tipo", tabela.teDocumento_Tipo ?? "")
                        }).Tables[0].Rows[0].ItemArray[0]);
                #endregion
                #region Calcula os preços e descrições correctas para artigos
                // Article text resolution follows the same rules as in AdicionaLinha: -2, -1 and 0
                // keep the model's text, and other articles fill empty fields from tbArtigos. It
                // runs outside the try block, so lookup failures leave the method.
                if (tabela.inArtigo != -2 && tabela.inArtigo != -1 && tabela.inArtigo != 0)
                {
                    teDescricao = string.IsNullOrEmpty(tabela.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : tabela.teDescricao;
                    referencia = string.IsNullOrEmpty(tabela.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : tabela.teReferencia;
                }
                else
                {
                    teDescricao = tabela.teDescricao;
                    referencia = tabela.teReferencia;
                }

                #region Cálculo dos preços
                //Obtem o preço de venda e a Taxa de Iva para fazer os cálculos
                if (tabela.nmCalculaPrecos == true && tabela.inArtigo != -2)
                {
                    // Computed-price branch, identical to AdicionaLinha: the article's sale price,
                    // its VAT rate from tbIva and its unit. For example price 10 and rate 23 give
                    // a unit net price of 12.3.
                    moPreco_Custo = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = (coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + tabela.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                    // With quantity 3, price 10 and rate 23: moIva 6.9, TotalBruto and TotalDes
                    // 30, TotalLiquido 36.9.
                    moIva = (moPreco_Custo * (decimal)tabela.nuQuantidade) * ((decimal)taxa / 100);
                    ivaUnitario = (moPreco_Custo) * ((decimal)taxa / 100);
                    TotalBruto = moPreco_Custo * (decimal)tabela.nuQuantidade;
                    TotalDes = moPreco_Custo * (decimal)tabela.nuQuantidade;
                    TotalLiquido = TotalDes * (((decimal)taxa / 100) + 1);
                    dePrecoFinal = moPreco_Custo * (((decimal)taxa / 100) + 1);

                }
                else
                {
                    // Caller-supplied values are used as they are, with the VAT rate truncated to
                    // an int by the cast.
                    moPreco_Custo = (decimal)tabela.moPreco_Unitario_Bruto;
                    taxa = (int)tabela.nuIva_Taxa;
                    teUnidade = tabela.teUnidade;

                    moIva = tabela.moIva_Total_Valor;
                    ivaUnitario = tabela.moIva_Unitario_Valor;
                    TotalBruto = tabela.moPreco_Total_Bruto;
                    TotalDes = tabela.moPreco_Total_Descontado;
                    TotalLiquido = tabela.moPreco_Total_Liquido;
                    dePrecoFinal = tabela.moPreco_Unitario_Liquido;
                }
                #endregion

                #endregion


                #region QUERY
                //query
                sequery = " INSERT INTO tbCompras_Linhas " +
                        "   (        inEntidade,  " +
                        "         dhData, " +
                        "         inNumero_Linha,  " +
                        "         teDocumento_Tipo, " +
                        "        inDocumento_Numero," +
                        "      inArtigo,  " +
                        "       teArtigo_Codigo, " +
                        "        teReferencia,  " +
                        "       teDescricao, " +
                        "        byArmazem," +
                        "      teUnidade," +
                        "      nuQuantidade,  " +
                        "       nuIva_Taxa," +
                        "         teComplementar_Referencia," +
                        "      teComplementar_Marca," +
                        "      loStock," +
                        "       byOperador," +
                        "         dhData_Hora," +
                        "         teProcesso," +
                        "         byFilial," +
                        "       teReferencia_Fornecedor," +
                        "         dhData_Execucao," +
                        "         loGuia_Entrada," +
                        "         loGuia_Saida," +
                        "         loDocumento_Entrada," +
                        "         loDocumento_Saida," +
                        "         loEncomenda_Entrada," +
                        "         loEncomenda_Saida," +
                        "         loServico_Interno," +
                        "         loServico_Externo," +
                        "         loSeparados," +
                        "         loNumero_Serie," +
                        "         loMovimentou_Stock," +
                        "         loIntegrado," +
                        "         loGenerico," +
                        "         nuLargura," +
                        "         nuAltura," +
                        "         moPreco_Unitario_Bruto," +
                        "         moPreco_Unitario_Liquido," +
                        "         moIva_Unitario_Valor," +
                        "         moIva_Total_Valor," +
                        "         moPreco_Total_Bruto," +
                        "         moPreco_Total_Descontado," +
                        "         moPreco_Total_Liquido," +
                        "     nuDesconto_Linha_Primeiro_Percentagem  ," +
                        "     nuDesconto_Linha_Segundo_Percentagem  ," +
                        "     nuDesconto_Linha_Terceiro_Percentagem  ," +
                        "     nuDesconto_Linha_Quarto_Percentagem  ," +
                        "     nuDesconto_Linha_Quinto_Percentagem  ," +
                        "     nuDesconto_Linha_Percentagem  ," +
                        "     moDesconto_Linha_Unitario_Valor  ," +
                        "     moDesconto_Linha_Total_Valor  ," +
                        "     nuDesconto_Comercial_Percentagem  ," +
                        "     moDesconto_Comercial_Unitario_Valor  ," +
                        "     moDesconto_Comercial_Total_Valor  ," +
                        "     moDesconto_Unitario_Valor  ," +
                        "     moDesconto_Total_Valor  ," +
                        "     nuDesconto_Percentagem," +
                        "     inMotivo_Isencao," +
                        "     moPreco_Unitario_Descontado," +
                        "     teGuia_Tipo," +
                        "     inGuia_Codigo," +
                        "     inGuia_Numero," +
                        "     teEncomenda_Tipo," +
                        "     inEncomenda_Codigo," +
                        "     inEncomenda_Numero," +
                        "     tePosicao," +
                        "     moPreco_Medio," +
                        "     moPreco_Total_Descontado_Com_Iva," +
                        "    moPreco_Unitario_Bruto_Com_Iva, " +
                        "    byVendas_Tipo, " +
                        "    inVenda_Numero, " +
                        "    teVenda_Tipo  ) " +
                        "   OUTPUT INSERTED.inCodigo VALUES   " +
                        " (     " +
                        "     @inEntidade, " +
                        "       @dhData, " +
                        "       @inNumero_Linha, " +
                        "       @teDocumento_Tipo," +
                        "       @inDocumento_Numero," +
                        "     @inArtigo, " +
                        "     @teArtigo_Codigo, " +
                        "     @teReferencia, " +
                        "     @teDescricao," +
                        "     @byArmazem," +
                        "       @teUnidade, " +
                        "     @nuQuantidade, " +
                        "     @nuIva_Taxa," +
                        "       @teComplementar_Referencia," +
                        "     @teComplementar_Marca," +
                        "     @loStock," +
                        "       @byOperador, " +
                        "       @dhData_Hora," +
                        "       @teProcesso," +
                        "       @byFilial," +
                        "     @teReferencia_Fornecedor," +
                        "       @dhData_Execucao," +
                        "       @loGuia_Entrada," +
                        "       @loGuia_Saida," +
                        "       @loDocumento_Entrada," +
                        "       @loDocumento_Saida," +
                        "       @loEncomenda_Entrada," +
                        "       @loEncomenda_Saida," +
                        "       @loServico_Interno," +
                        "       @loServico_Externo," +
                        "       @loSeparados," +
                        "       @loNumero_Serie," +
                        "       @loMovimentou_Stock," +
                        "       @loIntegrado," +
                        "       @loGenerico," +
                        "       @nuLargura," +
                        "       @nuAltura," +
                        "       @moPreco_Unitario_Bruto," +
                        "       @moPreco_Unitario_Liquido," +
                        "       @moIva_Unitario_Valor," +
                        "       @moIva_Total_Valor," +
                        "       @moPreco_Total_Bruto," +
                        "       @moPreco_Total_Descontado," +
                        "       @moPreco_Total_Liquido," +
                        "        @nuDesconto_Linha_Primeiro_Percentagem  , " +
                        "        @nuDesconto_Linha_Segundo_Percentagem  , " +
                        "        @nuDesconto_Linha_Terceiro_Percentagem  , " +
                        "        @nuDesconto_Linha_Quarto_Percentagem  , " +
                        "        @nuDesconto_Linha_Quinto_Percentagem  , " +
                        "        @nuDesconto_Linha_Percentagem  , " +
                        "        @moDesconto_Linha_Unitario_Valor  , " +
                        "        @moDesconto_Linha_Total_Valor  , " +
                        "        @nuDesconto_Comercial_Percentagem  , " +
                        "        @moDesconto_Comercial_Unitario_Valor  , " +
                        "        @moDesconto_Comercial_Total_Valor  , " +
                        "        @moDesconto_Unitario_Valor  , " +
                        "        @moDesconto_Total_Valor  , " +
                        "           @nuDesconto_Percentagem, " +
                        "           @inMotivo_Isencao, " +
                        "           @moPreco_Unitario_Descontado, " +
                        "           @teGuia_Tipo, " +
                        "           @inGuia_Codigo, " +
                        "           @inGuia_Numero, " +
                        "          @teEncomenda_Tipo, " +
                        "           @inEncomenda_Codigo, " +
                        "           @inEncomenda_Numero, " +
                        "           @tePosicao, " +
                        "           @moPreco_Medio, " +
                        "           @moPreco_Total_Descontado_Com_Iva," +
                        "          @moPreco_Unitario_Bruto_Com_Iva, " +
                        "          @byVendas_Tipo, " +
                        "          @inVenda_Numero, " +
                        "          @teVenda_Tipo " +
                        "   );";
                #endregion


                

                #region Parametros
                // There is no @inCodigo here because the column is absent from the INSERT. The
                // three sale-link parameters at the end complete the list.
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

                // Values map from the model or from the resolved locals exactly as in
                // AdicionaLinha, including dates formatted to whole seconds.
                parametros.Add(new Connection.ParametrosSql("@inEntidade", tabela.inEntidade));
                parametros.Add(new Connection.ParametrosSql("@dhData", tabela.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", intLinha));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", tabela.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", tabela.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@inArtigo", tabela.inArtigo));
                parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", tabela.teArtigo_Codigo));
                parametros.Add(new Connection.ParametrosSql("@teReferencia", referencia));
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                parametros.Add(new Connection.ParametrosSql("@byArmazem", tabela.byArmazem));
                parametros.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", tabela.nuQuantidade));
                parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", taxa));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", tabela.teComplementar_Referencia));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", tabela.teComplementar_Marca));
                parametros.Add(new Connection.ParametrosSql("@loStock", tabela.loStock));
                parametros.Add(new Connection.ParametrosSql("@byOperador", tabela.byOperador));
                parametros.Add(new Connection.ParametrosSql("@dhData_Hora", tabela.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@teProcesso", tabela.teProcesso));
                parametros.Add(new Connection.ParametrosSql("@byFilial", tabela.byFilial));
                parametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", tabela.teReferencia_Fornecedor));
                parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", tabela.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", tabela.loGuia_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", tabela.loGuia_Saida));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", tabela.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", tabela.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", tabela.loEncomenda_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", tabela.loEncomenda_Saida));
                parametros.Add(new Connection.ParametrosSql("@loServico_Interno", tabela.loServico_Interno));
                parametros.Add(new Connection.ParametrosSql("@loServico_Externo", tabela.loServico_Externo));
                parametros.Add(new Connection.ParametrosSql("@loSeparados", tabela.loSeparados));
                parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", tabela.loNumero_Serie));
                parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", tabela.loMovimentou_Stock));
                parametros.Add(new Connection.ParametrosSql("@loIntegrado", tabela.loIntegrado));
                parametros.Add(new Connection.ParametrosSql("@loGenerico", tabela.loGenerico));
                parametros.Add(new Connection.ParametrosSql("@nuLargura", tabela.nuLargura));
                parametros.Add(new Connection.ParametrosSql("@nuAltura", tabela.nuAltura));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Custo));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", dePrecoFinal));
                parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", ivaUnitario));
                parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", TotalBruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", TotalDes));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", TotalLiquido));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", tabela.nuDesconto_Linha_Primeiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", tabela.nuDesconto_Linha_Segundo_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", tabela.nuDesconto_Linha_Terceiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", tabela.nuDesconto_Linha_Quarto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", tabela.nuDesconto_Linha_Quinto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", tabela.nuDesconto_Linha_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", tabela.moDesconto_Linha_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", tabela.moDesconto_Linha_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", tabela.nuDesconto_Comercial_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", tabela.moDesconto_Comercial_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", tabela.moDesconto_Comercial_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", tabela.moDesconto_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", tabela.moDesconto_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", tabela.nuDesconto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", tabela.inMotivo_Isencao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", tabela.moPreco_Unitario_Descontado));
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", tabela.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", tabela.inGuia_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", tabela.inGuia_Numero));
                parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", tabela.teEncomenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", tabela.inEncomenda_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", tabela.inEncomenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@tePosicao", tabela.tePosicao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Medio", tabela.moPreco_Medio));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", tabela.moPreco_Unitario_Bruto_Com_Iva));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", tabela.moPreco_Total_Descontado_Com_Iva));
                // These sale-link fields are only written by this insert path. AdicionaLinha
                // leaves them to the column defaults or to the null-handling procedure.
                parametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", tabela.byVendas_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inVenda_Numero", tabela.inVenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", tabela.teVenda_Tipo));

                #endregion

                #region Try/Catch
                try
                {
                    // The INSERT goes through GetRegistos rather than SetExecuta because OUTPUT
                    // INSERTED.inCodigo turns it into a statement that returns one row. Its first
                    // cell is the new code.
                    intCodigo = Convert.ToInt32(coneccao.GetRegistos(sequery, parametros).Tables[0].Rows[0].ItemArray[0]);
                    saidatbCompras_Linhas.Add(intCodigo);
                }
                catch (SqlException sqlEx)
                {

                    // A SQL error is recorded as 0 with its message, with no special case for
                    // duplicates, since this path never chooses a code itself.
                    saidatbCompras_Linhas.Add(0);
                    saiMensagem = sqlEx.Message;
                }
                catch (Exception err)
                {
                    saidatbCompras_Linhas.Add(0);
                    saiMensagem = err.Message;
                }
                #endregion


            }
            // Same optional, single null-handling call after all inserts, with its error replacing
            // the message.
            if (trataNulos == true)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Linhas'");
                }
                catch (Exception err) { saiMensagem = err.Message; }
            }

            // One entry per model, in order, generated code or 0.
            return saidatbCompras_Linhas;
        }

        /// <summary>
        /// Changes only the quantity of the row identified by inCodigo. When apagaSeQuantidadeZero
        /// is set and the quantity is exactly 0, the row is deleted instead. Prices and totals are
        /// not recalculated, so they keep the values they had for the old quantity. Returns true
        /// with "OK" when the statement ran, whether or not any row matched that code.
        /// </summary>
        public bool AlteraLinha(Model.Zensazo.tbCompras_Linhas_Model modelo, Boolean apagaSeQuantidadeZero, out string saiMensagem)
        {
            //Declarações
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Both conditions must hold for a delete: a zero quantity with the flag off still runs
            // the UPDATE and stores 0.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                query.Append("DELETE FROM tbCompras_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {

                #region Query
                //query
                query.Append("UPDATE [tbCompras_Linhas]");
                query.Append("      SET");
                // The Append calls add no separators, so each fragment carries its own leading
                // spaces or tab characters to keep the SQL words apart.
                query.Append("		     [nuQuantidade] = @nuQuantidade");
                query.Append("		WHERE inCodigo = @inCodigo");
                #endregion


                #region Parametros
                // The quantity is passed as its ToString text, so the database receives the string
                // form of the number instead of a typed numeric value.
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                #endregion
            }

            #region Parametros
            // @inCodigo is added after the branch because both the DELETE and the UPDATE filter on
            // it.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            #endregion

            #region Try/Catch
            try
            {
                // Any exception, including one from a missing connection, becomes false plus its
                // message. Nothing propagates to the caller.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = err.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Overwrites almost every column of the row identified by inCodigo with the model's
        /// values, or deletes the row when apagaSeQuantidadeZero is set and the quantity is 0.
        /// Unlike the inserts, it does no article lookup and no price calculation. The model must
        /// already hold consistent totals, and any field left at its default overwrites the stored
        /// value.
        /// </summary>
        public bool AlteraLinhaZensazo(Model.Zensazo.tbCompras_Linhas_Model modelo, Boolean apagaSeQuantidadeZero, out string saiMensagem)
        {
            //Declarações
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // Same delete rule as AlteraLinha: the flag must be on and the quantity must be
            // exactly zero.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                query.Append("DELETE FROM tbCompras_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {

                #region Query
                //query
                query.Append("UPDATE [tbCompras_Linhas]");
                query.Append("      SET");
                // The SET list starts without a comma and every later column starts with one, so a
                // column added here must follow that pattern or the statement breaks.
                query.Append("		     [inEntidade] = @inEntidade");
                query.Append("		     ,[dhData] = @dhData");
                // The line number is written from the model, not recomputed. Changing
                // inNumero_Linha, the document number or the document type here moves the line
                // without checking the numbering of either document.
                query.Append("		     ,[inNumero_Linha] = @inNumero_Linha");
                query.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
                query.Append("		     ,[inDocumento_Numero] = @inDocumento_Numero");
                query.Append("		     ,[loDocumento_Entrada] = @loDocumento_Entrada");
                query.Append("		     ,[loDocumento_Saida] = @loDocumento_Saida");
                query.Append("		     ,[teGuia_Tipo] = @teGuia_Tipo");
                query.Append("		     ,[inGuia_Numero] = @inGuia_Numero");
                query.Append("		     ,[inGuia_Codigo] = @inGuia_Codigo");
                query.Append("		     ,[loGuia_Entrada] = @loGuia_Entrada");
                query.Append("		     ,[loGuia_Saida] = @loGuia_Saida");
                query.Append("		     ,[teEncomenda_Tipo] = @teEncomenda_Tipo");
                query.Append("		     ,[inEncomenda_Numero] = @inEncomenda_Numero");
                query.Append("		     ,[inEncomenda_Codigo] = @inEncomenda_Codigo");
                query.Append("		     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                query.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
                query.Append("		     ,[inArtigo] = @inArtigo");
                query.Append("		     ,[teArtigo_Codigo] = @teArtigo_Codigo");
                query.Append("		     ,[teReferencia] = @teReferencia");
                query.Append("		     ,[teDescricao] = @teDescricao");
                query.Append("		     ,[byArmazem] = @byArmazem");
                query.Append("		     ,[teUnidade] = @teUnidade");
                // This update also covers columns that neither insert writes, such as inViatura,
                // loVendido and inArtigo_Debitar. It is the only method in this class that sets
                // them.
                query.Append("		     ,[inViatura] = @inViatura");
                query.Append("		     ,[moPreco_Medio] = @moPreco_Medio");
                query.Append("		     ,[moPreco_Unitario_Bruto] = @moPreco_Unitario_Bruto");
                query.Append("		     ,[moPreco_Unitario_Descontado] = @moPreco_Unitario_Descontado");
                query.Append("		     ,[moPreco_Unitario_Liquido] = @moPreco_Unitario_Liquido");
                query.Append("		     ,[nuQuantidade] = @nuQuantidade");
                query.Append("		     ,[nuLargura] = @nuLargura");
                query.Append("		     ,[nuAltura] = @nuAltura");
                query.Append("		     ,[nuDesconto_Linha_Primeiro_Percentagem] = @nuDesconto_Linha_Primeiro_Percentagem");
                query.Append("		     ,[nuDesconto_Linha_Segundo_Percentagem] = @nuDesconto_Linha_Segundo_Percentagem");
                query.Append("		     ,[nuDesconto_Linha_Terceiro_Percentagem] = @nuDesconto_Linha_Terceiro_Percentagem");
                query.Append("		     ,[nuDesconto_Linha_Quarto_Percentagem] = @nuDesconto_Linha_Quarto_Percentagem");
                query.Append("		     ,[nuDesconto_Linha_Quinto_Percentagem] = @nuDesconto_Linha_Quinto_Percentagem");
                query.Append("		     ,[nuDesconto_Linha_Percentagem] = @nuDesconto_Linha_Percentagem");
                query.Append("		     ,[moDesconto_Linha_Unitario_Valor] = @moDesconto_Linha_Unitario_Valor");
                query.Append("		     ,[moDesconto_Linha_Total_Valor] = @moDesconto_Linha_Total_Valor");
                query.Append("		     ,[nuDesconto_Comercial_Percentagem] = @nuDesconto_Comercial_Percentagem");
                query.Append("		     ,[moDesconto_Comercial_Unitario_Valor] = @moDesconto_Comercial_Unitario_Valor");
                query.Append("		     ,[moDesconto_Comercial_Total_Valor] = @moDesconto_Comercial_Total_Valor");
                query.Append("		     ,[moDesconto_Unitario_Valor] = @moDesconto_Unitario_Valor");
                query.Append("		     ,[moDesconto_Total_Valor] = @moDesconto_Total_Valor");
                query.Append("		     ,[nuDesconto_Percentagem] = @nuDesconto_Percentagem");
                query.Append("		     ,[nuIva_Taxa] = @nuIva_Taxa");
                query.Append("		     ,[moIva_Unitario_Valor] = @moIva_Unitario_Valor");
                query.Append("		     ,[moIva_Total_Valor] = @moIva_Total_Valor");
                query.Append("		     ,[moPreco_Total_Bruto] = @moPreco_Total_Bruto");
                query.Append("		     ,[moPreco_Total_Descontado] = @moPreco_Total_Descontado");
                query.Append("		     ,[moPreco_Total_Liquido] = @moPreco_Total_Liquido");
                query.Append("		     ,[teComplementar_Referencia] = @teComplementar_Referencia");
                query.Append("		     ,[teComplementar_Marca] = @teComplementar_Marca");
                query.Append("		     ,[teComplementar_Serie] = @teComplementar_Serie");
                query.Append("		     ,[loServico_Interno] = @loServico_Interno");
                query.Append("		     ,[loServico_Externo] = @loServico_Externo");
                query.Append("		     ,[loStock] = @loStock");
                query.Append("		     ,[loNumero_Serie] = @loNumero_Serie");
                query.Append("		     ,[tePosicao] = @tePosicao");
                query.Append("		     ,[loMovimentou_Stock] = @loMovimentou_Stock");
                query.Append("		     ,[loIntegrado] = @loIntegrado");
                query.Append("		     ,[byIntegracao_Tipo] = @byIntegracao_Tipo");
                query.Append("		     ,[byPosto_Integrador] = @byPosto_Integrador");
                query.Append("		     ,[inVendas_Codigo] = @inVendas_Codigo");
                query.Append("		     ,[byVendas_Tipo] = @byVendas_Tipo");
                query.Append("		     ,[loGenerico] = @loGenerico");
                query.Append("		     ,[loVendido] = @loVendido");
                query.Append("		     ,[teVenda_Tipo] = @teVenda_Tipo");
                query.Append("		     ,[inVenda_Numero] = @inVenda_Numero");
                query.Append("		     ,[moVenda_Preco] = @moVenda_Preco");
                query.Append("		     ,[inVenda_Cliente] = @inVenda_Cliente");
                query.Append("		     ,[dhData_Hora] = @dhData_Hora");
                query.Append("		     ,[teProcesso] = @teProcesso");
                query.Append("		     ,[byFilial] = @byFilial");
                query.Append("		     ,[byOperador] = @byOperador");
                query.Append("		     ,[byVendedor] = @byVendedor");
                query.Append("		     ,[teReferencia_Fornecedor] = @teReferencia_Fornecedor");
                query.Append("		     ,[dhData_Execucao] = @dhData_Execucao");
                query.Append("		     ,[inEquivalencia_Externa] = @inEquivalencia_Externa");
                query.Append("		     ,[loAcumulacao] = @loAcumulacao");
                query.Append("		     ,[moPreco_Total_Descontado_Portes] = @moPreco_Total_Descontado_Portes");
                query.Append("		     ,[moPreco_Unitario_Bruto_Com_Iva] = @moPreco_Unitario_Bruto_Com_Iva");
                query.Append("		     ,[moPreco_Total_Descontado_Com_Iva] = @moPreco_Total_Descontado_Com_Iva");
                query.Append("		     ,[inMotivo_Isencao] = @inMotivo_Isencao");
                query.Append("		     ,[inVestuario] = @inVestuario");
                query.Append("		     ,[loPreco_Atualizado] = @loPreco_Atualizado");
                query.Append("		     ,[nuSeparados_Quantidade] = @nuSeparados_Quantidade");
                query.Append("		     ,[loSeparados] = @loSeparados");
                query.Append("		     ,[inArtigo_Debitar] = @inArtigo_Debitar");
                query.Append("		WHERE inCodigo = @inCodigo");
                #endregion


                #region Parametros
                // Every @-name used in the SET list needs a matching entry here. The list is built
                // in the same order as the columns to make that easy to check.
                parametros.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
                parametros.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", modelo.inGuia_Codigo));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
                parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", modelo.teEncomenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", modelo.inEncomenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", modelo.inEncomenda_Codigo));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
                parametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
                parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", modelo.teArtigo_Codigo));
                parametros.Add(new Connection.ParametrosSql("@teReferencia", modelo.teReferencia));
                parametros.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
                parametros.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
                parametros.Add(new Connection.ParametrosSql("@teUnidade", modelo.teUnidade));
                parametros.Add(new Connection.ParametrosSql("@inViatura", modelo.inViatura));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Medio", modelo.moPreco_Medio));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", modelo.moPreco_Unitario_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", modelo.moPreco_Unitario_Descontado));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", modelo.moPreco_Unitario_Liquido));
                // As in AlteraLinha, the quantity travels as text while the other numeric fields
                // are passed as their own values.
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                parametros.Add(new Connection.ParametrosSql("@nuLargura", modelo.nuLargura));
                parametros.Add(new Connection.ParametrosSql("@nuAltura", modelo.nuAltura));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", modelo.nuDesconto_Linha_Primeiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", modelo.nuDesconto_Linha_Segundo_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", modelo.nuDesconto_Linha_Terceiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", modelo.nuDesconto_Linha_Quarto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", modelo.nuDesconto_Linha_Quinto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", modelo.nuDesconto_Linha_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", modelo.moDesconto_Linha_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", modelo.moDesconto_Linha_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", modelo.nuDesconto_Comercial_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", modelo.moDesconto_Comercial_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", modelo.moDesconto_Comercial_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", modelo.moDesconto_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", modelo.moDesconto_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", modelo.nuDesconto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", modelo.nuIva_Taxa));
                parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", modelo.moIva_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", modelo.moIva_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", modelo.moPreco_Total_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", modelo.moPreco_Total_Descontado));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", modelo.moPreco_Total_Liquido));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", modelo.teComplementar_Referencia));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", modelo.teComplementar_Marca));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Serie", modelo.teComplementar_Serie));
                parametros.Add(new Connection.ParametrosSql("@loServico_Interno", modelo.loServico_Interno));
                parametros.Add(new Connection.ParametrosSql("@loServico_Externo", modelo.loServico_Externo));
                parametros.Add(new Connection.ParametrosSql("@loStock", modelo.loStock));
                parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", modelo.loNumero_Serie));
                parametros.Add(new Connection.ParametrosSql("@tePosicao", modelo.tePosicao));
                parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", modelo.loMovimentou_Stock));
                parametros.Add(new Connection.ParametrosSql("@loIntegrado", modelo.loIntegrado));
                parametros.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", modelo.byIntegracao_Tipo));
                parametros.Add(new Connection.ParametrosSql("@byPosto_Integrador", modelo.byPosto_Integrador));
                parametros.Add(new Connection.ParametrosSql("@inVendas_Codigo", modelo.inVendas_Codigo));
                parametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", modelo.byVendas_Tipo));
                parametros.Add(new Connection.ParametrosSql("@loGenerico", modelo.loGenerico));
                parametros.Add(new Connection.ParametrosSql("@loVendido", modelo.loVendido));
                parametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", modelo.teVenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inVenda_Numero", modelo.inVenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@moVenda_Preco", modelo.moVenda_Preco));
                parametros.Add(new Connection.ParametrosSql("@inVenda_Cliente", modelo.inVenda_Cliente));
                parametros.Add(new Connection.ParametrosSql("@dhData_Hora", modelo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
                parametros.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
                parametros.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
                parametros.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
                parametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", modelo.teReferencia_Fornecedor));
                parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@inEquivalencia_Externa", modelo.inEquivalencia_Externa));
                parametros.Add(new Connection.ParametrosSql("@loAcumulacao", modelo.loAcumulacao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Portes", modelo.moPreco_Total_Descontado_Portes));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", modelo.moPreco_Unitario_Bruto_Com_Iva));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", modelo.moPreco_Total_Descontado_Com_Iva));
                parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
                parametros.Add(new Connection.ParametrosSql("@inVestuario", modelo.inVestuario));
                parametros.Add(new Connection.ParametrosSql("@loPreco_Atualizado", modelo.loPreco_Atualizado));
                parametros.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", modelo.nuSeparados_Quantidade));
                parametros.Add(new Connection.ParametrosSql("@loSeparados", modelo.loSeparados));
                parametros.Add(new Connection.ParametrosSql("@inArtigo_Debitar", modelo.inArtigo_Debitar));
            }
            // Added outside the else block so that the DELETE path also has its key.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            #endregion

            #region Try/Catch
            try
            {
                // A statement that matches no row still returns true, because only exceptions are
                // treated as failure.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = err.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Rewrites only the six entry/exit flags for documents, orders and guides on the row
        /// identified by inCodigo. Quantities and prices stay as they are. The model needs a valid
        /// inCodigo and those six flags; every other field is ignored.
        /// </summary>
        public bool AlteraCamposStock(Model.Zensazo.tbCompras_Linhas_Model modelo, out string saiMensagem)
        {
            //Declarações
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            #region Query
            //query
            query.Append("UPDATE [tbCompras_Linhas]");
            query.Append("      SET");
            query.Append("		     [loDocumento_Entrada] = @loDocumento_Entrada");
            query.Append("		     ,[loDocumento_Saida] = @loDocumento_Saida");
            query.Append("		     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
            query.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            query.Append("		     ,[loGuia_Entrada] = @loGuia_Entrada");
            query.Append("		     ,[loGuia_Saida] = @loGuia_Saida");

            // Without this WHERE every row in the table would be updated. inCodigo is the only key
            // used.
            query.Append("		WHERE inCodigo = @inCodigo");
            #endregion

            #region Parametros
            parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
            parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
            parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
            parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
            parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));


            // The key travels as text, like the other single-row updates in this class.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            #endregion

            #region Try/Catch
            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = err.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Links purchase lines to a sale by setting the sale type, number and kind on every line
        /// of one document. The document is identified by teLinha_Tipo (type) and inLinha_Numero
        /// (number). Despite its name, inLinha_Numero is matched against inDocumento_Numero, so the
        /// whole document's lines change, not one line. Returns true even when no line matched.
        /// </summary>
        public bool AlteraCamposVenda(string teLinha_Tipo, int inLinha_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            //Declarações
            string query = "UPDATE tbCompras_Linhas " +
            "SET " +
             "    byVendas_Tipo=@byVendasTipo, " +
             "    inVenda_Numero=@inVendaNumero, " +
             "    teVenda_Tipo=@teVendaTipo " +
            "WHERE " +
                    "  inDocumento_Numero=@inDocumentoNumero " +
                "AND teDocumento_Tipo=@teDocumentoTipo ";
            // All values are sent as strings. teVenda_Tipo and teLinha_Tipo are called with
            // ToString, so a null for either throws here. Because that happens before the try
            // block, the exception reaches the caller instead of becoming saiMensagem.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@byVendasTipo", byVenda_Tipo.ToString()),
                new Connection.ParametrosSql("@inVendaNumero", inVenda_Numero.ToString()),
                new Connection.ParametrosSql("@teVendaTipo", teVenda_Tipo.ToString()),
                new Connection.ParametrosSql("@inDocumentoNumero", inLinha_Numero.ToString()),
                new Connection.ParametrosSql("@teDocumentoTipo", teLinha_Tipo.ToString())
            };

            #region Try/Catch
            try
            {
                // The query is already a string, so ToString just returns it. Failures become
                // false plus the message.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = err.Message;
                return false;
            }
            #endregion
        }

        public List<Model.Zensazo.tbCompras_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string tePosicao, string ficheiro)
        {
            //Declarações
            string parametros = "";
            List<Connection.ParametrosSql> parametro = new List<Connection.ParametrosSql>();
            // The file is read on every call, so changes to the template take effect without a
            // restart.
            string query = QueryPrincipal(ficheiro);


            #region Parâmetros

            #region Código
            // Each enabled clause puts back the same @-name it replaced. That name now appears in
            // the SQL as a real parameter, and the matching entry goes into parametro. Order
            // matters: a later Replace of the same name would expand the clause again.
            if (inCodigo > 0)
            {
                parametros += " AND tbCompras_Linhas.inCodigo = @inCodigo";
                // String.Replace changes every occurrence, so a placeholder used twice in the
                // template becomes the clause twice. Both copies then refer to the same parameter.
                query = query.Replace("@inCodigo", parametros);
                parametro.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }
            #endregion

            #region Número Documento
            if (inDocumento_Numero > 0)
            {
                // This region assigns with = instead of +=, so the clause is exactly the
                // document-number filter.
                parametros = " AND tbCompras_Linhas.inDocumento_Numero = @inDocumento_Numero";
                query = query.Replace("@inDocumento_Numero", parametros);
                parametro.Add(new Connection.ParametrosSql("inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }
            #endregion

            #region Tipo Doc
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                // LIKE without added wildcards compares like equality unless the caller's value
                // itself contains % or _. Those then act as patterns, so "F%" matches every type
                // starting with F.
                parametros = " AND tbCompras_Linhas.teDocumento_Tipo LIKE @teDocumento_Tipo  ";
                query = query.Replace("@teDocumento_Tipo", parametros);
                parametro.Add(new Connection.ParametrosSql("teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                query = query.Replace("@teDocumento_Tipo", "");
            }
            #endregion

            #region Referencia
            if (!string.IsNullOrEmpty(teReferencia))
            {
                // The reference filter wraps the value in % on both sides in SQL, so "AB" matches
                // any reference containing AB anywhere.
                parametros = " AND tbCompras_Linhas.teReferencia LIKE'%'+@teReferencia+'%' ";
                query = query.Replace("@teReferencia", parametros);
                parametro.Add(new Connection.ParametrosSql("teReferencia", teReferencia));
            }
            else
            {
                query = query.Replace("@teReferencia", "");
            }
            #endregion

            #region teDescricao
            if (!string.IsNullOrEmpty(teDescricao))
            {
                parametros = " AND tbCompras_Linhas.teDescricao LIKE'%'+@teDescricao+'%' ";
                query = query.Replace("@teDescricao", parametros);
                parametro.Add(new Connection.ParametrosSql("teDescricao", teDescricao));
            }
            else
            {
                query = query.Replace("@teDescricao", "");
            }
            #endregion

            #region inEntidade
            if (inEntidade > 0)
            {
                parametros += " AND tbCompras_Linhas.inEntidade = @inEntidade";
                query = query.Replace("@inEntidade", parametros);
                parametro.Add(new Connection.ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else
            {
                query = query.Replace("@inEntidade", "");
            }
            #endregion

            #region Posição
            // The position filter is also a substring match, built the same way as the reference
            // and description filters.
            if (!string.IsNullOrEmpty(tePosicao))
            {
                parametros = " AND tbCompras_Linhas.tePosicao LIKE'%'+@tePosicao+'%' ";
                query = query.Replace("@tePosicao", parametros);
                parametro.Add(new Connection.ParametrosSql("tePosicao", tePosicao));
            }
            else
            {
                query = query.Replace("@tePosicao", "");
            }
            #endregion
            #endregion


            #region Listar
            //Devolve a Lista   
            return (from DataRow tabela in coneccao.GetRegistos(query, parametro).Tables[0].AsEnumerable()
                    select new Model.Zensazo.tbCompras_Linhas_Model(tabela)).ToList();
            #endregion
        }

        /// <summary>
        /// Deletes the single row whose inCodigo matches the model. Returns true with "OK" when the
        /// statement ran, even if no row had that code, and false plus the message on any
        /// exception.
        /// </summary>
        public bool ApagaLinha(Model.Zensazo.tbCompras_Linhas_Model modelo, out string saiMensagem)
        {
            //Declarações
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            #region Query
            //query
            query.Append("DELETE FROM tbCompras_Linhas WHERE inCodigo = @inCodigo   ");
            #endregion

            #region Parametros
            // The key is sent as text. Only @inCodigo appears in the DELETE, so the row is chosen
            // by code alone.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDocumentoTipo", modelo.teDocumento_Tipo));
            parametros.Add(new Connection.ParametrosSql("@inDocumentoNumero", modelo.inDocumento_Numero.ToString()));
            #endregion

            #region Try/Catch
            try
            {
                // Failures, including a missing connection, are caught here and never reach the
                // caller as exceptions.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception err)
            {
                saiMensagem = err.Message;
                return false;
            }
            #endregion
        }
    }
}
