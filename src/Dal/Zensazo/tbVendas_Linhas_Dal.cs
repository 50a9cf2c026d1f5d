/*
 * Stores, changes and reads sales document lines in the tbVendas_Linhas table, sending every
 * statement through one Connection wrapper opened on the database name given to the constructor.
 * Three insert methods walk a list of line models. For each line they take the next line number
 * inside its document, optionally fill description, reference, unit, price and VAT from tbArtigos,
 * and insert the row. Each returns one code per line, with 0 for a line that failed. Two of them
 * go back and read their numbers again when the insert fails with SQL Server duplicate-key error
 * 2627. Update methods rewrite a few columns or the whole row by inCodigo, and two of them delete
 * the row instead when the quantity is zero. The read methods either fill placeholder tokens in a
 * query template file or run a fixed SELECT.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using static Dal.Connection;

namespace Dal.Zensazo
{
    /// <summary>
    /// Data access for sales lines. Every public method builds its SQL text and a list of
    /// ParametrosSql values, then runs it through the coneccao field. The write methods do not
    /// throw for failures inside their try blocks. They report through an out string that starts as
    /// "OK" and holds the exception message after a failure, and return either a bool or a list of
    /// codes.
    /// </summary>
    public class tbVendas_Linhas_Dal
    {
        /// <summary>
        /// Connection class object
        ///</summary>
        Connection coneccao;
        /// <summary>
        /// Keeps one Connection built from the database name, and every method of this instance
        /// runs its statements through it. Methods called on the same instance therefore work
        /// against the same database.
        /// </summary>
        public tbVendas_Linhas_Dal(string bd)
        {
            // Built once here and never replaced, so the database a caller picks at construction
            // is the one used by every later call.
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the whole text of the file at the given path as one string. DevolveRegistos uses
        /// that text as its query template. A relative path is resolved against the process's
        /// current directory, as StreamReader does.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sql = new System.Text.StringBuilder();
            // The reader is closed right after ReadToEnd. The StringBuilder only ever holds this
            // one file's text, so the method returns exactly the file contents.
            var d = new StreamReader(ficheiro);
            sql.Append(d.ReadToEnd());
            d.Close();
            return sql.ToString();
        }
        /// <summary>
        /// Inserts each model as a new row with a code worked out here from the highest existing
        /// inCodigo. The result list has one entry per input line, in input order: the new code on
        /// success, 0 after an insert error. A failed line does not stop the later ones. When
        /// trataNulos is true, one stored procedure call on the table follows all the inserts.
        /// </summary>
        public System.Collections.Generic.List<int> AdicionaLinha(System.Collections.Generic.List<Model.Zensazo.tbVendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Grows by exactly one entry per input line that gets as far as the insert attempt.
            // Callers can match result positions to input positions.
            var devolver = new System.Collections.Generic.List<int>();
            string sql = string.Empty;
            int cod;
            int nLinha;
            decimal moPrecoVenda;
            int nuIva;
            // Start as empty strings but are overwritten for every line before use, so no value
            // carries over from one line to the next.
            var unidade = "";
            var referencia = "";
            var descricao = "";
            decimal subTotalIva;
            decimal valorIva;
            decimal subTotalIliquido;
            decimal subTotalLiquido;
            decimal subtotalidescontado;
            decimal adicionado;

            // Stays "OK" unless an insert or the trailing procedure call fails. After several
            // failures it holds only the last message.
            saiMensagem = "OK";
            // An empty list does no inserts and returns an empty list; the procedure call below
            // still runs when trataNulos is true.
            foreach (var item in modelo)
            {
                // Retry loop for one line. Each pass reads fresh numbers, rebuilds the statement
                // and tries the insert. Every exit is a break, except duplicate-key error 2627,
                // which starts another pass.
                while (true)
                {
                    // Next code is the highest inCodigo plus one. If the top code is 41, cod is
                    // 42. On an empty table ISNULL yields 1, so the first code handed out is 2.
                    // The value is read before the insert, so if another row takes it first the
                    // insert fails with 2627 and the loop reads it again.
                    cod = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;
                    nLinha = System.Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Linhas WHERE inDocumento_Numero = @inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo", new System.Collections.Generic.List<ParametrosSql> { new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero), new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                    //adicionar campos da descrição e da referencia
                    if (item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                    {
                        // Runs only for article numbers other than -2, -1 and 0. A description or
                        // reference the caller filled in is kept. An empty or null one is read
                        // from tbArtigos (teDesignacao or teReferencia), where ISNULL turns a NULL
                        // column into ''. If the article row is missing, Rows[0] throws outside
                        // the try below, and the exception leaves the method.
                        descricao = string.IsNullOrEmpty(item.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teDescricao;
                        referencia = string.IsNullOrEmpty(item.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teReferencia;
                    }
                    else
                    {
                        // For article numbers -2, -1 and 0 the caller's description and reference
                        // are stored exactly as given, including null or empty.
                        descricao = item.teDescricao;
                        referencia = item.teReferencia;
                    }

                    // Prices come from the article only when the model asks for it and the article
                    // is not -2. This test excludes only -2, so -1 and 0 still reach the article
                    // lookups when nmCalculaPrecos is set. Otherwise the else branch copies the
                    // caller's figures unchanged.
                    if (item.nmCalculaPrecos && item.inArtigo != -2)
                    {
                        // Sale price from tbArtigos, with a NULL price read as 0. The value goes
                        // through its text form and decimal.Parse, so it must be in a form the
                        // current culture can parse.
                        moPrecoVenda = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        // VAT rate for the article, found by joining its byIva to tbIva.byCodigo.
                        // The joined nuTaxa is parsed as a whole number, so a rate of 23 means 23
                        // percent. No joined row means Rows[0] throws.
                        nuIva = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        // Unit of measure from the article. It replaces whatever unit the caller
                        // sent.
                        unidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                        // Worked example with price 10, quantity 3 and rate 23: this line gives 10
                        // × 3 × 0.23 = 6.90. The rate is cast to decimal before dividing by 100.
                        // Integer division would turn 23 / 100 into 0 and every VAT figure would
                        // become zero.
                        subTotalIva = moPrecoVenda * (decimal)item.nuQuantidade * ((decimal)nuIva / 100);
                        // VAT on one unit. With price 10 and rate 23 this is 2.30.
                        valorIva = moPrecoVenda * ((decimal)nuIva / 100);
                        // Gross line total, price times quantity. It is 30 in the example.
                        subTotalIliquido = moPrecoVenda * (decimal)item.nuQuantidade;
                        // Same value as the gross total, because this branch applies no discount.
                        // The item's discount fields are still stored as the caller gave them.
                        subtotalidescontado = moPrecoVenda * (decimal)item.nuQuantidade;
                        // Net total with VAT, taken from the discounted total: 30 × 1.23 = 36.90
                        // in the example.
                        subTotalLiquido = subtotalidescontado * ((decimal)nuIva / 100 + 1);
                        // Unit price with VAT: 10 × 1.23 = 12.30. It is stored in
                        // moPreco_Unitario_Liquido.
                        adicionado = moPrecoVenda * ((decimal)nuIva / 100 + 1);
                    }
                    else
                    {
                        // Caller-supplied figures are stored unchanged. Here the unit comes from
                        // the model instead of the article, and the rate is cast to int to match
                        // the lookup branch's type.
                        moPrecoVenda = (decimal)item.moPreco_Unitario_Bruto;
                        nuIva = (int)item.nuIva_Taxa;
                        unidade = item.teUnidade;
                        subTotalIva = item.moIva_Total_Valor;
                        valorIva = item.moIva_Unitario_Valor;
                        subTotalIliquido = item.moPreco_Total_Bruto;
                        subtotalidescontado = item.moPreco_Total_Descontado;
                        subTotalLiquido = item.moPreco_Total_Liquido;
                        adicionado = item.moPreco_Unitario_Liquido;
                    }

                    // inCodigo is listed explicitly and gets the value worked out above. The
                    // column list and the VALUES list must stay in the same order. Every @name
                    // used here needs a matching entry in paramsLinha. Columns not named here get
                    // whatever the table supplies by default.
                    sql = @" INSERT INTO tbVendas_Linhas
                                       (
                                        inCodigo,
                                        inEntidade,  
                                        dhData,  
                                        inNumero_Linha,  
                                        teDocumento_Tipo, 
                                        inDocumento_Numero, 
                                        inArtigo,
                                        teArtigo_Codigo, 
                                        teReferencia,
                                        teDescricao, 
                                        byArmazem, 
                                        teUnidade, 
                                        nuQuantidade,
                                        nuIva_Taxa,  
                                        teComplementar_Referencia,
                                        teComplementar_Marca,
                                        loStock, 
                                        byOperador,  
                                        dhData_Hora, 
                                        teProcesso,  
                                        byFilial,
                                        teReferencia_Fornecedor, 
                                        dhData_Execucao,  
                                        loGuia_Entrada,  
                                        loGuia_Saida,  
                                        loDocumento_Entrada,  
                                        loDocumento_Saida,  
                                        loEncomenda_Entrada,  
                                        loEncomenda_Saida,  
                                        loServico_Interno,  
                                        loServico_Externo,  
                                        loSeparados,  
                                        loNumero_Serie,  
                                        loMovimentou_Stock,  
                                        loIntegrado,  
                                        loComprado,  
                                        loGenerico,  
                                        nuLargura,  
                                        nuAltura,  
                                        moPreco_Unitario_Bruto,  
                                        moPreco_Unitario_Liquido,  
                                        moIva_Unitario_Valor,  
                                        moIva_Total_Valor,  
                                        moPreco_Total_Bruto,  
                                        moPreco_Total_Descontado,  
                                        moPreco_Total_Liquido,
                                        nuDesconto_Linha_Primeiro_Percentagem , 
                                        nuDesconto_Linha_Segundo_Percentagem , 
                                        nuDesconto_Linha_Terceiro_Percentagem , 
                                        nuDesconto_Linha_Quarto_Percentagem , 
                                        nuDesconto_Linha_Quinto_Percentagem , 
                                        nuDesconto_Linha_Percentagem , 
                                        moDesconto_Linha_Unitario_Valor , 
                                        moDesconto_Linha_Total_Valor , 
                                        nuDesconto_Comercial_Percentagem , 
                                        moDesconto_Comercial_Unitario_Valor , 
                                        moDesconto_Comercial_Total_Valor , 
                                        moDesconto_Unitario_Valor , 
                                        moDesconto_Total_Valor , 
                                        nuDesconto_Percentagem,  
                                        inCentro,  
                                        inMotivo_Isencao,  
                                        moPreco_Unitario_Descontado,  
                                        teGuia_Tipo,  
                                        inGuia_Codigo,  
                                        inGuia_Numero,  
                                        teEncomenda_Tipo,  
                                        inEncomenda_Codigo,  
                                        inEncomenda_Numero,  
                                        tePosicao,  
                                        moPreco_Medio,  
                                        moPreco_Total_Descontado_Com_Iva,
                                        moPreco_Unitario_Bruto_Com_Iva,
                                        nuSeparados_Quantidade,
                                        teCompra_Tipo,
                                        inCompra_Numero,
                                        byCompras_Tipo,
                                        byIntegracao_Tipo
                                    )

                                    VALUES
                                    (
                                        @inCodigo,
                                        @inEntidade,  
                                        @dhData,  
                                        @inNumero_Linha,  
                                        @teDocumento_Tipo, 
                                        @inDocumento_Numero,
                                        @inArtigo, 
                                        @teArtigo_Codigo,
                                        @teReferencia, 
                                        @teDescricao, 
                                        @byArmazem, 
                                        @teUnidade,
                                        @nuQuantidade,
                                        @nuIva_Taxa,   
                                        @teComplementar_Referencia,
                                        @teComplementar_Marca,
                                        @loStock,         
                                        @byOperador,           
                                        @dhData_Hora,           
                                        @teProcesso,           
                                        @byFilial,
                                        @teReferencia_Fornecedor,          
                                        @dhData_Execucao,           
                                        @loGuia_Entrada,           
                                        @loGuia_Saida,           
                                        @loDocumento_Entrada,           
                                        @loDocumento_Saida,           
                                        @loEncomenda_Entrada,           
                                        @loEncomenda_Saida,           
                                        @loServico_Interno,           
                                        @loServico_Externo,           
                                        @loSeparados,           
                                        @loNumero_Serie,           
                                        @loMovimentou_Stock,           
                                        @loIntegrado,           
                                        @loComprado,           
                                        @loGenerico,           
                                        @nuLargura,           
                                        @nuAltura,           
                                        @moPreco_Unitario_Bruto,           
                                        @moPreco_Unitario_Liquido,           
                                        @moIva_Unitario_Valor,           
                                        @moIva_Total_Valor,           
                                        @moPreco_Total_Bruto,           
                                        @moPreco_Total_Descontado,           
                                        @moPreco_Total_Liquido,
                                        @nuDesconto_Linha_Primeiro_Percentagem , 
                                        @nuDesconto_Linha_Segundo_Percentagem , 
                                        @nuDesconto_Linha_Terceiro_Percentagem , 
                                        @nuDesconto_Linha_Quarto_Percentagem , 
                                        @nuDesconto_Linha_Quinto_Percentagem , 
                                        @nuDesconto_Linha_Percentagem , 
                                        @moDesconto_Linha_Unitario_Valor , 
                                        @moDesconto_Linha_Total_Valor , 
                                        @nuDesconto_Comercial_Percentagem , 
                                        @moDesconto_Comercial_Unitario_Valor , 
                                        @moDesconto_Comercial_Total_Valor , 
                                        @moDesconto_Unitario_Valor , 
                                        @moDesconto_Total_Valor , 
                                        @nuDesconto_Percentagem, 
                                        @inCentro, 
                                        @inMotivo_Isencao, 
                                        @moPreco_Unitario_Descontado, 
                                        @teGuia_Tipo, 
                                        @inGuia_Codigo, 
                                        @inGuia_Numero, 
                                        @teEncomenda_Tipo, 
                                        @inEncomenda_Codigo, 
                                        @inEncomenda_Numero, 
                                        @tePosicao, 
                                        @moPreco_Medio, 
                                        @moPreco_Total_Descontado_Com_Iva,
                                        @moPreco_Unitario_Bruto_Com_Iva,
                                        @nuSeparados_Quantidade,
                                        @teCompra_Tipo,
                                        @inCompra_Numero,
                                        @byCompras_Tipo,
                                        @byIntegracao_Tipo
                                    )";

                    // Mixes values worked out in this pass (code, line number, description,
                    // reference, unit, rate and the six price or VAT figures) with fields copied
                    // straight from the model. The three dates are passed as text in yyyy-MM-dd
                    // HH:mm:ss form, so fractional seconds are not stored.
                    var paramsLinha = new System.Collections.Generic.List<ParametrosSql>
                    {
                        new ParametrosSql("@inCodigo", cod),
                        new ParametrosSql("@inEntidade", item.inEntidade),
                        new ParametrosSql("@dhData", item.dhData.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@inNumero_Linha", nLinha),
                        new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo),
                        new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero),
                        new ParametrosSql("@inArtigo", item.inArtigo),
                        new ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo),
                        new ParametrosSql("@teReferencia", referencia),
                        new ParametrosSql("@teDescricao", descricao),
                        new ParametrosSql("@byArmazem", item.byArmazem),
                        new ParametrosSql("@teUnidade", unidade),
                        new ParametrosSql("@nuQuantidade", item.nuQuantidade),
                        new ParametrosSql("@nuIva_Taxa", nuIva),
                        new ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia),
                        new ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca),
                        new ParametrosSql("@loStock", item.loStock),
                        new ParametrosSql("@byOperador", item.byOperador),
                        new ParametrosSql("@dhData_Hora", item.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@teProcesso", item.teProcesso),
                        new ParametrosSql("@byFilial", item.byFilial),
                        new ParametrosSql("@teReferencia_Fornecedor", item.teReferencia_Fornecedor),
                        new ParametrosSql("@dhData_Execucao", item.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada),
                        new ParametrosSql("@loGuia_Saida", item.loGuia_Saida),
                        new ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada),
                        new ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida),
                        new ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada),
                        new ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida),
                        new ParametrosSql("@loServico_Interno", item.loServico_Interno),
                        new ParametrosSql("@loServico_Externo", item.loServico_Externo),
                        new ParametrosSql("@loSeparados", item.loSeparados),
                        new ParametrosSql("@loNumero_Serie", item.loNumero_Serie),
                        new ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock),
                        new ParametrosSql("@loIntegrado", item.loIntegrado),
                        new ParametrosSql("@loComprado", item.loComprado),
                        new ParametrosSql("@loGenerico", item.loGenerico),
                        new ParametrosSql("@nuLargura", item.nuLargura),
                        new ParametrosSql("@nuAltura", item.nuAltura),
                        new ParametrosSql("@moPreco_Unitario_Bruto", moPrecoVenda),
                        new ParametrosSql("@moPreco_Unitario_Liquido", adicionado),
                        new ParametrosSql("@moIva_Unitario_Valor", valorIva),
                        new ParametrosSql("@moIva_Total_Valor", subTotalIva),
                        new ParametrosSql("@moPreco_Total_Bruto", subTotalIliquido),
                        new ParametrosSql("@moPreco_Total_Descontado", subtotalidescontado),
                        new ParametrosSql("@moPreco_Total_Liquido", subTotalLiquido),
                        new ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem",item.nuDesconto_Linha_Primeiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem",item.nuDesconto_Linha_Segundo_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem",item.nuDesconto_Linha_Terceiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem",item.nuDesconto_Linha_Quarto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem",item.nuDesconto_Linha_Quinto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Percentagem",item.nuDesconto_Linha_Percentagem),
                        new ParametrosSql("@moDesconto_Linha_Unitario_Valor",item.moDesconto_Linha_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Linha_Total_Valor",item.moDesconto_Linha_Total_Valor),
                        new ParametrosSql("@nuDesconto_Comercial_Percentagem",item.nuDesconto_Comercial_Percentagem),
                        new ParametrosSql("@moDesconto_Comercial_Unitario_Valor",item.moDesconto_Comercial_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Comercial_Total_Valor",item.moDesconto_Comercial_Total_Valor),
                        new ParametrosSql("@moDesconto_Unitario_Valor",item.moDesconto_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Total_Valor",item.moDesconto_Total_Valor),
                        new ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem),
                        new ParametrosSql("@inCentro", item.inCentro),
                        new ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao),
                        new ParametrosSql("@moPreco_Unitario_Descontado", item.moPreco_Unitario_Descontado),
                        new ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo),
                        new ParametrosSql("@inGuia_Codigo", item.inGuia_Codigo),
                        new ParametrosSql("@inGuia_Numero", item.inGuia_Numero),
                        new ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo),
                        new ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo),
                        new ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero),
                        new ParametrosSql("@tePosicao", item.tePosicao),
                        new ParametrosSql("@moPreco_Medio", item.moPreco_Medio),
                        new ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", item.moPreco_Unitario_Bruto_Com_Iva),
                        new ParametrosSql("@moPreco_Total_Descontado_Com_Iva", item.moPreco_Total_Descontado_Com_Iva),
                        new ParametrosSql("@nuSeparados_Quantidade", item.nuSeparados_Quantidade),
                        new ParametrosSql("@teCompra_Tipo", item.teCompra_Tipo),
                        new ParametrosSql("@inCompra_Numero", item.inCompra_Numero),
                        new ParametrosSql("@byCompras_Tipo", item.byCompras_Tipo),
                        new ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo)
                    };

                    // Only the insert is guarded. The lookups above run outside this try, so their
                    // exceptions are not turned into a 0 entry.
                    try
                    {
                        // Runs the insert. A successful call counts as success; no row count is
                        // checked.
                        coneccao.SetExecuta(sql, paramsLinha);
                        // Records the code this method worked out, which is the one now in
                        // inCodigo. Then the retry loop is left for the next line.
                        devolver.Add(cod);
                        break;
                    }
                    catch (SqlException ex)
                    {
                        // 2627 is SQL Server's error for breaking a primary key or unique
                        // constraint. Continuing starts a new pass that reads the highest code and
                        // line number again, so a collision with a row inserted in between gets
                        // fresh values.
                        if (ex.Number == 2627)
                            continue;
                        // Any other SQL error marks this line with 0 and keeps its message. The
                        // break leaves only the retry loop, so the foreach carries on with the
                        // next line.
                        devolver.Add(0);
                        saiMensagem = ex.Message;
                        break;
                    }
                    catch (System.Exception ex)
                    {
                        // Errors that are not SqlException, for example from the wrapper, are
                        // handled the same way: 0 for this line and the message kept, then the
                        // next line.
                        devolver.Add(0);
                        saiMensagem = ex.Message;
                        break;
                    }
                }
            }
            // Runs once after all lines, whether or not some of them failed.
            if (trataNulos)
            {
                try
                {
                    // Calls the stored procedure WebTrataCamposNulls with the table name as its
                    // only argument. Its failure only changes the message. The codes already in
                    // the list are returned as they are.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Linhas'");
                }
                catch (System.Exception ex)
                {//Não poderá dar erro para não causar distrubios na atualização
                    saiMensagem = ex.Message;
                }
            }
            // One entry per input line, in input order. A 0 means that line was not inserted.
            return devolver;
        }
        /// <summary>
        /// Same flow as AdicionaLinha, but the database supplies inCodigo. The insert leaves that
        /// column out and reads the new value back through OUTPUT INSERTED.inCodigo. Because the
        /// statement returns a row, it runs through GetRegistos instead of SetExecuta. The result
        /// is one code or 0 per input line, with the same error, retry and trataNulos behaviour.
        /// </summary>
        public System.Collections.Generic.List<int> AdicionaLinhaNumeradoresAtualizados(System.Collections.Generic.List<Model.Zensazo.tbVendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            var devolver = new System.Collections.Generic.List<int>();
            string sql = string.Empty;
            int cod;
            int nLinha;
            decimal moPrecoVenda;
            int nuIva;
            var unidade = "";
            var referencia = "";
            var descricao = "";
            decimal subTotalIva;
            decimal valorIva;
            decimal subTotalIliquido;
            decimal subTotalLiquido;
            decimal subtotalidescontado;
            decimal adicionado;

            saiMensagem = "OK";
            foreach (var item in modelo)
            {
                // Retry loop as in AdicionaLinha. Here only the line number is read again on each
                // pass, because the code comes back from the insert itself.
                while (true)
                {
                    // Next line number for this document number and type: highest plus one, or 1
                    // for a document with no lines. A null type is looked up as an empty string.
                    nLinha = System.Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Linhas WHERE inDocumento_Numero = @inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo", new System.Collections.Generic.List<ParametrosSql> { new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero), new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                    //adicionar campos da descrição e da referencia
                    if (item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                    {
                        descricao = string.IsNullOrEmpty(item.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teDescricao;
                        referencia = string.IsNullOrEmpty(item.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teReferencia;
                    }
                    else
                    {
                        descricao = item.teDescricao;
                        referencia = item.teReferencia;
                    }

                    // Same price and VAT rules as AdicionaLinha. With price 10, quantity 3 and
                    // rate 23 the line stores 6.90 VAT in total, 2.30 per unit, 30 gross and
                    // discounted, 36.90 net and 12.30 per unit with VAT.
                    if (item.nmCalculaPrecos && item.inArtigo != -2)
                    {
                        moPrecoVenda = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        nuIva = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                        unidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                        subTotalIva = moPrecoVenda * (decimal)item.nuQuantidade * ((decimal)nuIva / 100);
                        valorIva = moPrecoVenda * ((decimal)nuIva / 100);
                        subTotalIliquido = moPrecoVenda * (decimal)item.nuQuantidade;
                        subtotalidescontado = moPrecoVenda * (decimal)item.nuQuantidade;
                        subTotalLiquido = subtotalidescontado * ((decimal)nuIva / 100 + 1);
                        adicionado = moPrecoVenda * ((decimal)nuIva / 100 + 1);
                    }
                    else
                    {
                        moPrecoVenda = (decimal)item.moPreco_Unitario_Bruto;
                        nuIva = (int)item.nuIva_Taxa;
                        unidade = item.teUnidade;
                        subTotalIva = item.moIva_Total_Valor;
                        valorIva = item.moIva_Unitario_Valor;
                        subTotalIliquido = item.moPreco_Total_Bruto;
                        subtotalidescontado = item.moPreco_Total_Descontado;
                        subTotalLiquido = item.moPreco_Total_Liquido;
                        adicionado = item.moPreco_Unitario_Liquido;
                    }

                    // OUTPUT INSERTED.inCodigo sits between the column list and VALUES and makes
                    // the insert return one row holding the code the database gave the new line.
                    // inCodigo is absent from both lists.
                    sql = @" INSERT INTO tbVendas_Linhas
                                       (
                                        inEntidade,  
                                        dhData,  
                                        inNumero_Linha,  
                                        teDocumento_Tipo, 
                                        inDocumento_Numero, 
                                        inArtigo,
                                        teArtigo_Codigo, 
                                        teReferencia,
                                        teDescricao, 
                                        byArmazem, 
                                        teUnidade, 
                                        nuQuantidade,
                                        nuIva_Taxa,  
                                        teComplementar_Referencia,
                                        teComplementar_Marca,
                                        loStock, 
                                        byOperador,  
                                        dhData_Hora, 
                                        teProcesso,  
                                        byFilial,
                                        teReferencia_Fornecedor, 
                                        dhData_Execucao,  
                                        loGuia_Entrada,  
                                        loGuia_Saida,  
                                        loDocumento_Entrada,  
                                        loDocumento_Saida,  
                                        loEncomenda_Entrada,  
                                        loEncomenda_Saida,  
                                        loServico_Interno,  
                                        loServico_Externo,  
                                        loSeparados,  
                                        loNumero_Serie,  
                                        loMovimentou_Stock,  
                                        loIntegrado,  
                                        loComprado,  
                                        loGenerico,  
                                        nuLargura,  
                                        nuAltura,  
                                        moPreco_Unitario_Bruto,  
                                        moPreco_Unitario_Liquido,  
                                        moIva_Unitario_Valor,  
                                        moIva_Total_Valor,  
                                        moPreco_Total_Bruto,  
                                        moPreco_Total_Descontado,  
                                        moPreco_Total_Liquido,
                                        nuDesconto_Linha_Primeiro_Percentagem , 
                                        nuDesconto_Linha_Segundo_Percentagem , 
                                        nuDesconto_Linha_Terceiro_Percentagem , 
                                        nuDesconto_Linha_Quarto_Percentagem , 
                                        nuDesconto_Linha_Quinto_Percentagem , 
                                        nuDesconto_Linha_Percentagem , 
                                        moDesconto_Linha_Unitario_Valor , 
                                        moDesconto_Linha_Total_Valor , 
                                        nuDesconto_Comercial_Percentagem , 
                                        moDesconto_Comercial_Unitario_Valor , 
                                        moDesconto_Comercial_Total_Valor , 
                                        moDesconto_Unitario_Valor , 
                                        moDesconto_Total_Valor , 
                                        nuDesconto_Percentagem,  
                                        inCentro,  
                                        inMotivo_Isencao,  
                                        moPreco_Unitario_Descontado,  
                                        teGuia_Tipo,  
                                        inGuia_Codigo,  
                                        inGuia_Numero,  
                                        teEncomenda_Tipo,  
                                        inEncomenda_Codigo,  
                                        inEncomenda_Numero,  
                                        tePosicao,  
                                        moPreco_Medio,  
                                        moPreco_Total_Descontado_Com_Iva,
                                        moPreco_Unitario_Bruto_Com_Iva,
                                        nuSeparados_Quantidade,
                                        teCompra_Tipo,
                                        inCompra_Numero,
                                        byCompras_Tipo,
                                        byIntegracao_Tipo
                                    )

                                    OUTPUT INSERTED.inCodigo VALUES
                                    (
                                        @inEntidade,  
                                        @dhData,  
                                        @inNumero_Linha,  
                                        @teDocumento_Tipo, 
                                        @inDocumento_Numero,
                                        @inArtigo, 
                                        @teArtigo_Codigo,
                                        @teReferencia, 
                                        @teDescricao, 
                                        @byArmazem, 
                                        @teUnidade,
                                        @nuQuantidade,
                                        @nuIva_Taxa,   
                                        @teComplementar_Referencia,
                                        @teComplementar_Marca,
                                        @loStock,         
                                        @byOperador,           
                                        @dhData_Hora,           
                                        @teProcesso,           
                                        @byFilial,
                                        @teReferencia_Fornecedor,          
                                        @dhData_Execucao,           
                                        @loGuia_Entrada,           
                                        @loGuia_Saida,           
                                        @loDocumento_Entrada,           
                                        @loDocumento_Saida,           
                                        @loEncomenda_Entrada,           
                                        @loEncomenda_Saida,           
                                        @loServico_Interno,           
                                        @loServico_Externo,           
                                        @loSeparados,           
                                        @loNumero_Serie,           
                                        @loMovimentou_Stock,           
                                        @loIntegrado,           
                                        @loComprado,           
                                        @loGenerico,           
                                        @nuLargura,           
                                        @nuAltura,           
                                        @moPreco_Unitario_Bruto,           
                                        @moPreco_Unitario_Liquido,           
                                        @moIva_Unitario_Valor,           
                                        @moIva_Total_Valor,           
                                        @moPreco_Total_Bruto,           
                                        @moPreco_Total_Descontado,           
                                        @moPreco_Total_Liquido,
                                        @nuDesconto_Linha_Primeiro_Percentagem , 
                                        @nuDesconto_Linha_Segundo_Percentagem , 
                                        @nuDesconto_Linha_Terceiro_Percentagem , 
                                        @nuDesconto_Linha_Quarto_Percentagem , 
                                        @nuDesconto_Linha_Quinto_Percentagem , 
                                        @nuDesconto_Linha_Percentagem , 
                                        @moDesconto_Linha_Unitario_Valor , 
                                        @moDesconto_Linha_Total_Valor , 
                                        @nuDesconto_Comercial_Percentagem , 
                                        @moDesconto_Comercial_Unitario_Valor , 
                                        @moDesconto_Comercial_Total_Valor , 
                                        @moDesconto_Unitario_Valor , 
                                        @moDesconto_Total_Valor , 
                                        @nuDesconto_Percentagem, 
                                        @inCentro, 
                                        @inMotivo_Isencao, 
                                        @moPreco_Unitario_Descontado, 
                                        @teGuia_Tipo, 
                                        @inGuia_Codigo, 
                                        @inGuia_Numero, 
                                        @teEncomenda_Tipo, 
                                        @inEncomenda_Codigo, 
                                        @inEncomenda_Numero, 
                                        @tePosicao, 
                                        @moPreco_Medio, 
                                        @moPreco_Total_Descontado_Com_Iva,
                                        @moPreco_Unitario_Bruto_Com_Iva,
                                        @nuSeparados_Quantidade,
                                        @teCompra_Tipo,
                                        @inCompra_Numero,
                                        @byCompras_Tipo,
                                        @byIntegracao_Tipo
                                    )";

                    // Same values as in AdicionaLinha except that there is no @inCodigo entry. The
                    // statement has no such parameter.
                    var paramsLinha = new System.Collections.Generic.List<ParametrosSql>
                    {
                        new ParametrosSql("@inEntidade", item.inEntidade),
                        new ParametrosSql("@dhData", item.dhData.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@inNumero_Linha", nLinha),
                        new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo),
                        new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero),
                        new ParametrosSql("@inArtigo", item.inArtigo),
                        new ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo),
                        new ParametrosSql("@teReferencia", referencia),
                        new ParametrosSql("@teDescricao", descricao),
                        new ParametrosSql("@byArmazem", item.byArmazem),
                        new ParametrosSql("@teUnidade", unidade),
                        new ParametrosSql("@nuQuantidade", item.nuQuantidade),
                        new ParametrosSql("@nuIva_Taxa", nuIva),
                        new ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia),
                        new ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca),
                        new ParametrosSql("@loStock", item.loStock),
                        new ParametrosSql("@byOperador", item.byOperador),
                        new ParametrosSql("@dhData_Hora", item.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@teProcesso", item.teProcesso),
                        new ParametrosSql("@byFilial", item.byFilial),
                        new ParametrosSql("@teReferencia_Fornecedor", item.teReferencia_Fornecedor),
                        new ParametrosSql("@dhData_Execucao", item.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada),
                        new ParametrosSql("@loGuia_Saida", item.loGuia_Saida),
                        new ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada),
                        new ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida),
                        new ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada),
                        new ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida),
                        new ParametrosSql("@loServico_Interno", item.loServico_Interno),
                        new ParametrosSql("@loServico_Externo", item.loServico_Externo),
                        new ParametrosSql("@loSeparados", item.loSeparados),
                        new ParametrosSql("@loNumero_Serie", item.loNumero_Serie),
                        new ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock),
                        new ParametrosSql("@loIntegrado", item.loIntegrado),
                        new ParametrosSql("@loComprado", item.loComprado),
                        new ParametrosSql("@loGenerico", item.loGenerico),
                        new ParametrosSql("@nuLargura", item.nuLargura),
                        new ParametrosSql("@nuAltura", item.nuAltura),
                        new ParametrosSql("@moPreco_Unitario_Bruto", moPrecoVenda),
                        new ParametrosSql("@moPreco_Unitario_Liquido", adicionado),
                        new ParametrosSql("@moIva_Unitario_Valor", valorIva),
                        new ParametrosSql("@moIva_Total_Valor", subTotalIva),
                        new ParametrosSql("@moPreco_Total_Bruto", subTotalIliquido),
                        new ParametrosSql("@moPreco_Total_Descontado", subtotalidescontado),
                        new ParametrosSql("@moPreco_Total_Liquido", subTotalLiquido),
                        new ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem",item.nuDesconto_Linha_Primeiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem",item.nuDesconto_Linha_Segundo_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem",item.nuDesconto_Linha_Terceiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem",item.nuDesconto_Linha_Quarto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem",item.nuDesconto_Linha_Quinto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Percentagem",item.nuDesconto_Linha_Percentagem),
                        new ParametrosSql("@moDesconto_Linha_Unitario_Valor",item.moDesconto_Linha_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Linha_Total_Valor",item.moDesconto_Linha_Total_Valor),
                        new ParametrosSql("@nuDesconto_Comercial_Percentagem",item.nuDesconto_Comercial_Percentagem),
                        new ParametrosSql("@moDesconto_Comercial_Unitario_Valor",item.moDesconto_Comercial_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Comercial_Total_Valor",item.moDesconto_Comercial_Total_Valor),
                        new ParametrosSql("@moDesconto_Unitario_Valor",item.moDesconto_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Total_Valor",item.moDesconto_Total_Valor),
                        new ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem),
                        new ParametrosSql("@inCentro", item.inCentro),
                        new ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao),
                        new ParametrosSql("@moPreco_Unitario_Descontado", item.moPreco_Unitario_Descontado),
                        new ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo),
                        new ParametrosSql("@inGuia_Codigo", item.inGuia_Codigo),
                        new ParametrosSql("@inGuia_Numero", item.inGuia_Numero),
                        new ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo),
                        new ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo),
                        new ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero),
                        new ParametrosSql("@tePosicao", item.tePosicao),
                        new ParametrosSql("@moPreco_Medio", item.moPreco_Medio),
                        new ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", item.moPreco_Unitario_Bruto_Com_Iva),
                        new ParametrosSql("@moPreco_Total_Descontado_Com_Iva", item.moPreco_Total_Descontado_Com_Iva),
                        new ParametrosSql("@nuSeparados_Quantidade", item.nuSeparados_Quantidade),
                        new ParametrosSql("@teCompra_Tipo", item.teCompra_Tipo),
                        new ParametrosSql("@inCompra_Numero", item.inCompra_Numero),
                        new ParametrosSql("@byCompras_Tipo", item.byCompras_Tipo),
                        new ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo)
                    };

                    try
                    {
                        // The first column of the first row of the OUTPUT result is the new code.
                        // It is converted to int and recorded for this line.
                        cod = System.Convert.ToInt32(coneccao.GetRegistos(sql, paramsLinha).Tables[0].Rows[0].ItemArray[0]);
                        devolver.Add(cod);
                        break;
                    }
                    catch (SqlException ex)
                    {
                        // On a duplicate-key error the loop runs again with a line number read
                        // afresh. Other errors record 0 and the message and move on to the next
                        // line.
                        if (ex.Number == 2627)
                            continue;
                        devolver.Add(0);
                        saiMensagem = ex.Message;
                        break;
                    }
                    catch (System.Exception ex)
                    {
                        devolver.Add(0);
                        saiMensagem = ex.Message;
                        break;
                    }
                }
            }
            // As in AdicionaLinha: one procedure call after all lines. A failure only overwrites
            // the message.
            if (trataNulos)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Linhas'");
                }
                catch (System.Exception ex)
                {//Não poderá dar erro para não causar distrubios na atualização
                    saiMensagem = ex.Message;
                }
            }
            // Codes assigned by the database, or 0 for failed lines, in input order.
            return devolver;
        }
        /// <summary>
        /// Changes only the quantity and state of one line found by inCodigo. When
        /// apagaSeQuantidadeZero is true and the quantity is exactly 0, it deletes the line
        /// instead. Returns true with "OK" when the statement runs without an exception, otherwise
        /// false with the exception message.
        /// </summary>
        public bool AlteraLinha(Model.Zensazo.tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            //Preparar query
            var sql = new System.Text.StringBuilder();
            //Preparar parametros
            var prm = new System.Collections.Generic.List<ParametrosSql>();

            // Both conditions are needed. With the flag off, a zero quantity is simply stored
            // through the UPDATE. With the flag on, any non-zero quantity, including a negative
            // one, is updated.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                // The delete needs only @inCodigo. The quantity and state parameters are added
                // only on the update path.
                sql.Append("DELETE FROM tbVendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // Append adds no separator, so each fragment starts with spaces or tabs to keep
                // the tokens apart. The text becomes "UPDATE [tbVendas_Linhas]      SET\t\t
                // [nuQuantidade] = ...". Without the leading tabs, "@inEstado" and "WHERE" would
                // run together.
                sql.Append("UPDATE [tbVendas_Linhas]");
                sql.Append("      SET");
                sql.Append("\t\t     [nuQuantidade] = @nuQuantidade");
                sql.Append("\t\t    ,[inEstado] = @inEstado");
                sql.Append("\t\tWHERE inCodigo = @inCodigo");


                // The quantity goes in as its ToString text, so its format follows the current
                // culture.
                prm.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                prm.Add(new ParametrosSql("@inEstado", modelo.inEstado));
            }
            // Added on both paths, because the DELETE and the UPDATE both pick the row by
            // inCodigo.
            prm.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            // True means only that no exception was thrown. A code that matches no row still
            // returns true.
            try
            {
                coneccao.SetExecuta(sql.ToString(), prm);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }


        }
        /// <summary>
        /// Overwrites the six document, order and guide entry/exit flags of one line, found by
        /// inCodigo, with the model's values. All other columns are left as they are. Returns true
        /// and "OK", or false and the exception message.
        /// </summary>
        public bool AlteraCamposStock(Model.Zensazo.tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            //Preparar query
            var sql = new System.Text.StringBuilder();
            //Preparar parametros
            var prm = new System.Collections.Generic.List<ParametrosSql>();
            // Same fragment layout as AlteraLinha: each piece starts with whitespace so the joined
            // SQL keeps its words apart.
            sql.Append("UPDATE [tbVendas_Linhas]");
            sql.Append("      SET");
            sql.Append("\t\t     [loDocumento_Entrada] = @loDocumento_Entrada");
            sql.Append("\t\t     ,[loDocumento_Saida] = @loDocumento_Saida");
            sql.Append("\t\t     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
            sql.Append("\t\t     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            sql.Append("\t\t     ,[loGuia_Entrada] = @loGuia_Entrada");
            sql.Append("\t\t     ,[loGuia_Saida] = @loGuia_Saida");
            sql.Append("\t\tWHERE inCodigo = @inCodigo");


            prm.Add(new ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
            prm.Add(new ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
            prm.Add(new ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            prm.Add(new ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
            prm.Add(new ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
            prm.Add(new ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
            // The code is passed as text. It is the only value that picks which row changes.
            prm.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(sql.ToString(), prm);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Rewrites almost every column of one line from the model, picking the row by inCodigo.
        /// When apagaSeQuantidadeZero is true and the quantity is 0 it deletes the row instead.
        /// Nothing is recomputed or looked up: line number, document keys, prices and VAT are
        /// stored exactly as the model holds them. Returns true and "OK", or false and the
        /// exception message.
        /// </summary>
        public bool AlteraLinhaZensazo(Model.Zensazo.tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            //Preparar query
            var sql = new System.Text.StringBuilder();
            //Preparar parametros
            var prm = new System.Collections.Generic.List<ParametrosSql>();

            // Same delete rule as AlteraLinha: the flag must be set and the quantity exactly 0,
            // otherwise the full update runs.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                sql.Append("DELETE FROM tbVendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // Every column in this SET list is overwritten. A model with unset fields writes
                // their default values over whatever the row held. Callers must pass a model
                // carrying the full current row.
                sql.Append("UPDATE [tbVendas_Linhas]");
                sql.Append("      SET");
                sql.Append("\t\t     [inEntidade] = @inEntidade");
                sql.Append("\t\t    ,[dhData] = @dhData");
                sql.Append("\t\t    ,[inNumero_Linha] = @inNumero_Linha");
                sql.Append("\t\t    ,[teDocumento_Tipo] = @teDocumento_Tipo");
                sql.Append("\t\t    ,[inDocumento_Numero] = @inDocumento_Numero");
                sql.Append("\t\t    ,[loDocumento_Entrada] = @loDocumento_Entrada");
                sql.Append("\t\t    ,[loDocumento_Saida] = @loDocumento_Saida");
                sql.Append("\t\t    ,[teEncomenda_Tipo] = @teEncomenda_Tipo");
                sql.Append("\t\t    ,[inEncomenda_Numero] = @inEncomenda_Numero");
                sql.Append("\t\t    ,[inEncomenda_Codigo] = @inEncomenda_Codigo");
                sql.Append("\t\t    ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                sql.Append("\t\t    ,[loEncomenda_Saida] = @loEncomenda_Saida");
                sql.Append("\t\t    ,[teGuia_Tipo] = @teGuia_Tipo");
                sql.Append("\t\t    ,[inGuia_Numero] = @inGuia_Numero");
                sql.Append("\t\t    ,[inGuia_Codigo] = @inGuia_Codigo");
                sql.Append("\t\t    ,[loGuia_Entrada] = @loGuia_Entrada");
                sql.Append("\t\t    ,[loGuia_Saida] = @loGuia_Saida");
                sql.Append("\t\t    ,[inArtigo] = @inArtigo");
                sql.Append("\t\t    ,[teArtigo_Codigo] = @teArtigo_Codigo");
                sql.Append("\t\t    ,[teReferencia] = @teReferencia");
                sql.Append("\t\t    ,[teDescricao] = @teDescricao");
                sql.Append("\t\t    ,[byArmazem] = @byArmazem");
                sql.Append("\t\t    ,[teUnidade] = @teUnidade");
                sql.Append("\t\t    ,[inViatura] = @inViatura");
                sql.Append("\t\t    ,[moPreco_Medio] = @moPreco_Medio");
                sql.Append("\t\t    ,[moPreco_Unitario_Bruto] = @moPreco_Unitario_Bruto");
                sql.Append("\t\t    ,[moPreco_Unitario_Descontado] = @moPreco_Unitario_Descontado");
                sql.Append("\t\t    ,[moPreco_Unitario_Liquido] = @moPreco_Unitario_Liquido");
                sql.Append("\t\t    ,[nuQuantidade] = @nuQuantidade");
                sql.Append("\t\t    ,[nuLargura] = @nuLargura");
                sql.Append("\t\t    ,[nuAltura] = @nuAltura");
                sql.Append("\t\t    ,[nuDesconto_Linha_Primeiro_Percentagem] = @nuDesconto_Linha_Primeiro_Percentagem");
                sql.Append("\t\t    ,[nuDesconto_Linha_Segundo_Percentagem] = @nuDesconto_Linha_Segundo_Percentagem");
                sql.Append("\t\t    ,[nuDesconto_Linha_Terceiro_Percentagem] = @nuDesconto_Linha_Terceiro_Percentagem");
                sql.Append("\t\t    ,[nuDesconto_Linha_Quarto_Percentagem] = @nuDesconto_Linha_Quarto_Percentagem");
                sql.Append("\t\t    ,[nuDesconto_Linha_Quinto_Percentagem] = @nuDesconto_Linha_Quinto_Percentagem");
                sql.Append("\t\t    ,[nuDesconto_Linha_Percentagem] = @nuDesconto_Linha_Percentagem");
                sql.Append("\t\t    ,[moDesconto_Linha_Unitario_Valor] = @moDesconto_Linha_Unitario_Valor");
                sql.Append("\t\t    ,[moDesconto_Linha_Total_Valor] = @moDesconto_Linha_Total_Valor");
                sql.Append("\t\t    ,[nuDesconto_Comercial_Percentagem] = @nuDesconto_Comercial_Percentagem");
                sql.Append("\t\t    ,[moDesconto_Comercial_Unitario_Valor] = @moDesconto_Comercial_Unitario_Valor");
                sql.Append("\t\t    ,[moDesconto_Comercial_Total_Valor] = @moDesconto_Comercial_Total_Valor");
                sql.Append("\t\t    ,[moDesconto_Unitario_Valor] = @moDesconto_Unitario_Valor");
                sql.Append("\t\t    ,[moDesconto_Total_Valor] = @moDesconto_Total_Valor");
                sql.Append("\t\t    ,[nuDesconto_Percentagem] = @nuDesconto_Percentagem");
                sql.Append("\t\t    ,[nuIva_Taxa] = @nuIva_Taxa");
                sql.Append("\t\t    ,[moIva_Unitario_Valor] = @moIva_Unitario_Valor");
                sql.Append("\t\t    ,[moIva_Total_Valor] = @moIva_Total_Valor");
                sql.Append("\t\t    ,[moPreco_Total_Bruto] = @moPreco_Total_Bruto");
                sql.Append("\t\t    ,[moPreco_Total_Descontado] = @moPreco_Total_Descontado");
                sql.Append("\t\t    ,[moPreco_Total_Liquido] = @moPreco_Total_Liquido");
                sql.Append("\t\t    ,[teComplementar_Referencia] = @teComplementar_Referencia");
                sql.Append("\t\t    ,[teComplementar_Marca] = @teComplementar_Marca");
                sql.Append("\t\t    ,[teComplementar_Serie] = @teComplementar_Serie");
                sql.Append("\t\t    ,[loServico_Interno] = @loServico_Interno");
                sql.Append("\t\t    ,[loServico_Externo] = @loServico_Externo");
                sql.Append("\t\t    ,[loStock] = @loStock");
                sql.Append("\t\t    ,[loNumero_Serie] = @loNumero_Serie");
                sql.Append("\t\t    ,[tePosicao] = @tePosicao");
                sql.Append("\t\t    ,[loMovimentou_Stock] = @loMovimentou_Stock");
                sql.Append("\t\t    ,[loIntegrado] = @loIntegrado");
                sql.Append("\t\t    ,[byIntegracao_Tipo] = @byIntegracao_Tipo");
                sql.Append("\t\t    ,[byPosto_Integrador] = @byPosto_Integrador");
                sql.Append("\t\t    ,[loComprado] = @loComprado");
                sql.Append("\t\t    ,[loGenerico] = @loGenerico");
                sql.Append("\t\t    ,[moCompra_Preco] = @moCompra_Preco");
                sql.Append("\t\t    ,[nuCompra_Desconto] = @nuCompra_Desconto");
                sql.Append("\t\t    ,[inCompra_Fornecedor] = @inCompra_Fornecedor");
                sql.Append("\t\t    ,[teCompra_Tipo] = @teCompra_Tipo");
                sql.Append("\t\t    ,[inCompra_Numero] = @inCompra_Numero");
                sql.Append("\t\t    ,[inCompras_Codigo] = @inCompras_Codigo");
                sql.Append("\t\t    ,[byCompras_Tipo] = @byCompras_Tipo");
                sql.Append("\t\t    ,[byOperador] = @byOperador");
                sql.Append("\t\t    ,[dhData_Hora] = @dhData_Hora");
                sql.Append("\t\t    ,[teRequisicao] = @teRequisicao");
                sql.Append("\t\t    ,[teProcesso] = @teProcesso");
                sql.Append("\t\t    ,[byFilial] = @byFilial");
                sql.Append("\t\t    ,[byVendedor] = @byVendedor");
                sql.Append("\t\t    ,[teReferencia_Fornecedor] = @teReferencia_Fornecedor");
                sql.Append("\t\t    ,[loRequisitar] = @loRequisitar");
                sql.Append("\t\t    ,[dhData_Execucao] = @dhData_Execucao");
                sql.Append("\t\t    ,[inProduzido] = @inProduzido");
                sql.Append("\t\t    ,[loProducao] = @loProducao");
                sql.Append("\t\t    ,[inEquivalencia_Externa] = @inEquivalencia_Externa");
                sql.Append("\t\t    ,[loAcumulacao] = @loAcumulacao");
                sql.Append("\t\t    ,[moRetencao] = @moRetencao");
                sql.Append("\t\t    ,[nuRetencao_Taxa] = @nuRetencao_Taxa");
                sql.Append("\t\t    ,[inFuncionario] = @inFuncionario");
                sql.Append("\t\t    ,[teTempos] = @teTempos");
                sql.Append("\t\t    ,[nuTempo] = @nuTempo");
                sql.Append("\t\t    ,[inCentro] = @inCentro");
                sql.Append("\t\t    ,[moPreco_Unitario_Bruto_Com_Iva] = @moPreco_Unitario_Bruto_Com_Iva");
                sql.Append("\t\t    ,[moPreco_Total_Descontado_Com_Iva] = @moPreco_Total_Descontado_Com_Iva");
                sql.Append("\t\t    ,[moPreco_Unitario_Bruto_Real] = @moPreco_Unitario_Bruto_Real");
                sql.Append("\t\t    ,[moPreco_Unitario_Bruto_Unico] = @moPreco_Unitario_Bruto_Unico");
                sql.Append("\t\t    ,[loSeparados] = @loSeparados");
                sql.Append("\t\t    ,[loEnviado] = @loEnviado");
                sql.Append("\t\t    ,[inMotivo_Isencao] = @inMotivo_Isencao");
                sql.Append("\t\t    ,[nuSeparados_Quantidade] = @nuSeparados_Quantidade");
                sql.Append("\t\t    ,[inEstado] = @inEstado");
                sql.Append("\t\tWHERE inCodigo = @inCodigo");


                // Each SET entry above has one parameter here with the same name. Adding a column
                // needs both an Append line and a prm.Add line.
                prm.Add(new ParametrosSql("@inEntidade", modelo.inEntidade));
                // Dates are sent as yyyy-MM-dd HH:mm:ss text, as in the inserts, so fractional
                // seconds are lost on update.
                prm.Add(new ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                // The line number is taken from the model as is. Changing it here does not
                // renumber the other lines of the document.
                prm.Add(new ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                prm.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                prm.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                prm.Add(new ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                prm.Add(new ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                prm.Add(new ParametrosSql("@teEncomenda_Tipo", modelo.teEncomenda_Tipo));
                prm.Add(new ParametrosSql("@inEncomenda_Numero", modelo.inEncomenda_Numero));
                prm.Add(new ParametrosSql("@inEncomenda_Codigo", modelo.inEncomenda_Codigo));
                prm.Add(new ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
                prm.Add(new ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
                prm.Add(new ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                prm.Add(new ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
                prm.Add(new ParametrosSql("@inGuia_Codigo", modelo.inGuia_Codigo));
                prm.Add(new ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
                prm.Add(new ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
                prm.Add(new ParametrosSql("@inArtigo", modelo.inArtigo));
                prm.Add(new ParametrosSql("@teArtigo_Codigo", modelo.teArtigo_Codigo));
                prm.Add(new ParametrosSql("@teReferencia", modelo.teReferencia));
                prm.Add(new ParametrosSql("@teDescricao", modelo.teDescricao));
                prm.Add(new ParametrosSql("@byArmazem", modelo.byArmazem));
                prm.Add(new ParametrosSql("@teUnidade", modelo.teUnidade));
                prm.Add(new ParametrosSql("@inViatura", modelo.inViatura));
                prm.Add(new ParametrosSql("@moPreco_Medio", modelo.moPreco_Medio));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Bruto", modelo.moPreco_Unitario_Bruto));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Descontado", modelo.moPreco_Unitario_Descontado));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Liquido", modelo.moPreco_Unitario_Liquido));
                prm.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade));
                prm.Add(new ParametrosSql("@nuLargura", modelo.nuLargura));
                prm.Add(new ParametrosSql("@nuAltura", modelo.nuAltura));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", modelo.nuDesconto_Linha_Primeiro_Percentagem));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", modelo.nuDesconto_Linha_Segundo_Percentagem));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", modelo.nuDesconto_Linha_Terceiro_Percentagem));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", modelo.nuDesconto_Linha_Quarto_Percentagem));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", modelo.nuDesconto_Linha_Quinto_Percentagem));
                prm.Add(new ParametrosSql("@nuDesconto_Linha_Percentagem", modelo.nuDesconto_Linha_Percentagem));
                prm.Add(new ParametrosSql("@moDesconto_Linha_Unitario_Valor", modelo.moDesconto_Linha_Unitario_Valor));
                prm.Add(new ParametrosSql("@moDesconto_Linha_Total_Valor", modelo.moDesconto_Linha_Total_Valor));
                prm.Add(new ParametrosSql("@nuDesconto_Comercial_Percentagem", modelo.nuDesconto_Comercial_Percentagem));
                prm.Add(new ParametrosSql("@moDesconto_Comercial_Unitario_Valor", modelo.moDesconto_Comercial_Unitario_Valor));
                prm.Add(new ParametrosSql("@moDesconto_Comercial_Total_Valor", modelo.moDesconto_Comercial_Total_Valor));
                prm.Add(new ParametrosSql("@moDesconto_Unitario_Valor", modelo.moDesconto_Unitario_Valor));
                prm.Add(new ParametrosSql("@moDesconto_Total_Valor", modelo.moDesconto_Total_Valor));
                prm.Add(new ParametrosSql("@nuDesconto_Percentagem", modelo.nuDesconto_Percentagem));
                prm.Add(new ParametrosSql("@nuIva_Taxa", modelo.nuIva_Taxa));
                prm.Add(new ParametrosSql("@moIva_Unitario_Valor", modelo.moIva_Unitario_Valor));
                prm.Add(new ParametrosSql("@moIva_Total_Valor", modelo.moIva_Total_Valor));
                prm.Add(new ParametrosSql("@moPreco_Total_Bruto", modelo.moPreco_Total_Bruto));
                prm.Add(new ParametrosSql("@moPreco_Total_Descontado", modelo.moPreco_Total_Descontado));
                prm.Add(new ParametrosSql("@moPreco_Total_Liquido", modelo.moPreco_Total_Liquido));
                prm.Add(new ParametrosSql("@teComplementar_Referencia", modelo.teComplementar_Referencia));
                prm.Add(new ParametrosSql("@teComplementar_Marca", modelo.teComplementar_Marca));
                prm.Add(new ParametrosSql("@teComplementar_Serie", modelo.teComplementar_Serie));
                prm.Add(new ParametrosSql("@loServico_Interno", modelo.loServico_Interno));
                prm.Add(new ParametrosSql("@loServico_Externo", modelo.loServico_Externo));
                prm.Add(new ParametrosSql("@loStock", modelo.loStock));
                prm.Add(new ParametrosSql("@loNumero_Serie", modelo.loNumero_Serie));
                prm.Add(new ParametrosSql("@tePosicao", modelo.tePosicao));
                prm.Add(new ParametrosSql("@loMovimentou_Stock", modelo.loMovimentou_Stock));
                prm.Add(new ParametrosSql("@loIntegrado", modelo.loIntegrado));
                prm.Add(new ParametrosSql("@byIntegracao_Tipo", modelo.byIntegracao_Tipo));
                prm.Add(new ParametrosSql("@byPosto_Integrador", modelo.byPosto_Integrador));
                prm.Add(new ParametrosSql("@loComprado", modelo.loComprado));
                prm.Add(new ParametrosSql("@loGenerico", modelo.loGenerico));
                prm.Add(new ParametrosSql("@moCompra_Preco", modelo.moCompra_Preco));
                prm.Add(new ParametrosSql("@nuCompra_Desconto", modelo.nuCompra_Desconto));
                prm.Add(new ParametrosSql("@inCompra_Fornecedor", modelo.inCompra_Fornecedor));
                prm.Add(new ParametrosSql("@teCompra_Tipo", modelo.teCompra_Tipo));
                prm.Add(new ParametrosSql("@inCompra_Numero", modelo.inCompra_Numero));
                prm.Add(new ParametrosSql("@inCompras_Codigo", modelo.inCompras_Codigo));
                prm.Add(new ParametrosSql("@byCompras_Tipo", modelo.byCompras_Tipo));
                prm.Add(new ParametrosSql("@byOperador", modelo.byOperador));
                prm.Add(new ParametrosSql("@dhData_Hora", modelo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                prm.Add(new ParametrosSql("@teRequisicao", modelo.teRequisicao));
                prm.Add(new ParametrosSql("@teProcesso", modelo.teProcesso));
                prm.Add(new ParametrosSql("@byFilial", modelo.byFilial));
                prm.Add(new ParametrosSql("@byVendedor", modelo.byVendedor));
                prm.Add(new ParametrosSql("@teReferencia_Fornecedor", modelo.teReferencia_Fornecedor));
                prm.Add(new ParametrosSql("@loRequisitar", modelo.loRequisitar));
                prm.Add(new ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                prm.Add(new ParametrosSql("@inProduzido", modelo.inProduzido));
                prm.Add(new ParametrosSql("@loProducao", modelo.loProducao));
                prm.Add(new ParametrosSql("@inEquivalencia_Externa", modelo.inEquivalencia_Externa));
                prm.Add(new ParametrosSql("@loAcumulacao", modelo.loAcumulacao));
                prm.Add(new ParametrosSql("@moRetencao", modelo.moRetencao));
                prm.Add(new ParametrosSql("@nuRetencao_Taxa", modelo.nuRetencao_Taxa));
                prm.Add(new ParametrosSql("@inFuncionario", modelo.inFuncionario));
                prm.Add(new ParametrosSql("@teTempos", modelo.teTempos));
                prm.Add(new ParametrosSql("@nuTempo", modelo.nuTempo));
                prm.Add(new ParametrosSql("@inCentro", modelo.inCentro));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", modelo.moPreco_Unitario_Bruto_Com_Iva));
                prm.Add(new ParametrosSql("@moPreco_Total_Descontado_Com_Iva", modelo.moPreco_Total_Descontado_Com_Iva));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Bruto_Real", modelo.moPreco_Unitario_Bruto_Real));
                prm.Add(new ParametrosSql("@moPreco_Unitario_Bruto_Unico", modelo.moPreco_Unitario_Bruto_Unico));
                prm.Add(new ParametrosSql("@loSeparados", modelo.loSeparados));
                prm.Add(new ParametrosSql("@loEnviado", modelo.loEnviado));
                prm.Add(new ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
                prm.Add(new ParametrosSql("@nuSeparados_Quantidade", modelo.nuSeparados_Quantidade));
                prm.Add(new ParametrosSql("@inEstado", modelo.inEstado));
            }
            // Shared by the DELETE and the UPDATE. It is the only value that picks the row.
            prm.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            // As in the other update methods, success means no exception, not that a row was
            // matched.
            try
            {
                coneccao.SetExecuta(sql.ToString(), prm);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }
        public System.Collections.Generic.List<Model.Zensazo.tbVendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string tePosicao, string ficheiro)
        {
            string query = "";
            var pr = new System.Collections.Generic.List<ParametrosSql>();
            // Raw template text; the filter tokens in it are still plain text at this point.
            string sql = QueryPrincipal(ficheiro);

            // Each filter follows this pattern. When it is active, every copy of its token in the
            // template becomes an " AND ..." clause and a parameter is added. When it is not, the
            // token is replaced with nothing. For example, with inCodigo 0 and document 1005,
            // "@inCodigo" disappears and "@inDocumento_Numero" becomes a condition on document
            // 1005.
            if (inCodigo > 0)
            {
                query = " AND tbVendas_Linhas.inCodigo = @inCodigo";
                // The inserted clause contains the same token again, this time as a real SQL
                // parameter. Each Replace runs only once, so that copy is left alone.
                sql = sql.Replace("@inCodigo", query);
                // Parameter names here have no leading @, and numbers are passed as text.
                pr.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                sql = sql.Replace("@inCodigo", "");
            }

            // Document-number filter; document 0 or negative means every document.
            if (inDocumento_Numero > 0)
            {
                query = " AND tbVendas_Linhas.inDocumento_Numero = @inDocumento_Numero";
                sql = sql.Replace("@inDocumento_Numero", query);
                pr.Add(new ParametrosSql("inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                sql = sql.Replace("@inDocumento_Numero", "");
            }

            // Document-type filter. It uses LIKE with no added wildcards, so it matches the exact
            // value unless the caller includes % or _ in it.
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                query = " AND tbVendas_Linhas.teDocumento_Tipo LIKE @teDocumento_Tipo  ";
                sql = sql.Replace("@teDocumento_Tipo", query);
                pr.Add(new ParametrosSql("teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                sql = sql.Replace("@teDocumento_Tipo", "");
            }

            // Reference filter wrapped in % on both sides, so "ABC" matches any reference
            // containing ABC, such as "X-ABC-1".
            if (!string.IsNullOrEmpty(teReferencia))
            {
                query = " AND tbVendas_Linhas.teReferencia LIKE'%'+@teReferencia+'%' ";
                sql = sql.Replace("@teReferencia", query);
                pr.Add(new ParametrosSql("teReferencia", teReferencia));
            }
            else
            {
                sql = sql.Replace("@teReferencia", "");
            }

            // Description filter, also a substring match built from '%' + value + '%'.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                query = " AND tbVendas_Linhas.teDescricao LIKE'%'+@teDescricao+'%' ";
                sql = sql.Replace("@teDescricao", query);
                pr.Add(new ParametrosSql("teDescricao", teDescricao));
            }
            else
            {
                sql = sql.Replace("@teDescricao", "");
            }

            if (inEntidade > 0)
            {
                query += " AND tbVendas_Linhas.inEntidade = @inEntidade";
                sql = sql.Replace("@inEntidade", query);
                pr.Add(new ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else
            {
                sql = sql.Replace("@inEntidade", "");
            }

            // Position filter, also a substring match. An empty or null position removes the
            // token.
            if (!string.IsNullOrEmpty(tePosicao))
            {
                query = " AND tbVendas_Linhas.tePosicao LIKE'%'+@tePosicao+'%' ";
                sql = sql.Replace("@tePosicao", query);
                pr.Add(new ParametrosSql("tePosicao", tePosicao));
            }
            else
            {
                sql = sql.Replace("@tePosicao", "");
            }

            // Runs the filled template with only the parameters of the active filters.
            var ds = coneccao.GetRegistos(sql, pr);
            // Each row of the first result table is passed to the model's DataRow constructor. No
            // matching rows gives an empty list, not null.
            var devolver = System.Linq.Enumerable.ToList(ds.Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbVendas_Linhas_Model(tabela)));
            return devolver;
        }
        /// <summary>
        /// Returns a short view of a document's lines (line number, article, reference,
        /// description, quantity) whose teProcesso equals the given value once hyphens are ignored
        /// on both sides. The document is picked by type and number.
        /// </summary>
        public System.Collections.Generic.List<Model.Zensazo.tbVendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inDocumento_Numero, string teDocumento_Tipo, string matricula)
        {
            // ISNULL maps NULL columns to 0 or '' so the simple model always gets values. The
            // nolock hint reads without taking shared locks, so rows other sessions have not
            // committed yet can be returned. REPLACE strips hyphens from the stored value before
            // comparing.
            string sql = @"SELECT 
                            ISNULL(tbVendas_Linhas.inNumero_Linha, 0) inNumero_Linha,
                            ISNULL(tbVendas_Linhas.inArtigo, 0) inArtigo,
                            ISNULL(tbVendas_Linhas.teReferencia, '') teReferencia,
                            ISNULL(tbVendas_Linhas.teDescricao, '') teDescricao,
                            ISNULL(tbVendas_Linhas.nuQuantidade, 0) nuQuantidade
                            FROM tbVendas_Linhas (nolock) " +
                        "WHERE tbVendas_Linhas.teDocumento_Tipo=@teDocumento_Tipo AND tbVendas_Linhas.inDocumento_Numero=@inDocumento_Numero AND REPLACE(tbVendas_Linhas.teProcesso, '-', '')=@matricula";
            // The given value has its hyphens removed too, so "AA-12-BB" and "AA12BB" match each
            // other. A null value throws here before any query runs. A null document type is sent
            // as an empty string.
            var pr = new System.Collections.Generic.List<ParametrosSql>
            {
                new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo ?? ""),
                new ParametrosSql("@inDocumento_Numero", inDocumento_Numero),
                new ParametrosSql("@matricula", matricula.Replace("-", ""))
            };
            // Runs the fixed query with exactly these three parameters.
            var ds = coneccao.GetRegistos(sql, pr);
            // One simple model per row, built from its DataRow. No match gives an empty list.
            var devolver = System.Linq.Enumerable.ToList(ds.Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbVendas_Linhas_Simples_Model(tabela)));
            return devolver;
        }
        /// <summary>
        /// Inserts lines with codes worked out here, like AdicionaLinha, but with one attempt per
        /// line and no retry. Description and reference always come from the model. The column set
        /// adds inViatura, teComplementar_Serie and byPosto_Integrador, and leaves out tePosicao,
        /// moPreco_Medio, the two _Com_Iva prices, nuSeparados_Quantidade and the purchase columns.
        /// Returns one code or 0 per line.
        /// </summary>
        public System.Collections.Generic.List<int> AdicionaLinha_Diversos(System.Collections.Generic.List<Model.Zensazo.tbVendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            var devolver = new System.Collections.Generic.List<int>();
            string sql = string.Empty;
            int cod;
            int nLinha;
            decimal moPrecoVenda;
            int nuIva;
            var unidade = "";
            var referencia = "";
            var descricao = "";
            decimal subTotalIva;
            decimal valorIva;
            decimal subTotalIliquido;
            decimal subTotalLiquido;
            decimal subtotalidescontado;
            decimal adicionado;

            saiMensagem = "OK";
            // One pass per line with no loop around it, so a failed insert records 0 and the
            // method goes on to the next line.
            foreach (var item in modelo)
            {
                // Highest inCodigo plus one, or 2 on an empty table. It is read once per line; a
                // duplicate-key failure is not retried and is recorded as 0.
                cod = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;
                nLinha = System.Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Linhas WHERE inDocumento_Numero = @inDocumento_Numero AND teDocumento_Tipo = @teDocumento_Tipo", new System.Collections.Generic.List<ParametrosSql> { new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero), new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                //adicionar campos da descrição e da referencia
                descricao = item.teDescricao;
                // Unlike the other inserts, the article is never read for description or
                // reference. Null or empty values are stored as given.
                referencia = item.teReferencia;

                // Same calculated branch as AdicionaLinha for price, rate, unit and totals. With
                // price 10, quantity 3 and rate 23 it stores 6.90, 2.30, 30, 30 and 36.90.
                if (item.nmCalculaPrecos && item.inArtigo != -2)
                {
                    moPrecoVenda = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    nuIva = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    unidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    subTotalIva = moPrecoVenda * (decimal)item.nuQuantidade * ((decimal)nuIva / 100);
                    valorIva = moPrecoVenda * ((decimal)nuIva / 100);
                    subTotalIliquido = moPrecoVenda * (decimal)item.nuQuantidade;
                    subtotalidescontado = moPrecoVenda * (decimal)item.nuQuantidade;
                    subTotalLiquido = subtotalidescontado * ((decimal)nuIva / 100 + 1);
                    // Here the unit price with VAT comes from the model even when the other
                    // figures are calculated. It is not 12.30 in the example unless the caller
                    // sent that.
                    adicionado = item.moPreco_Unitario_Liquido;

                }
                else
                {
                    // Caller's figures are copied unchanged, as in the other inserts.
                    moPrecoVenda = (decimal)item.moPreco_Unitario_Bruto;
                    nuIva = (int)item.nuIva_Taxa;
                    unidade = item.teUnidade;
                    subTotalIva = item.moIva_Total_Valor;
                    valorIva = item.moIva_Unitario_Valor;
                    subTotalIliquido = item.moPreco_Total_Bruto;
                    subtotalidescontado = item.moPreco_Total_Descontado;
                    subTotalLiquido = item.moPreco_Total_Liquido;
                    adicionado = item.moPreco_Unitario_Liquido;
                }

                // Lists inCodigo with the code worked out above. The column list, the VALUES list
                // and paramsLinha must stay in the same order and hold the same names. Columns
                // left out here get the table's defaults.
                sql = @" INSERT INTO tbVendas_Linhas
                                       (
                                        inCodigo,
                                        inEntidade,  
                                        dhData,  
                                        inNumero_Linha,  
                                        teDocumento_Tipo, 
                                        inDocumento_Numero, 
                                        inArtigo,
                                        teArtigo_Codigo, 
                                        teReferencia,
                                        teDescricao, 
                                        byArmazem, 
                                        teUnidade,
                                        inViatura, 
                                        nuQuantidade,
                                        nuIva_Taxa,  
                                        teComplementar_Referencia,
                                        teComplementar_Marca,
                                        teComplementar_Serie,
                                        loStock, 
                                        byOperador,  
                                        dhData_Hora, 
                                        teProcesso,  
                                        byFilial,
                                        teReferencia_Fornecedor, 
                                        dhData_Execucao,  
                                        loGuia_Entrada,  
                                        loGuia_Saida,  
                                        loDocumento_Entrada,  
                                        loDocumento_Saida,  
                                        teEncomenda_Tipo,
                                        inEncomenda_Numero, 
                                        inEncomenda_Codigo, 
                                        loEncomenda_Entrada, 
                                        loEncomenda_Saida,  
                                        loServico_Interno,  
                                        loServico_Externo,  
                                        loSeparados,  
                                        loNumero_Serie,  
                                        loMovimentou_Stock,  
                                        loIntegrado,  
                                        byIntegracao_Tipo,
                                        byPosto_Integrador,
                                        loComprado,  
                                        loGenerico,  
                                        nuLargura,  
                                        nuAltura,  
                                        moPreco_Unitario_Bruto,  
                                        moPreco_Unitario_Liquido,  
                                        moIva_Unitario_Valor,  
                                        moIva_Total_Valor,  
                                        moPreco_Total_Bruto,  
                                        moPreco_Total_Descontado,  
                                        moPreco_Total_Liquido,
                                        nuDesconto_Linha_Primeiro_Percentagem , 
                                        nuDesconto_Linha_Segundo_Percentagem , 
                                        nuDesconto_Linha_Terceiro_Percentagem , 
                                        nuDesconto_Linha_Quarto_Percentagem , 
                                        nuDesconto_Linha_Quinto_Percentagem , 
                                        nuDesconto_Linha_Percentagem , 
                                        moDesconto_Linha_Unitario_Valor , 
                                        moDesconto_Linha_Total_Valor , 
                                        nuDesconto_Comercial_Percentagem , 
                                        moDesconto_Comercial_Unitario_Valor , 
                                        moDesconto_Comercial_Total_Valor , 
                                        moDesconto_Unitario_Valor , 
                                        moDesconto_Total_Valor , 
                                        nuDesconto_Percentagem,  
                                        inCentro,  
                                        inMotivo_Isencao,  
                                        moPreco_Unitario_Descontado, 
                                        teGuia_Tipo, 
                                        inGuia_Codigo, 
                                        inGuia_Numero
                                        )

                                    VALUES
                                    (
                                        @inCodigo,
                                        @inEntidade,  
                                        @dhData,  
                                        @inNumero_Linha,  
                                        @teDocumento_Tipo, 
                                        @inDocumento_Numero,
                                        @inArtigo, 
                                        @teArtigo_Codigo,
                                        @teReferencia, 
                                        @teDescricao, 
                                        @byArmazem, 
                                        @teUnidade,
                                        @inViatura,
                                        @nuQuantidade,
                                        @nuIva_Taxa,   
                                        @teComplementar_Referencia,
                                        @teComplementar_Marca,
                                        @teComplementar_Serie,
                                        @loStock,         
                                        @byOperador,           
                                        @dhData_Hora,           
                                        @teProcesso,           
                                        @byFilial,
                                        @teReferencia_Fornecedor,          
                                        @dhData_Execucao,           
                                        @loGuia_Entrada,           
                                        @loGuia_Saida,           
                                        @loDocumento_Entrada,           
                                        @loDocumento_Saida,           
                                        @teEncomenda_Tipo, 
                                        @inEncomenda_Numero, 
                                        @inEncomenda_Codigo, 
                                        @loEncomenda_Entrada, 
                                        @loEncomenda_Saida,           
                                        @loServico_Interno,           
                                        @loServico_Externo,           
                                        @loSeparados,           
                                        @loNumero_Serie,           
                                        @loMovimentou_Stock,           
                                        @loIntegrado,           
                                        @byIntegracao_Tipo,
                                        @byPosto_Integrador,
                                        @loComprado,           
                                        @loGenerico,           
                                        @nuLargura,           
                                        @nuAltura,           
                                        @moPreco_Unitario_Bruto,           
                                        @moPreco_Unitario_Liquido,           
                                        @moIva_Unitario_Valor,           
                                        @moIva_Total_Valor,           
                                        @moPreco_Total_Bruto,           
                                        @moPreco_Total_Descontado,           
                                        @moPreco_Total_Liquido,
                                        @nuDesconto_Linha_Primeiro_Percentagem , 
                                        @nuDesconto_Linha_Segundo_Percentagem , 
                                        @nuDesconto_Linha_Terceiro_Percentagem , 
                                        @nuDesconto_Linha_Quarto_Percentagem , 
                                        @nuDesconto_Linha_Quinto_Percentagem , 
                                        @nuDesconto_Linha_Percentagem , 
                                        @moDesconto_Linha_Unitario_Valor , 
                                        @moDesconto_Linha_Total_Valor , 
                                        @nuDesconto_Comercial_Percentagem , 
                                        @moDesconto_Comercial_Unitario_Valor , 
                                        @moDesconto_Comercial_Total_Valor , 
                                        @moDesconto_Unitario_Valor , 
                                        @moDesconto_Total_Valor , 
                                        @nuDesconto_Percentagem, 
                                        @inCentro, 
                                        @inMotivo_Isencao, 
                                        @moPreco_Unitario_Descontado, 
                                        @teGuia_Tipo, 
                                        @inGuia_Codigo, 
                                        @inGuia_Numero
                                    )";

                // Adds @inViatura, @teComplementar_Serie and @byPosto_Integrador from the model.
                // The dates are again formatted as yyyy-MM-dd HH:mm:ss text.
                var paramsLinha = new System.Collections.Generic.List<ParametrosSql>
                    {
                        new ParametrosSql("@inCodigo", cod),
                        new ParametrosSql("@inEntidade", item.inEntidade),
                        new ParametrosSql("@dhData", item.dhData.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@inNumero_Linha", nLinha),
                        new ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo),
                        new ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero),
                        new ParametrosSql("@inArtigo", item.inArtigo),
                        new ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo),
                        new ParametrosSql("@teReferencia", referencia),
                        new ParametrosSql("@teDescricao", descricao),
                        new ParametrosSql("@byArmazem", item.byArmazem),
                        new ParametrosSql("@teUnidade", unidade),
                        new ParametrosSql("@inViatura", item.inViatura),
                        new ParametrosSql("@nuQuantidade", item.nuQuantidade),
                        new ParametrosSql("@nuIva_Taxa", nuIva),
                        new ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia),
                        new ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca),
                        new ParametrosSql("@teComplementar_Serie", item.teComplementar_Serie),
                        new ParametrosSql("@loStock", item.loStock),
                        new ParametrosSql("@byOperador", item.byOperador),
                        new ParametrosSql("@dhData_Hora", item.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@teProcesso", item.teProcesso),
                        new ParametrosSql("@byFilial", item.byFilial),
                        new ParametrosSql("@teReferencia_Fornecedor", item.teReferencia_Fornecedor),
                        new ParametrosSql("@dhData_Execucao", item.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")),
                        new ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada),
                        new ParametrosSql("@loGuia_Saida", item.loGuia_Saida),
                        new ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada),
                        new ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida),
                        new ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo),
                        new ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero),
                        new ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo),
                        new ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada),
                        new ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida),
                        new ParametrosSql("@loServico_Interno", item.loServico_Interno),
                        new ParametrosSql("@loServico_Externo", item.loServico_Externo),
                        new ParametrosSql("@loSeparados", item.loSeparados),
                        new ParametrosSql("@loNumero_Serie", item.loNumero_Serie),
                        new ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock),
                        new ParametrosSql("@loIntegrado", item.loIntegrado),
                        new ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo),
                        new ParametrosSql("@byPosto_Integrador", item.byPosto_Integrador),
                        new ParametrosSql("@loComprado", item.loComprado),
                        new ParametrosSql("@loGenerico", item.loGenerico),
                        new ParametrosSql("@nuLargura", item.nuLargura),
                        new ParametrosSql("@nuAltura", item.nuAltura),
                        new ParametrosSql("@moPreco_Unitario_Bruto", moPrecoVenda),
                        new ParametrosSql("@moPreco_Unitario_Liquido", adicionado),
                        new ParametrosSql("@moIva_Unitario_Valor", valorIva),
                        new ParametrosSql("@moIva_Total_Valor", subTotalIva),
                        new ParametrosSql("@moPreco_Total_Bruto", subTotalIliquido),
                        new ParametrosSql("@moPreco_Total_Descontado", subtotalidescontado),
                        new ParametrosSql("@moPreco_Total_Liquido", subTotalLiquido),
                        new ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem",item.nuDesconto_Linha_Primeiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem",item.nuDesconto_Linha_Segundo_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem",item.nuDesconto_Linha_Terceiro_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem",item.nuDesconto_Linha_Quarto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem",item.nuDesconto_Linha_Quinto_Percentagem),
                        new ParametrosSql("@nuDesconto_Linha_Percentagem",item.nuDesconto_Linha_Percentagem),
                        new ParametrosSql("@moDesconto_Linha_Unitario_Valor",item.moDesconto_Linha_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Linha_Total_Valor",item.moDesconto_Linha_Total_Valor),
                        new ParametrosSql("@nuDesconto_Comercial_Percentagem",item.nuDesconto_Comercial_Percentagem),
                        new ParametrosSql("@moDesconto_Comercial_Unitario_Valor",item.moDesconto_Comercial_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Comercial_Total_Valor",item.moDesconto_Comercial_Total_Valor),
                        new ParametrosSql("@moDesconto_Unitario_Valor",item.moDesconto_Unitario_Valor),
                        new ParametrosSql("@moDesconto_Total_Valor",item.moDesconto_Total_Valor),
                        new ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem),
                        new ParametrosSql("@inCentro", item.inCentro),
                        new ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao),
                        new ParametrosSql("@moPreco_Unitario_Descontado", item.moPreco_Unitario_Descontado),
                        new ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo),
                        new ParametrosSql("@inGuia_Codigo", item.inGuia_Codigo),
                        new ParametrosSql("@inGuia_Numero", item.inGuia_Numero)
                    };

                // Any failure, including a duplicate key, is caught by one handler. Success
                // records the worked-out code.
                try
                {
                    coneccao.SetExecuta(sql, paramsLinha);
                    devolver.Add(cod);
                }
                catch (System.Exception ex)
                {
                    // Marks the line as not inserted and keeps the message, which a later failure
                    // can overwrite.
                    devolver.Add(0);
                    saiMensagem = ex.Message;
                }
            }
            // One procedure call after all lines when asked, with only the message changed on
            // failure.
            if (trataNulos)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Linhas'");
                }
                catch (System.Exception ex)
                {//Não poderá dar erro para não causar distrubios na atualização
                    saiMensagem = ex.Message;
                }
            }
            // One entry per input line, unless a lookup outside the try threw first.
            return devolver;
        }

        /// <summary>
        /// Writes the purchase type, purchase number and byCompras_Tipo of a line found by document
        /// number, document type and line number, not by inCodigo. Every row sharing those three
        /// values is updated. On failure the message is the exception text prefixed with "Erro: ".
        /// </summary>
        public bool AlteraCamposCompra(Model.Zensazo.tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            //Preparar query
            string sql= "UPDATE tbVendas_Linhas SET teCompra_Tipo=@teCompraTipo, inCompra_Numero=@inCompraNumero, byCompras_Tipo=@byComprasTipo WHERE inDocumento_Numero=@inDocumentoNumero AND teDocumento_Tipo=@teDocumentoTipo AND inNumero_Linha=@inNumeroLinha";
            //Preparar parametros
            var prm = new System.Collections.Generic.List<ParametrosSql>()
            {
                new ParametrosSql("@teCompraTipo", modelo.teCompra_Tipo),
                new ParametrosSql("@inCompraNumero", modelo.inCompra_Numero),
                new ParametrosSql("@byComprasTipo", modelo.byCompras_Tipo),
                new ParametrosSql("@inDocumentoNumero", modelo.inDocumento_Numero),
                new ParametrosSql("@teDocumentoTipo", modelo.teDocumento_Tipo),
                new ParametrosSql("@inNumeroLinha", modelo.inNumero_Linha)
            };
            // True when the UPDATE runs without an exception, even if no row matched the three
            // keys.
            try
            {
                coneccao.SetExecuta(sql, prm);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                // Unlike the other methods, the message starts with "Erro: ", so callers comparing
                // with "OK" still see a failure.
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes one line by inCodigo and reports true with "OK", or false with the exception
        /// message.
        /// </summary>
        public bool ApagaLinha(Model.Zensazo.tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            //Preparar query
            var sql = new System.Text.StringBuilder();
            //Preparar parametros
            var prm = new System.Collections.Generic.List<ParametrosSql>();

            // The row is picked by inCodigo alone; the trailing spaces make no difference to the
            // statement.
            sql.Append("DELETE FROM tbVendas_Linhas WHERE inCodigo = @inCodigo   ");
            prm.Add(new ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            prm.Add(new ParametrosSql("@teDocumentoTipo", modelo.teDocumento_Tipo));
            prm.Add(new ParametrosSql("@inDocumentoNumero", modelo.inDocumento_Numero.ToString()));

            // No existing row for the code still counts as success, since no exception is thrown.
            try
            {
                coneccao.SetExecuta(sql.ToString(), prm);
                saiMensagem = "OK";
                return true;
            }
            catch (System.Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }
        }
    }
}
