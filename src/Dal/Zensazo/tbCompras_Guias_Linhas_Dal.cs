/*
 * Reads, inserts, updates and deletes rows of tbCompras_Guias_Linhas through one Connection object
 * that the constructor builds and every method shares. The two insert methods walk a list of line
 * models. For each line they number it within its guide, fill a missing description or reference
 * from tbArtigos, and when asked recompute prices from the article's sale price and tax rate
 * before running a parameterised INSERT. The update methods either rewrite one row by inCodigo,
 * set a few of its flags or link fields, or stamp sale data on every line of a guide. Errors from
 * the final execute call come back through an out message that stays "OK" on success, while the
 * two read methods fill a SQL template with optional filters and map each returned row to a model.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Holds no state besides the connection, so the methods can be called in any order on one
    /// instance; only DevolveRegistos relies on another member, QueryPrincipal, to load its SQL
    /// template.
    /// </summary>
    public class tbCompras_Guias_Linhas_Dal
    {
        //objeto de conecção
        private Connection coneccao;

        /// <summary>
        /// The bd string goes unchanged to the Connection constructor, and Connection decides what
        /// it names and when the database is reached.
        /// </summary>
        public tbCompras_Guias_Linhas_Dal(string bd)
        {
            // Assigned only here and read by every method below, so all calls on one instance use
            // the same database setting.
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Função interna para carregar o query do ficheiro txt. Retorna uma string.
        /// </summary>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Returns the whole text of the given file so DevolveRegistos can use it as a SQL
            // template. A relative path is resolved against the process's current directory, as
            // System.IO does. If the file is missing or unreadable, the StreamReader constructor
            // throws and nothing here catches it, so the exception reaches the caller of
            // DevolveRegistos.
            StringBuilder query = new StringBuilder();
            // Opened with StreamReader's default reading, which treats the file as UTF-8 and
            // honours a byte order mark when one is present.
            System.IO.StreamReader sReader = new System.IO.StreamReader(ficheiro);
            // Loads the entire file in one call; the text is kept exactly as stored, including
            // line breaks and any placeholder tokens, with no trimming.
            query.Append(sReader.ReadToEnd());
            // Releases the file handle before returning; this line is reached only when ReadToEnd
            // succeeded.
            sReader.Close();
            return query.ToString();
        }

        /// <summary>
        /// Inserts each model in modelo as a new line and returns, in input order, either the
        /// inCodigo it wrote or 0 for an insert that failed. Each line's inCodigo is the table's
        /// current maximum plus one, and its line number is the guide's current maximum plus one,
        /// both read just before that line's insert. Lookup queries run outside the try, so an
        /// error there ends the method with an exception and no list is returned, for example when
        /// an article number has no row in tbArtigos.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Guias_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Gets exactly one entry per input item, success or not, so index i of the result
            // matches modelo[i]. An empty modelo gives an empty list and leaves saiMensagem as
            // "OK", although the trataNulos step below still runs.
            List<int> retorno = new List<int>();
            // Rebuilt in full on every pass even though its text never depends on the item; only
            // the parameter values change between lines.
            String Query = string.Empty;
            // Recomputed for every item as SELECT ISNULL(MAX(inCodigo),1) plus one. With rows up
            // to 41 the next line gets 42, and after that insert the next item reads 42 and gets
            // 43. On an empty table ISNULL yields 1, so the first code written is 2. When an
            // insert fails MAX does not move, and the next item computes the same number again.
            Int32 inCodigo = 0;

            ////#INICIO CONTROLO CALCULO DE PRECOS
            int nuMoIva_Taxa = 0;
            // Line number inside one guide, which is identified by inGuia_Numero together with
            // teGuia_Tipo. The SQL already adds one, so a guide with no lines gets 1 and a guide
            // whose highest line is 3 gets 4.
            int inNumero_Linha = 0;
            // Unit of measure written to teUnidade: taken from tbArtigos when prices are
            // recomputed, from the item otherwise.
            string teUnidade = "";

            // These price and text locals live outside the loop and every item reuses them. Both
            // branches of each if below assign every one of them, and that is what keeps one
            // item's values from carrying into the next. Any new branch must assign them all too.
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal miPreco_Total_Bruto = 0;
            decimal miPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;
            decimal moPreco_Unitario_Descontado = 0;
            decimal moPreco_Unitario_Bruto_Com_Iva = 0;

            // Hold the reference and description actually written for the current item: either the
            // caller's values or those read from tbArtigos.
            string teReferenciaArtigo = "";
            string teDescricaoArtigo = "";
            // Unit price without tax for the line: the article's moPreco_Venda when prices are
            // recomputed, otherwise the caller's moPreco_Unitario_Bruto. It is written to
            // moPreco_Unitario_Bruto.
            decimal nuPrecoBruto = 0;
            // Discounted total with tax, written to moPreco_Total_Descontado_Com_Iva.
            decimal nuPrecoTotalDescontadoComIva = 0;
            // Set once here and changed only by a failure. Each later failure replaces the text,
            // so after several failures it holds only the last exception message, and the zeros in
            // the returned list show which items failed.
            saiMensagem = "OK";


            ////#FIM CONTROLO CALCULO DE PRECOS

            foreach (tbCompras_Guias_Linhas_Model item in modelo)
            {
                //itera sempre que existam registos na lista
                //vai buscar o código da tabela atual
                inCodigo = Int32.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbCompras_Guias_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;

                // The guide number is joined into the SQL as integer text, while the type is sent
                // as a parameter. A null teGuia_Tipo is sent as an empty string for this lookup
                // only; the INSERT below still passes item.teGuia_Tipo unchanged. Rows[0] always
                // exists here, because an aggregate query with MAX returns one row even when
                // nothing matches.
                inNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Guias_Linhas WHERE inGuia_Numero = " + item.inGuia_Numero.ToString() + "AND teGuia_Tipo = @teGuia_Tipo", new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                // Article numbers -2, -1 and 0 skip the tbArtigos lookups and keep whatever
                // description and reference the caller set, including null. Any other number reads
                // tbArtigos for each text the caller left null or empty.
                if(item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                {
                    // A non-empty caller description wins and no query runs. Otherwise tbArtigos
                    // is read by inNumero, and ISNULL turns a null designation into an empty
                    // string. The article must exist: with no matching row, Rows[0] throws, and
                    // because this is outside the try the whole method stops with an exception.
                    teDescricaoArtigo = string.IsNullOrEmpty(item.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teDescricao;

                    // Same rule as the description. The caller's reference is kept when non-empty,
                    // otherwise the article's teReferencia is used, as an empty string when null.
                    // A missing article row throws out of the method.
                    teReferenciaArtigo  = string.IsNullOrEmpty(item.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teReferencia;

                } else
                {
                    // Reached for article numbers -2, -1 and 0. The caller's texts are stored as
                    // they are, so a null here is written as a null column value unless the
                    // trataNulos step later changes it.
                    teDescricaoArtigo = item.teDescricao;
                    teReferenciaArtigo = item.teReferencia;
                }
                // Prices are recomputed only when nmCalculaPrecos is set and the article is not
                // -2; numbers -1 and 0 do enter this branch and query tbArtigos with that number.
                // Three separate lookups fetch moPreco_Venda (0 when null), the tax rate through
                // the join of byIva to tbIva.byCodigo, and teUnidade. Each lookup needs a matching
                // row, and the rate is parsed as an integer, so it is handled as a whole
                // percentage.
                if (item.nmCalculaPrecos && item.inArtigo != -2)
                {   
                    //busca o valor unitario sem iva
                    nuPrecoBruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                    //valor iva
                    nuMoIva_Taxa  = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                    //unidade de medida
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    // Worked case with price 10, quantity 3 and rate 23: tax total = 10 × 3 × 0.23
                    // = 6.90, unit tax = 2.30, gross total = 30, discounted total = 30, net total
                    // = 30 × 1.23 = 36.90, unit net = 12.30, unit discounted = 10, unit gross with
                    // tax = 12.30, discounted total with tax = 36.90. The rate is cast to decimal
                    // before the division by 100, so 23/100 gives 0.23 rather than the integer
                    // result 0.
                    moIva_Total_Valor = nuPrecoBruto * (decimal)item.nuQuantidade * ((decimal)nuMoIva_Taxa / 100);
                    // Tax on a single unit: price × rate/100, which is 10 × 0.23 = 2.30 in the
                    // example.
                    moIva_Unitario_Valor = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100);
                    // Gross total before tax: unit price × quantity.
                    miPreco_Total_Bruto = nuPrecoBruto * (decimal)item.nuQuantidade;
                    // In this branch no discount enters the totals, so the discounted total equals
                    // the gross total. The item's discount percentages and values are still stored
                    // below exactly as the caller gave them.
                    miPreco_Total_Descontado = nuPrecoBruto * ((decimal)item.nuQuantidade);
                    // Net total adds tax on top of the discounted total: total × (1 + rate/100).
                    moPreco_Total_Liquido = miPreco_Total_Descontado * ((decimal)nuMoIva_Taxa/100 + 1);
                    moPreco_Unitario_Liquido = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100 + 1);
                    // The unit discounted price is the plain unit price, which matches the totals
                    // above where no discount is applied.
                    moPreco_Unitario_Descontado = nuPrecoBruto;
                    // Same formula as the unit net price, so both unit columns carry the same
                    // figure whenever prices are recomputed.
                    moPreco_Unitario_Bruto_Com_Iva = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100 + 1);
                    // Copied from the net total, so moPreco_Total_Descontado_Com_Iva and
                    // moPreco_Total_Liquido get the same value whenever prices are recomputed.
                    nuPrecoTotalDescontadoComIva = moPreco_Total_Liquido;
                } else
                {
                    // Caller-supplied prices are copied as given, with nothing recomputed. This
                    // path runs when nmCalculaPrecos is false, and for article -2 whatever the
                    // flag says.
                    nuPrecoBruto = item.moPreco_Unitario_Bruto;
                    // The cast to int drops any fractional part of the caller's rate, so 13.5
                    // becomes 13, and that truncated value is what gets written to nuIva_Taxa.
                    nuMoIva_Taxa = (int)item.nuIva_Taxa;
                    // The unit comes from the caller here, not from tbArtigos.
                    teUnidade = item.teUnidade;
                    moIva_Total_Valor = item.moIva_Total_Valor;
                    moIva_Unitario_Valor = item.moIva_Unitario_Valor;
                    miPreco_Total_Bruto = item.moPreco_Total_Bruto;
                    miPreco_Total_Descontado = item.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = item.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido = item.moPreco_Unitario_Liquido;
                    moPreco_Unitario_Descontado = item.moPreco_Unitario_Descontado;
                    moPreco_Unitario_Bruto_Com_Iva = item.moPreco_Unitario_Bruto_Com_Iva;
                    // Taken from the item, whereas the recomputing branch derives it from the net
                    // total.
                    nuPrecoTotalDescontadoComIva = item.moPreco_Total_Descontado_Com_Iva;
                }

                // The column list and the VALUES list must stay in the same order and have the
                // same count, and every @name they use needs a parameter added below. Adding a
                // column therefore means changing all three places. inCodigo is supplied
                // explicitly here, unlike in AdicionaLinhaNumeradoresAtualizados.
                Query = " INSERT INTO tbCompras_Guias_Linhas "
                + "(        inCodigo,"
                + "        inEntidade,      "
                + "    dhData,      "
                + "    inNumero_Linha,      "
                + "    teGuia_Tipo,      "
                + "   inGuia_Numero,   "
                + "    inArtigo,    "
                + "    teArtigo_Codigo,     "
                + "   teReferencia,    "
                + "    teDescricao,     "
                + "   byArmazem,   "
                + "    teUnidade,   "
                + "   nuQuantidade,    "
                + "    nuIva_Taxa,      "
                + "  teComplementar_Referencia,       "
                + "   teComplementar_Marca,       "
                + "   loStock,         "
                + "   byOperador,      "
                + "      teProcesso,      "
                + "      byFilial,    "
                + "    loGuia_Entrada,      "
                + "      loGuia_Saida,      "
                + "      loDocumento_Entrada,      "
                + "      loDocumento_Saida,      "
                + "      loEncomenda_Entrada,      "
                + "      loEncomenda_Saida,      "
                + "      loServico_Interno,      "
                + "      loServico_Externo,      "
                + "      loSeparados,      "
                + "      loNumero_Serie,      "
                + "      loMovimentou_Stock,      "
                + "      loIntegrado,      "
                + "      loGenerico,      "
                + "      nuLargura,      "
                + "      nuAltura,      "
                + "      moPreco_Unitario_Bruto,      "
                + "      moPreco_Unitario_Liquido,      "
                + "      moIva_Unitario_Valor,      "
                + "      moIva_Total_Valor,      "
                + "      moPreco_Total_Bruto,      "
                + "      moPreco_Total_Descontado,      "
                + "      moPreco_Total_Liquido,      "
                + "      nuDesconto_Linha_Primeiro_Percentagem ,   "
                + "  nuDesconto_Linha_Segundo_Percentagem ,   "
                + "  nuDesconto_Linha_Terceiro_Percentagem ,   "
                + "  nuDesconto_Linha_Quarto_Percentagem ,   "
                + "  nuDesconto_Linha_Quinto_Percentagem ,  "
                + "   nuDesconto_Linha_Percentagem ,   "
                + "   moDesconto_Linha_Unitario_Valor ,    "
                + "   moDesconto_Linha_Total_Valor ,  "
                + "   nuDesconto_Comercial_Percentagem ,    "
                + "   moDesconto_Comercial_Unitario_Valor ,    "
                + "   moDesconto_Comercial_Total_Valor ,  "
                + "   moDesconto_Unitario_Valor ,  "
                + "   moDesconto_Total_Valor ,"
                + "   nuDesconto_Percentagem, "
                + "    inMotivo_Isencao, "
                + "    moPreco_Unitario_Descontado, "
                + "    teEncomenda_Tipo, "
                + "    inEncomenda_Codigo, "
                + "    inEncomenda_Numero, "
                + "    tePosicao, "
                + "    moPreco_Medio, "
                + "    moPreco_Unitario_Bruto_Com_Iva, "
                + "    teDocumento_Tipo, "
                + "    inDocumento_Numero,   "
                + "   inDocumento_Codigo, "
                + "    dhData_Execucao,  "
                + "    moPreco_Total_Descontado_Com_Iva, "
                + "   byVendas_Tipo,   "
                + "inVenda_Numero,   "
                + "teVenda_Tipo   "
                + ")"
                ////Valores"
                + "  VALUES "
                + "("
                + "     @inCodigo,"
                + "    @inEntidade,      "
                + "    @dhData,      "
                + "    @inNumero_Linha,      "
                + "    @teGuia_Tipo,      "
                + "   @inGuia_Numero,   "
                + "    @inArtigo,    "
                + "    @teArtigo_Codigo,     "
                + "   @teReferencia,    "
                + "    @teDescricao,     "
                + "   @byArmazem,   "
                + "    @teUnidade,   "
                + "   @nuQuantidade,    "
                + "    @nuIva_Taxa,      "
                + "  @teComplementar_Referencia,       "
                + "   @teComplementar_Marca,       "
                + "   @loStock,         "
                + "   @byOperador,      "
                + "      @teProcesso,      "
                + "      @byFilial,    "
                + "    @loGuia_Entrada,      "
                + "      @loGuia_Saida,      "
                + "      @loDocumento_Entrada,      "
                + "      @loDocumento_Saida,      "
                + "      @loEncomenda_Entrada,      "
                + "      @loEncomenda_Saida,      "
                + "      @loServico_Interno,      "
                + "      @loServico_Externo,      "
                + "      @loSeparados,      "
                + "      @loNumero_Serie,      "
                + "      @loMovimentou_Stock,      "
                + "      @loIntegrado,      "
                + "      @loGenerico,      "
                + "      @nuLargura,      "
                + "      @nuAltura,      "
                + "      @moPreco_Unitario_Bruto,      "
                + "      @moPreco_Unitario_Liquido,      "
                + "      @moIva_Unitario_Valor,      "
                + "      @moIva_Total_Valor,      "
                + "      @moPreco_Total_Bruto,      "
                + "      @moPreco_Total_Descontado,      "
                + "      @moPreco_Total_Liquido,      "
                + "      @nuDesconto_Linha_Primeiro_Percentagem ,   "
                + "  @nuDesconto_Linha_Segundo_Percentagem ,   "
                + "  @nuDesconto_Linha_Terceiro_Percentagem ,   "
                + "  @nuDesconto_Linha_Quarto_Percentagem ,   "
                + "  @nuDesconto_Linha_Quinto_Percentagem ,  "
                + "   @nuDesconto_Linha_Percentagem ,   "
                + "   @moDesconto_Linha_Unitario_Valor ,    "
                + "   @moDesconto_Linha_Total_Valor ,  "
                + "   @nuDesconto_Comercial_Percentagem ,    "
                + "   @moDesconto_Comercial_Unitario_Valor ,    "
                + "   @moDesconto_Comercial_Total_Valor ,  "
                + "   @moDesconto_Unitario_Valor ,  "
                + "   @moDesconto_Total_Valor ,"
                + "   @nuDesconto_Percentagem, "
                + "    @inMotivo_Isencao, "
                + "    @moPreco_Unitario_Descontado, "
                + "    @teEncomenda_Tipo, "
                + "    @inEncomenda_Codigo, "
                + "    @inEncomenda_Numero, "
                + "    @tePosicao, "
                + "    @moPreco_Medio, "
                + "    @moPreco_Unitario_Bruto_Com_Iva, "
                + "    @teDocumento_Tipo, "
                + "    @inDocumento_Numero,   "
                + "   @inDocumento_Codigo, "
                + "    @dhData_Execucao,  "
                + "    @moPreco_Total_Descontado_Com_Iva, "
                + "   @byVendas_Tipo,   "
                + "@inVenda_Numero,   "
                + "@teVenda_Tipo   "
                + ") ";

                //monta os parametros a inserir na base de dados
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                // The code computed as MAX plus one above; on success this same number is added to
                // the result list.
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                parametros.Add(new Connection.ParametrosSql("@inEntidade", item.inEntidade));
                parametros.Add(new Connection.ParametrosSql("@dhData", item.dhData));
                // Line number read for this guide just before the insert.
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha));
                // Passed as the caller's value, which may be null, unlike the empty-string
                // substitute used in the line-number lookup.
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", item.inGuia_Numero));
                parametros.Add(new Connection.ParametrosSql("@inArtigo", item.inArtigo));
                parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo));
                // The resolved texts from the article step, not the raw item fields.
                parametros.Add(new Connection.ParametrosSql("@teReferencia", teReferenciaArtigo));
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricaoArtigo));
                parametros.Add(new Connection.ParametrosSql("@byArmazem", item.byArmazem));
                // teUnidade and the tax rate come from the branch above: article data when prices
                // were recomputed, caller data otherwise.
                parametros.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", item.nuQuantidade));
                // The integer rate as parsed or truncated above, never a fractional rate the item
                // may carry.
                parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuMoIva_Taxa));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca));
                parametros.Add(new Connection.ParametrosSql("@loStock", item.loStock));
                parametros.Add(new Connection.ParametrosSql("@byOperador", item.byOperador));
                parametros.Add(new Connection.ParametrosSql("@teProcesso", item.teProcesso));
                parametros.Add(new Connection.ParametrosSql("@byFilial", item.byFilial));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", item.loGuia_Saida));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida));
                parametros.Add(new Connection.ParametrosSql("@loServico_Interno", item.loServico_Interno));
                parametros.Add(new Connection.ParametrosSql("@loServico_Externo", item.loServico_Externo));
                parametros.Add(new Connection.ParametrosSql("@loSeparados", item.loSeparados));
                parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", item.loNumero_Serie));
                parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock));
                parametros.Add(new Connection.ParametrosSql("@loIntegrado", item.loIntegrado));
                parametros.Add(new Connection.ParametrosSql("@loGenerico", item.loGenerico));
                parametros.Add(new Connection.ParametrosSql("@nuLargura", item.nuLargura));
                parametros.Add(new Connection.ParametrosSql("@nuAltura", item.nuAltura));
                // The unit and total price parameters take the locals set by the price branch.
                // Passing item fields here instead would store the caller's values even when
                // prices had been recomputed.
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", nuPrecoBruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", miPreco_Total_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", miPreco_Total_Descontado));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                // The discount fields are stored straight from the item on both paths; this method
                // never recalculates them.
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", item.nuDesconto_Linha_Primeiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", item.nuDesconto_Linha_Segundo_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", item.nuDesconto_Linha_Terceiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", item.nuDesconto_Linha_Quarto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", item.nuDesconto_Linha_Quinto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", item.nuDesconto_Linha_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", item.moDesconto_Linha_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", item.moDesconto_Linha_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", item.nuDesconto_Comercial_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", item.moDesconto_Comercial_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", item.moDesconto_Comercial_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", item.moDesconto_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", item.moDesconto_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao));
                // Unit discounted price from the price branch: the plain unit price when
                // recomputed, the caller's value otherwise.
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", moPreco_Unitario_Descontado));
                parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@tePosicao", item.tePosicao));
                // moPreco_Medio is taken from the item and never looked up.
                parametros.Add(new Connection.ParametrosSql("@moPreco_Medio", item.moPreco_Medio));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", moPreco_Unitario_Bruto_Com_Iva));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", item.inDocumento_Codigo));
                parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", item.dhData_Execucao));
                // The net total when prices were recomputed, otherwise the caller's
                // discounted-with-tax total.
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", nuPrecoTotalDescontadoComIva));
                parametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", item.byVendas_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inVenda_Numero", item.inVenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", item.teVenda_Tipo));

                // Only the INSERT is guarded. An error here is recorded and the loop moves on to
                // the next item, so one failing line does not stop the later ones.
                try
                {
                    //executa a gravação
                    coneccao.SetExecuta(Query, parametros);
                    //adiciona o código da tabela inserida à lista
                    retorno.Add(inCodigo);
                }
                catch(Exception ex)
                {
                    // The 0 keeps the result aligned with the input and marks this item as not
                    // written, so callers need to check each entry for 0.
                    retorno.Add(0);
                    // Overwrites any earlier message, so only the latest failure text remains.
                    saiMensagem = ex.Message;
                }
            }

            //se existirem campos nulos para trazer para registos em branco então faz os tratamentos: 
            //trata campos Nulos
            if (trataNulos)
            {
                // Runs once after the whole batch, not once per line, however many inserts failed,
                // and also when modelo was empty.
                try
                {
                    // Executes the stored procedure WebTrataCamposNulls with the table name as its
                    // only argument; the procedure itself decides which rows and columns it
                    // changes.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Guias_Linhas'");
                }
                catch (Exception ex)
                {
                    // A failure here replaces the message even when every insert succeeded, but
                    // the list of codes is still returned.
                    saiMensagem = ex.Message;
                }
            }

            // Codes in input order, with 0 for failed inserts; when a lookup throws, this line is
            // never reached.
            return retorno;
        }

        /// <summary>
        /// Follows the same steps as AdicionaLinha: line-number lookup, article texts, price branch
        /// and optional null treatment. The difference is that the code is not computed beforehand:
        /// the INSERT leaves out inCodigo and reads back the value the database stored through
        /// OUTPUT INSERTED.inCodigo. The result again has one entry per input item, either the
        /// stored code or 0.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbCompras_Guias_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            List<int> retorno = new List<int>();
            String Query = string.Empty;
            // Stays 0 until an insert returns its code. It is overwritten on each success and not
            // reset on failure, which is why the catch adds a literal 0 rather than this variable.
            Int32 inCodigo = 0;
            ////#INICIO CONTROLO CALCULO DE PRECOS
            int nuMoIva_Taxa = 0;
            // Still computed per guide as MAX plus one, starting at 1, as in AdicionaLinha.
            int inNumero_Linha = 0;
            string teUnidade = "";

            // As in AdicionaLinha, both branches of the price logic assign every one of these
            // locals for every item, so no value carries over between lines.
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal miPreco_Total_Bruto = 0;
            decimal miPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;
            decimal moPreco_Unitario_Descontado = 0;
            decimal moPreco_Unitario_Bruto_Com_Iva = 0;

            string teReferenciaArtigo = "";
            string teDescricaoArtigo = "";
            decimal nuPrecoBruto = 0;
            decimal nuPrecoTotalDescontadoComIva = 0;
            // Stays "OK" unless an insert or the null-treatment call fails, and then keeps the
            // text of the last failure.
            saiMensagem = "OK";


            ////#FIM CONTROLO CALCULO DE PRECOS


            foreach (tbCompras_Guias_Linhas_Model item in modelo)
            {
                //itera sempre que existam registos na lista

                inNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Guias_Linhas WHERE inGuia_Numero = " + item.inGuia_Numero.ToString() + "AND teGuia_Tipo = @teGuia_Tipo", new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                // Articles -2, -1 and 0 keep the caller's texts. For other articles an empty
                // description or reference is filled from tbArtigos, and a missing article row
                // throws out of the method.
                if (item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                {
                    teDescricaoArtigo = string.IsNullOrEmpty(item.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teDescricao;

                    teReferenciaArtigo = string.IsNullOrEmpty(item.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : item.teReferencia;

                }
                else
                {
                    teDescricaoArtigo = item.teDescricao;
                    teReferenciaArtigo = item.teReferencia;
                }

                // Same recomputation as in AdicionaLinha, with the same numbers: price 10,
                // quantity 3 and rate 23 give a net total of 36.90 and a tax total of 6.90.
                if (item.nmCalculaPrecos && item.inArtigo != -2)
                {
                    //busca o valor unitario sem iva
                    nuPrecoBruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                    //valor iva
                    nuMoIva_Taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());

                    //unidade de medida
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    moIva_Total_Valor = nuPrecoBruto * (decimal)item.nuQuantidade * ((decimal)nuMoIva_Taxa / 100);
                    moIva_Unitario_Valor = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100);
                    miPreco_Total_Bruto = nuPrecoBruto * (decimal)item.nuQuantidade;
                    miPreco_Total_Descontado = nuPrecoBruto * (decimal)item.nuQuantidade;
                    moPreco_Total_Liquido = miPreco_Total_Descontado * ((decimal)nuMoIva_Taxa / 100 + 1);
                    moPreco_Unitario_Liquido = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100 + 1);
                    moPreco_Unitario_Descontado = nuPrecoBruto;
                    moPreco_Unitario_Bruto_Com_Iva = nuPrecoBruto * ((decimal)nuMoIva_Taxa / 100 + 1);
                    nuPrecoTotalDescontadoComIva = moPreco_Total_Liquido;
                }
                else
                {
                    // The caller-values path, including the truncating int cast of the tax rate.
                    nuPrecoBruto = item.moPreco_Unitario_Bruto;
                    nuMoIva_Taxa = (int)item.nuIva_Taxa;
                    teUnidade = item.teUnidade;
                    moIva_Total_Valor = item.moIva_Total_Valor;
                    moIva_Unitario_Valor = item.moIva_Unitario_Valor;
                    miPreco_Total_Bruto = item.moPreco_Total_Bruto;
                    miPreco_Total_Descontado = item.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = item.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido = item.moPreco_Unitario_Liquido;
                    moPreco_Unitario_Descontado = item.moPreco_Unitario_Descontado;
                    moPreco_Unitario_Bruto_Com_Iva = item.moPreco_Unitario_Bruto_Com_Iva;
                    nuPrecoTotalDescontadoComIva = item.moPreco_Total_Descontado_Com_Iva;
                }

                // The column list starts at inEntidade, so the database supplies inCodigo. OUTPUT
                // INSERTED.inCodigo sits between the column list and VALUES, which makes the
                // statement return a one-row result holding the stored code. The column and VALUES
                // lists must still match in order and count.
                Query = " INSERT INTO tbCompras_Guias_Linhas "
                + "(        "
                + "        inEntidade,      "
                + "    dhData,      "
                + "    inNumero_Linha,      "
                + "    teGuia_Tipo,      "
                + "   inGuia_Numero,   "
                + "    inArtigo,    "
                + "    teArtigo_Codigo,     "
                + "   teReferencia,    "
                + "    teDescricao,     "
                + "   byArmazem,   "
                + "    teUnidade,   "
                + "   nuQuantidade,    "
                + "    nuIva_Taxa,      "
                + "  teComplementar_Referencia,       "
                + "   teComplementar_Marca,       "
                + "   loStock,         "
                + "   byOperador,      "
                + "      teProcesso,      "
                + "      byFilial,    "
                + "    loGuia_Entrada,      "
                + "      loGuia_Saida,      "
                + "      loDocumento_Entrada,      "
                + "      loDocumento_Saida,      "
                + "      loEncomenda_Entrada,      "
                + "      loEncomenda_Saida,      "
                + "      loServico_Interno,      "
                + "      loServico_Externo,      "
                + "      loSeparados,      "
                + "      loNumero_Serie,      "
                + "      loMovimentou_Stock,      "
                + "      loIntegrado,      "
                + "      loGenerico,      "
                + "      nuLargura,      "
                + "      nuAltura,      "
                + "      moPreco_Unitario_Bruto,      "
                + "      moPreco_Unitario_Liquido,      "
                + "      moIva_Unitario_Valor,      "
                + "      moIva_Total_Valor,      "
                + "      moPreco_Total_Bruto,      "
                + "      moPreco_Total_Descontado,      "
                + "      moPreco_Total_Liquido,      "
                + "      nuDesconto_Linha_Primeiro_Percentagem ,   "
                + "  nuDesconto_Linha_Segundo_Percentagem ,   "
                + "  nuDesconto_Linha_Terceiro_Percentagem ,   "
                + "  nuDesconto_Linha_Quarto_Percentagem ,   "
                + "  nuDesconto_Linha_Quinto_Percentagem ,  "
                + "   nuDesconto_Linha_Percentagem ,   "
                + "   moDesconto_Linha_Unitario_Valor ,    "
                + "   moDesconto_Linha_Total_Valor ,  "
                + "   nuDesconto_Comercial_Percentagem ,    "
                + "   moDesconto_Comercial_Unitario_Valor ,    "
                + "   moDesconto_Comercial_Total_Valor ,  "
                + "   moDesconto_Unitario_Valor ,  "
                + "   moDesconto_Total_Valor ,"
                + "   nuDesconto_Percentagem, "
                + "    inMotivo_Isencao, "
                + "    moPreco_Unitario_Descontado, "
                + "    teEncomenda_Tipo, "
                + "    inEncomenda_Codigo, "
                + "    inEncomenda_Numero, "
                + "    tePosicao, "
                + "    moPreco_Medio, "
                + "    moPreco_Unitario_Bruto_Com_Iva, "
                + "    teDocumento_Tipo, "
                + "    inDocumento_Numero,   "
                + "   inDocumento_Codigo, "
                + "    dhData_Execucao,  "
                + "    moPreco_Total_Descontado_Com_Iva, "
                + "   byVendas_Tipo,   "
                + "inVenda_Numero,   "
                + "teVenda_Tipo   "
                + ")"
                ////Valores"
                + "  OUTPUT INSERTED.inCodigo VALUES "
                + "("
                + "    @inEntidade,      "
                + "    @dhData,      "
                + "    @inNumero_Linha,      "
                + "    @teGuia_Tipo,      "
                + "   @inGuia_Numero,   "
                + "    @inArtigo,    "
                + "    @teArtigo_Codigo,     "
                + "   @teReferencia,    "
                + "    @teDescricao,     "
                + "   @byArmazem,   "
                + "    @teUnidade,   "
                + "   @nuQuantidade,    "
                + "    @nuIva_Taxa,      "
                + "  @teComplementar_Referencia,       "
                + "   @teComplementar_Marca,       "
                + "   @loStock,         "
                + "   @byOperador,      "
                + "      @teProcesso,      "
                + "      @byFilial,    "
                + "    @loGuia_Entrada,      "
                + "      @loGuia_Saida,      "
                + "      @loDocumento_Entrada,      "
                + "      @loDocumento_Saida,      "
                + "      @loEncomenda_Entrada,      "
                + "      @loEncomenda_Saida,      "
                + "      @loServico_Interno,      "
                + "      @loServico_Externo,      "
                + "      @loSeparados,      "
                + "      @loNumero_Serie,      "
                + "      @loMovimentou_Stock,      "
                + "      @loIntegrado,      "
                + "      @loGenerico,      "
                + "      @nuLargura,      "
                + "      @nuAltura,      "
                + "      @moPreco_Unitario_Bruto,      "
                + "      @moPreco_Unitario_Liquido,      "
                + "      @moIva_Unitario_Valor,      "
                + "      @moIva_Total_Valor,      "
                + "      @moPreco_Total_Bruto,      "
                + "      @moPreco_Total_Descontado,      "
                + "      @moPreco_Total_Liquido,      "
                + "      @nuDesconto_Linha_Primeiro_Percentagem ,   "
                + "  @nuDesconto_Linha_Segundo_Percentagem ,   "
                + "  @nuDesconto_Linha_Terceiro_Percentagem ,   "
                + "  @nuDesconto_Linha_Quarto_Percentagem ,   "
                + "  @nuDesconto_Linha_Quinto_Percentagem ,  "
                + "   @nuDesconto_Linha_Percentagem ,   "
                + "   @moDesconto_Linha_Unitario_Valor ,    "
                + "   @moDesconto_Linha_Total_Valor ,  "
                + "   @nuDesconto_Comercial_Percentagem ,    "
                + "   @moDesconto_Comercial_Unitario_Valor ,    "
                + "   @moDesconto_Comercial_Total_Valor ,  "
                + "   @moDesconto_Unitario_Valor ,  "
                + "   @moDesconto_Total_Valor ,"
                + "   @nuDesconto_Percentagem, "
                + "    @inMotivo_Isencao, "
                + "    @moPreco_Unitario_Descontado, "
                + "    @teEncomenda_Tipo, "
                + "    @inEncomenda_Codigo, "
                + "    @inEncomenda_Numero, "
                + "    @tePosicao, "
                + "    @moPreco_Medio, "
                + "    @moPreco_Unitario_Bruto_Com_Iva, "
                + "    @teDocumento_Tipo, "
                + "    @inDocumento_Numero,   "
                + "   @inDocumento_Codigo, "
                + "    @dhData_Execucao,  "
                + "    @moPreco_Total_Descontado_Com_Iva, "
                + "   @byVendas_Tipo,   "
                + "@inVenda_Numero,   "
                + "@teVenda_Tipo   "
                + ") ";

                //monta os parametros a inserir na base de dados
                List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
                // There is no @inCodigo parameter because the statement has no such placeholder;
                // the code comes back from the OUTPUT clause instead.
                parametros.Add(new Connection.ParametrosSql("@inEntidade", item.inEntidade));
                parametros.Add(new Connection.ParametrosSql("@dhData", item.dhData));
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha));
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", item.inGuia_Numero));
                parametros.Add(new Connection.ParametrosSql("@inArtigo", item.inArtigo));
                parametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo));
                parametros.Add(new Connection.ParametrosSql("@teReferencia", teReferenciaArtigo));
                parametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricaoArtigo));
                parametros.Add(new Connection.ParametrosSql("@byArmazem", item.byArmazem));
                parametros.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", item.nuQuantidade));
                parametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuMoIva_Taxa));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia));
                parametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca));
                parametros.Add(new Connection.ParametrosSql("@loStock", item.loStock));
                parametros.Add(new Connection.ParametrosSql("@byOperador", item.byOperador));
                parametros.Add(new Connection.ParametrosSql("@teProcesso", item.teProcesso));
                parametros.Add(new Connection.ParametrosSql("@byFilial", item.byFilial));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", item.loGuia_Saida));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida));
                parametros.Add(new Connection.ParametrosSql("@loServico_Interno", item.loServico_Interno));
                parametros.Add(new Connection.ParametrosSql("@loServico_Externo", item.loServico_Externo));
                parametros.Add(new Connection.ParametrosSql("@loSeparados", item.loSeparados));
                parametros.Add(new Connection.ParametrosSql("@loNumero_Serie", item.loNumero_Serie));
                parametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock));
                parametros.Add(new Connection.ParametrosSql("@loIntegrado", item.loIntegrado));
                parametros.Add(new Connection.ParametrosSql("@loGenerico", item.loGenerico));
                parametros.Add(new Connection.ParametrosSql("@nuLargura", item.nuLargura));
                parametros.Add(new Connection.ParametrosSql("@nuAltura", item.nuAltura));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", nuPrecoBruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                parametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", miPreco_Total_Bruto));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", miPreco_Total_Descontado));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", item.nuDesconto_Linha_Primeiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", item.nuDesconto_Linha_Segundo_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", item.nuDesconto_Linha_Terceiro_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", item.nuDesconto_Linha_Quarto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", item.nuDesconto_Linha_Quinto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", item.nuDesconto_Linha_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", item.moDesconto_Linha_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", item.moDesconto_Linha_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", item.nuDesconto_Comercial_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", item.moDesconto_Comercial_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", item.moDesconto_Comercial_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", item.moDesconto_Unitario_Valor));
                parametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", item.moDesconto_Total_Valor));
                parametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem));
                parametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", moPreco_Unitario_Descontado));
                parametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo));
                parametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@tePosicao", item.tePosicao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Medio", item.moPreco_Medio));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", moPreco_Unitario_Bruto_Com_Iva));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", item.inDocumento_Codigo));
                parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", item.dhData_Execucao));
                parametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", nuPrecoTotalDescontadoComIva));
                parametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", item.byVendas_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inVenda_Numero", item.inVenda_Numero));
                parametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", item.teVenda_Tipo));

                // The statement runs through GetRegistos rather than SetExecuta because it returns
                // a result set. The first cell of its first row is the inserted inCodigo, which is
                // converted to int.
                try
                {
                    //executa a gravação
                    inCodigo = Convert.ToInt32(coneccao.GetRegistos(Query, parametros).Tables[0].Rows[0].ItemArray[0]);
                    //adiciona o código da tabela inserida à lista
                    retorno.Add(inCodigo);
                }
                catch (Exception ex)
                {
                    // The 0 keeps the list aligned with modelo, and it also covers a failure while
                    // reading or converting the returned code.
                    retorno.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            //se existirem campos nulos para trazer para registos em branco então faz os tratamentos: 
            //trata campos Nulos
            if (trataNulos)
            {
                try
                {
                    // The same single call after the loop as in AdicionaLinha.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Guias_Linhas'");
                }
                catch (Exception ex)
                {
                    saiMensagem = ex.Message;
                }
            }

            // Codes in input order, with 0 for failed items.
            return retorno;
        }

        /// <summary>
        /// Changes only the quantity of one line found by inCodigo, or deletes that line when
        /// apagaSeQuantidadeZero is set and the new quantity is zero. Returns true with "OK" when
        /// the statement ran, and false with the exception text otherwise.
        /// </summary>
        public bool AlteraLinha(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            // The line is deleted only when both hold: apagaSeQuantidadeZero is true and
            // nuQuantidade is 0. With the flag false and quantity 0 the quantity is updated to 0;
            // with the flag true and quantity 5 it is updated to 5.
            if (!apagaSeQuantidadeZero || modelo.nuQuantidade != 0)
            {
                query.Append("UPDATE [tbCompras_Guias_Linhas]");
                query.Append("      SET");
                query.Append("		     [nuQuantidade] = @nuQuantidade");
                query.Append("		WHERE inCodigo = @inCodigo");
                // The quantity is sent as its ToString text, so the database converts that text to
                // the column type.
                parametros.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
            }
            else
            {
                // The delete uses nothing from the model except inCodigo.
                query.Append("DELETE FROM tbCompras_Guias_Linhas WHERE inCodigo = @inCodigo");
            }

            // Added after the branch because both the UPDATE and the DELETE filter on inCodigo.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                // Only this call is inside the try, so a database error becomes a false result
                // rather than an exception.
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex)
            {
                saiMensagem = ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Rewrites one line found by inCodigo, setting every listed column from the model, or
        /// deletes it under the same zero-quantity rule as AlteraLinha. Because every column is
        /// overwritten, the model should be fully loaded, for example from DevolveRegistos, before
        /// the fields of interest are changed. Whatever values the untouched fields hold are
        /// written as well.
        /// </summary>
        public bool AlteraLinhaGestoc(tbCompras_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            // Same condition as AlteraLinha: only a true flag together with a zero quantity leads
            // to the DELETE.
            if (!apagaSeQuantidadeZero || modelo.nuQuantidade != 0)
            {
                query.Append("UPDATE [tbCompras_Guias_Linhas]");
                query.Append("      SET");
                query.Append("		     [inEntidade] = @inEntidade");
                query.Append("		     ,[dhData] = @dhData");
                query.Append("		     ,[inNumero_Linha] = @inNumero_Linha");
                query.Append("		     ,[teGuia_Tipo] = @teGuia_Tipo");
                query.Append("		     ,[inGuia_Numero] = @inGuia_Numero");
                query.Append("		     ,[loGuia_Entrada] = @loGuia_Entrada");
                query.Append("		     ,[loGuia_Saida] = @loGuia_Saida");
                query.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
                query.Append("		     ,[inDocumento_Numero] = @inDocumento_Numero");
                query.Append("		     ,[inDocumento_Codigo] = @inDocumento_Codigo");
                query.Append("		     ,[loDocumento_Entrada] = @loDocumento_Entrada");
                query.Append("		     ,[loDocumento_Saida] = @loDocumento_Saida");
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
                // Columns such as inViatura, teComplementar_Serie, byIntegracao_Tipo,
                // byPosto_Integrador, inVendas_Codigo, loVendido, moVenda_Preco, inVenda_Cliente,
                // dhData_Hora, byVendedor and inArtigo_Debitar are set here, but neither insert
                // method writes them.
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
                // Every SET entry above needs a matching parameter below. @inCodigo is added after
                // the if/else so that it serves both statements.
                query.Append("		WHERE inCodigo = @inCodigo");

                parametros.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
                // Dates are sent as text in the yyyy-MM-dd HH:mm:ss pattern, which drops fractions
                // of a second, so the stored value loses them.
                parametros.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                parametros.Add(new Connection.ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", modelo.inDocumento_Codigo));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                parametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                parametros.Add(new Connection.ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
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
                // The quantity goes as text, as in AlteraLinha, while the other numeric fields are
                // passed as the model holds them.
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
                // Same text date pattern as dhData; dhData_Execucao below uses it as well.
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
            else
            {
                // Delete branch: none of the column parameters are added, only @inCodigo below.
                query.Append("DELETE FROM tbCompras_Guias_Linhas WHERE inCodigo = @inCodigo");
            }

            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                // Only the execute call is guarded; on failure the method returns false with the
                // exception text.
                coneccao.SetExecuta(query.ToString(), parametros);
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
        /// Sets only the four guide and order entry/exit flags of one line found by inCodigo and
        /// leaves the rest of the row as it is. Returns true with "OK" when the statement ran, and
        /// false with the exception message otherwise.
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            query.Append("UPDATE [tbCompras_Guias_Linhas]");
            query.Append("      SET");
            query.Append("		     [loGuia_Entrada] = @loGuia_Entrada");
            query.Append("		     ,[loGuia_Saida] = @loGuia_Saida");
            query.Append("		     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
            query.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            query.Append("		WHERE inCodigo = @inCodigo");
            parametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
            parametros.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
            parametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            parametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));

            // inCodigo is sent as text, as in the other single-row updates.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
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
        /// Writes the three document link fields (number, type and code) of one line found by
        /// inCodigo. It takes plain values instead of a model, so no other column is touched.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            query.Append("UPDATE [tbCompras_Guias_Linhas]");
            query.Append("      SET");
            query.Append("		     [inDocumento_Numero] = @inDocumento_Numero");
            query.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
            query.Append("		     ,[inDocumento_Codigo] = @inDocumento_Codigo");
            query.Append("		WHERE inCodigo = @inCodigo");
            // The three link values are passed with their own types, while inCodigo is sent as
            // text below.
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            parametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", inDocumento_Codigo));

            parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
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
        /// Unlike the other updates, this one is not keyed by inCodigo. It stamps byVendas_Tipo,
        /// inVenda_Numero and teVenda_Tipo on every line whose guide number and type match, so a
        /// guide with five lines has all five changed, and a guide with no lines changes nothing.
        /// </summary>
        public bool AlteraCamposVenda(string teGuia_Tipo, int inGuia_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            // The guide type is matched with equality here, not with LIKE.
            String Query = "UPDATE tbCompras_Guias_Linhas SET "
                    + "    byVendas_Tipo=@byVendasTipo, "
                    + "    inVenda_Numero=@inVendaNumero, "
                    + "    teVenda_Tipo=@teVendaTipo"
                    + " WHERE inGuia_Numero=@inGuiaNumero "
                    + " AND teGuia_Tipo=@teGuiaTipo ";

            // All five values go through ToString before the try block, so a null teVenda_Tipo or
            // teGuia_Tipo throws out of the method instead of producing false. The parameter named
            // @byVendasTipo carries byVenda_Tipo into the byVendas_Tipo column.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
                    {
                        new Connection.ParametrosSql("@byVendasTipo", byVenda_Tipo.ToString()),
                        new Connection.ParametrosSql("@inVendaNumero", inVenda_Numero.ToString()),
                        new Connection.ParametrosSql("@teVendaTipo", teVenda_Tipo.ToString()),
                        new Connection.ParametrosSql("@inGuiaNumero", inGuia_Numero.ToString()),
                        new Connection.ParametrosSql("@teGuiaTipo", teGuia_Tipo.ToString())
                    };
            try
            {
                coneccao.SetExecuta(Query, parametros);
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
        /// Loads lines through a SQL template read from ficheiro and fills each optional filter
        /// into its placeholder token. A filter applies only when its argument is set: a positive
        /// number for inCodigo, inGuia_Numero and inEntidade, a non-empty string for teGuia_Tipo,
        /// teReferencia and teDescricao. Otherwise the token is removed. Each returned row becomes
        /// a model through its DataRow constructor, and an empty result gives an empty list.
        /// </summary>
        public List<tbCompras_Guias_Linhas_Model> DevolveRegistos(int inCodigo, int inGuia_Numero, string teGuia_Tipo, string teReferencia, string teDescricao, int inEntidade, string ficheiro)
        {
            string filtro = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // The template must contain the tokens @inCodigo, @inGuia_Numero, @teGuia_Tipo,
            // @teReferencia, @teDescricao and @inEntidade where the extra conditions belong. Each
            // inserted clause starts with AND, so the template must place the tokens after an
            // existing WHERE condition. A token missing from the file means its filter is never
            // applied.
            string query = QueryPrincipal(ficheiro);

            // Replacement runs in this fixed order. Each inserted clause brings back its own token
            // name, which then stays in the SQL as the real parameter. string.Replace makes one
            // pass, so the clause it has just inserted is not replaced again.
            if (inCodigo > 0)
            {
                filtro += " AND tbCompras_Guias_Linhas.inCodigo = @inCodigo";
                query = query.Replace("@inCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            } else
            {
                // With no code given, the token is removed and no parameter is added.
                query = query.Replace("@inCodigo", "");
            }
            if (inGuia_Numero > 0)
            {
                // The guide number filter uses equality and is added only for a positive number.
                filtro = " AND tbCompras_Guias_Linhas.inGuia_Numero = @inGuia_Numero";
                query = query.Replace("@inGuia_Numero", filtro);
                parametros.Add(new Connection.ParametrosSql("inGuia_Numero", inGuia_Numero.ToString()));
            } else
            {
                query = query.Replace("@inGuia_Numero", "");
            }
            if (!string.IsNullOrEmpty(teGuia_Tipo))
            {
                // The type, reference and description filters use LIKE '%'+value+'%', so they
                // match any value that contains the text: teGuia_Tipo "GR" matches "GR" and also
                // "GRX". Wildcards typed by the caller, such as % or _, keep their LIKE meaning.
                filtro = " AND tbCompras_Guias_Linhas.teGuia_Tipo LIKE'%'+@teGuia_Tipo+'%' ";
                query = query.Replace("@teGuia_Tipo", filtro);
                parametros.Add(new Connection.ParametrosSql("teGuia_Tipo", teGuia_Tipo));
            } else
            {
                query = query.Replace("@teGuia_Tipo", "");
            }
            if (!string.IsNullOrEmpty(teReferencia))
            {
                filtro = " AND tbCompras_Guias_Linhas.teReferencia LIKE'%'+@teReferencia+'%' ";
                query = query.Replace("@teReferencia", filtro);
                parametros.Add(new Connection.ParametrosSql("teReferencia", teReferencia));
            } else
            {
                query = query.Replace("@teReferencia", "");
            }
            if (!string.IsNullOrEmpty(teDescricao))
            {
                filtro = " AND tbCompras_Guias_Linhas.teDescricao LIKE'%'+@teDescricao+'%' ";
                query = query.Replace("@teDescricao", filtro);
                parametros.Add(new Connection.ParametrosSql("teDescricao", teDescricao));
            } else
            {
                query = query.Replace("@teDescricao", "");
            }
            // The entity filter applies only for a positive inEntidade; otherwise its token is
            // removed.
            if (inEntidade > 0)
            {
                filtro += " AND tbCompras_Guias_Linhas.inEntidade = @inEntidade";
                query = query.Replace("@inEntidade", filtro);
                parametros.Add(new Connection.ParametrosSql("inEntidade", inEntidade.ToString()));
            } else
            {
                query = query.Replace("@inEntidade", "");
            }

            // The first table of the result is mapped row by row into
            // tbCompras_Guias_Linhas_Model. This method has no try, so any error from the query or
            // the template read reaches the caller.
            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => { return new tbCompras_Guias_Linhas_Model(tabela); }).ToList();
        }

        /// <summary>
        /// Returns only the guide number, the type and the two entry/exit flags of lines with a
        /// positive guide number, optionally narrowed to one guide number and one exact type. The
        /// SQL is built inline rather than from a template file.
        /// </summary>
        public List<tbCompras_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inGuiaNumero,string teGuiaTipo)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string query = "";

            query += " SELECT ";
            query += "      inGuia_Numero 'inGuia_Numero' ";
            query += "      ,teGuia_Tipo 'teGuia_Tipo' ";
            query += "      ,loGuia_Entrada 'loGuia_Entrada' ";
            query += "      ,loGuia_Saida 'loGuia_Saida' ";
            // The nolock hint reads without taking shared locks, so rows from transactions that
            // are not yet committed can appear in the result.
            query += " FROM tbCompras_Guias_Linhas (nolock) ";
            // This base condition lets each optional filter be appended with AND, and it also
            // leaves out lines whose guide number is 0 or below.
            query += " WHERE inGuia_Numero > 0 ";

            if (inGuiaNumero > 0)
            {
                // The number is formatted into the SQL text rather than passed as a parameter;
                // only positive values reach this line.
                query += $" AND inGuia_Numero = {inGuiaNumero} ";
            }
            if (!string.IsNullOrEmpty(teGuiaTipo))
            {
                // Exact equality, unlike the LIKE matching in DevolveRegistos.
                query += " AND teGuia_Tipo = @teGuia_Tipo ";
                parametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", teGuiaTipo));
            }

            // One entry per line, not per guide: a guide with four lines yields four entries with
            // the same number and type.
            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => { return new tbCompras_Guias_Simplificado_Model(tabela); }).ToList();
        }

    }
}
