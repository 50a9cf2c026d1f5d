/*
 * Reads and writes rows of tbCompras_Encomendas_Linhas through one Connection object that every
 * method of an instance shares. Batches of model lines are inserted one statement per line. Each
 * line gets the next line number within its order and, on request, a description, reference, unit,
 * price and IVA figures taken from tbArtigos; the inserted codes come back in input order. Other
 * methods overwrite a whole row, one group of columns, or the sale link of every line of an order,
 * and they delete a line when its quantity is zero and the caller allows it. Reads fill a SQL
 * template file whose placeholder tokens become optional filters. Failures of the write statements
 * are caught and reported through an out message, while failures in the lookups done before them
 * propagate to the caller.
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
    /// Keeps no state besides the connection, and every other value lives in the locals of each
    /// call. Calls on one instance therefore affect each other only through what they write to the
    /// database.
    /// </summary>
    public class tbCompras_Encomendas_Linhas_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every query below. GetRegistos is called
        /// wherever a result set has to be read back, including the INSERTs that return the new
        /// code, and SetExecuta where only the execution matters.
        /// </summary>
        Connection coneccao;

        /// <summary>
        /// The bd argument is handed to Connection unchanged; what it has to contain is decided
        /// there, not in this class.
        /// </summary>
        public tbCompras_Encomendas_Linhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the entire text of the file at path ficheiro, which DevolveRegistos uses as a
        /// SQL template. A relative path resolves against the process working directory. A missing
        /// or unreadable file throws out of this method, and because DevolveRegistos does not catch
        /// it, out of that call as well.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            // StreamReader honours a byte order mark and otherwise reads the file as UTF-8, so a
            // template with accented text must be saved in a compatible encoding.
            System.IO.StreamReader SR = new System.IO.StreamReader(ficheiro);
            sb.Append(SR.ReadToEnd());
            SR.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Inserts each model in modelo as a new line and returns one entry per input, in the same
        /// order: the inCodigo the INSERT reported, or 0 when that line's INSERT failed. For
        /// example, three models where only the second fails give a list like [57, 0, 58].
        /// saiMensagem ends holding the message of the last failure, so a caller has to check the
        /// list for zeros or the message for anything other than OK. An empty modelo inserts
        /// nothing and returns an empty list. The optional table procedure still runs if trataNulos
        /// is set.
        /// </summary>
        public List<int> AdicionaLinha(List<tbCompras_Encomendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Exactly one entry is added per pass, success or failure, so whenever the method
            // returns normally, index i of this list belongs to modelo[i].
            List<int> listCodigos = new List<int>();
            string query = string.Empty;
            int codigo = 0;
            // These working values are declared once and overwritten on every pass. Both branches
            // of each if below assign all of them, so no description, unit, rate or price carries
            // over from one model to the next.
            decimal precoTaxaPreco_Unitario_Liquido = 0;
            int taxaIva = 0;
            int linha = 0;
            string artUnidade = "";
            string artDescricao = "";
            string artReferencia = "";
            decimal precoTotalIva = 0;
            decimal precoUnitariovalorIva = 0;
            decimal precoTotalBruto = 0;
            decimal precoTotalDescontado = 0;
            decimal precoTotalLiquido = 0;
            decimal precoUnitarioBruto = 0;


            // Set before the loop so that an empty batch, or one with no failures, reports OK. Any
            // failure below replaces it, and later successes do not restore it.
            saiMensagem = "OK";
            // Each model is handled end to end (line number, article lookups, INSERT) before the
            // next one starts. That order is what lets the line-number query see the rows inserted
            // by earlier passes of this same loop.
            foreach (tbCompras_Encomendas_Linhas_Model mod in modelo)
            {
                // carrega novo código                
                codigo = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbCompras_Encomendas_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;
                // Line numbering is scoped by order number and order type. A null teEncomenda_Tipo
                // is sent as an empty string, so only rows whose type is stored as an empty string
                // are counted; rows with a NULL type never satisfy the equality.
                List<Connection.ParametrosSql> parametrosLinha = new List<Connection.ParametrosSql>();
                parametrosLinha.Add(new Connection.ParametrosSql("@inEncomenda_Numero", mod.inEncomenda_Numero));
                parametrosLinha.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", mod.teEncomenda_Tipo ?? string.Empty));
                // The next line number is the highest inNumero_Linha already stored for this order
                // number and type plus one, or 1 for an order with no lines yet. For example, an
                // order numbered 1 to 4 gives 5 for the first model and, because that row is
                // written before the next pass, 6 for the second. A failed INSERT leaves no row,
                // so the following model takes the number the failed one would have had.
                linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero = @inEncomenda_Numero AND teEncomenda_Tipo = @teEncomenda_Tipo", parametrosLinha).Tables[0].Rows[0].ItemArray[0]);

                // caso os campos vierem vazios carrega descrição e referencia da ficha de artigo
                if (mod.inArtigo != -2 && mod.inArtigo != -1 && mod.inArtigo != 0)
                {
                    // The lookup happens only for article numbers other than -2, -1 and 0, and
                    // only when the model's own description is null or empty; a non-empty
                    // teDescricao always wins over tbArtigos.teDesignacao. ISNULL turns a NULL
                    // designation into an empty string. An article number with no row has no
                    // Rows[0], however, and throws here, outside the try below. That ends the
                    // whole call, with earlier lines already inserted.
                    artDescricao = string.IsNullOrEmpty(mod.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : mod.teDescricao;
                    // Same rule for the reference, using tbArtigos.teReferencia. The two lookups
                    // are independent, so a model can keep its own description and still receive
                    // the article's reference.
                    artReferencia = string.IsNullOrEmpty(mod.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : mod.teReferencia;

                }
                else
                {
                    // For -2, -1 and 0 the model's text is stored exactly as given, including null
                    // or empty values.
                    artDescricao = mod.teDescricao;
                    artReferencia = mod.teReferencia;
                }

                // Prices are recalculated from the article only when nmCalculaPrecos is set and
                // inArtigo is not -2. Unlike the description test above, -1 and 0 are not excluded
                // here, so with the flag set they are still looked up in tbArtigos by that number.
                if ((mod.nmCalculaPrecos) && (mod.inArtigo != -2))
                {

                    // The article's moPreco_Venda becomes the gross unit price, with a NULL price
                    // read as 0. The value makes a round trip through ToString and decimal.Parse,
                    // so its text has to parse under the current culture's number format.
                    precoUnitarioBruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    // The IVA rate comes from tbIva, joined on the article's byIva. int.Parse
                    // accepts only whole-number text, so a rate whose text carries decimals
                    // throws. An article with no matching tbIva row returns no rows and throws as
                    // well. Either failure happens before the INSERT and outside its try.
                    taxaIva = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    // In this branch the unit always comes from the article and replaces any
                    // teUnidade set on the model.
                    artUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    // Worked example for this branch: price 10, quantity 3, rate 23. Total IVA is
                    // 10 × 3 × 0.23 = 6.90. The rate is cast to decimal before dividing, because
                    // integer division 23 / 100 would give 0 and drop the tax entirely.
                    precoTotalIva = precoUnitarioBruto * (decimal)mod.nuQuantidade * ((decimal)taxaIva / 100);
                    // Unit IVA for the same example: 10 × 0.23 = 2.30.
                    precoUnitariovalorIva = precoUnitarioBruto * ((decimal)taxaIva / 100);
                    // Gross total for the example: 10 × 3 = 30. No discount is applied in this
                    // branch, so the discounted total on the next line is also 30, whatever
                    // discount percentages the model carries. Those percentages are still stored
                    // unchanged.
                    precoTotalBruto = precoUnitarioBruto * (decimal)mod.nuQuantidade;
                    precoTotalDescontado = precoUnitarioBruto * (decimal)mod.nuQuantidade;
                    // The net total puts the tax on top of the discounted total: 30 × (0.23 + 1) =
                    // 36.90, which equals total IVA plus discounted total. No rounding is done in
                    // code.
                    precoTotalLiquido = precoTotalDescontado * ((decimal)taxaIva / 100 + 1);

                    // The unit net price is never derived from the article. It is copied from the
                    // model in both branches.
                    precoTaxaPreco_Unitario_Liquido = mod.moPreco_Unitario_Liquido;
                }
                else
                {
                    // Without recalculation, every figure comes from the model as the caller
                    // computed it. The caller is then responsible for keeping unit prices, totals
                    // and tax consistent with each other.
                    precoUnitarioBruto = (decimal)mod.moPreco_Unitario_Bruto;
                    // The cast to int drops any fraction of the rate, so 13.5 becomes 13, and that
                    // truncated value is what is stored in nuIva_Taxa.
                    taxaIva = (int)mod.nuIva_Taxa;
                    artUnidade = mod.teUnidade;
                    precoTotalIva = (decimal)mod.moIva_Total_Valor;
                    precoUnitariovalorIva = (decimal)mod.moIva_Unitario_Valor;
                    precoTotalBruto = (decimal)mod.moPreco_Total_Bruto;
                    precoTotalDescontado = (decimal)mod.moPreco_Total_Descontado;
                    precoTotalLiquido = (decimal)mod.moPreco_Total_Liquido;
                    precoTaxaPreco_Unitario_Liquido = (decimal)mod.moPreco_Unitario_Liquido;
                }

                // insere registo
                query = @" INSERT INTO tbCompras_Encomendas_Linhas
                    (
                        inCodigo,
                        inEntidade,
                        dhData,
                        inNumero_Linha,
                        teEncomenda_Tipo,
                        inEncomenda_Numero,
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
                        loEncomenda_Entrada,
                        loEncomenda_Saida,
                        loDocumento_Entrada,
                        loDocumento_Saida,
                        loServico_Interno,
                        loServico_Externo,
                        loSeparados,
                        loNumero_Serie,
                        loMovimentou_Stock,
                        loIntegrado,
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
                        moPreco_Medio,
                        teDocumento_Tipo,
                        inDocumento_Numero,
                        inDocumento_Codigo,
                        teGuia_Tipo,
                        inGuia_Numero,
                        inGuia_Codigo,
                        inMotivo_Isencao,
                        moPreco_Unitario_Descontado,
                        tePosicao,
                        byVendas_Tipo,
                        inVenda_Numero,
                        teVenda_Tipo
                    ) 
                    OUTPUT INSERTED.inCodigo VALUES
                    (
                        (SELECT ISNULL(MAX(inCodigo),1) + 1 FROM tbCompras_Encomendas_Linhas WITH (UPDLOCK, HOLDLOCK)),
                        @inEntidade,
                        @dhData,
                        @inNumero_Linha,
                        @teEncomenda_Tipo,
                        @inEncomenda_Numero,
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
                        @loEncomenda_Entrada,
                        @loEncomenda_Saida,
                        @loDocumento_Entrada,
                        @loDocumento_Saida,
                        @loServico_Interno,
                        @loServico_Externo,
                        @loSeparados,
                        @loNumero_Serie,
                        @loMovimentou_Stock,
                        @loIntegrado,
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
                         @moPreco_Medio, 
                         @teDocumento_Tipo, 
                         @inDocumento_Numero, 
                         @inDocumento_Codigo, 
                         @teGuia_Tipo, 
                         @inGuia_Numero, 
                         @inGuia_Codigo, 
                         @inMotivo_Isencao, 
                         @moPreco_Unitario_Descontado, 
                         @tePosicao, 
                         @byVendas_Tipo,
                        @inVenda_Numero,
                        @teVenda_Tipo
                    )";
                // The INSERT above reads MAX(inCodigo) + 1 inside the statement itself with
                // UPDLOCK and HOLDLOCK. A second session running the same INSERT therefore waits
                // for the lock instead of reading the same maximum. OUTPUT INSERTED.inCodigo
                // returns the stored code as a one-row result, which is why the statement goes
                // through GetRegistos rather than SetExecuta.
                List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
                colparametros.Add(new Connection.ParametrosSql("@inCodigo", codigo));
                // From here down to the unit, reference and rate, the values chosen by the
                // branches above go in. Everything else is passed straight from the model.
                colparametros.Add(new Connection.ParametrosSql("@inNumero_Linha", linha));
                colparametros.Add(new Connection.ParametrosSql("@teDescricao", artDescricao));
                // Unit gross price from whichever branch ran: the article's sale price or the
                // model's own value.
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", precoUnitarioBruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", precoTaxaPreco_Unitario_Liquido));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", precoUnitariovalorIva));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", precoTotalIva));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", precoTotalBruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", precoTotalDescontado));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", precoTotalLiquido));
                colparametros.Add(new Connection.ParametrosSql("@inEntidade", mod.inEntidade));
                colparametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", mod.inEncomenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inArtigo", mod.inArtigo));
                // The article's unit when prices were recalculated, otherwise the model's
                // teUnidade.
                colparametros.Add(new Connection.ParametrosSql("@teUnidade", artUnidade));
                colparametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", mod.teEncomenda_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", mod.teArtigo_Codigo));
                // The reference chosen above, which comes from tbArtigos only when the model's own
                // reference was empty.
                colparametros.Add(new Connection.ParametrosSql("@teReferencia", artReferencia));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", mod.teComplementar_Referencia));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", mod.teComplementar_Marca));
                colparametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", mod.teReferencia_Fornecedor));
                colparametros.Add(new Connection.ParametrosSql("@teProcesso", mod.teProcesso));
                // The integer rate, taken either from tbIva or truncated from the model's
                // nuIva_Taxa.
                colparametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", taxaIva));
                colparametros.Add(new Connection.ParametrosSql("@nuQuantidade", mod.nuQuantidade));
                colparametros.Add(new Connection.ParametrosSql("@nuAltura", mod.nuAltura));
                colparametros.Add(new Connection.ParametrosSql("@nuLargura", mod.nuLargura));
                colparametros.Add(new Connection.ParametrosSql("@byArmazem", mod.byArmazem));
                colparametros.Add(new Connection.ParametrosSql("@byOperador", mod.byOperador));
                colparametros.Add(new Connection.ParametrosSql("@byFilial", mod.byFilial));
                // Dates are sent as text with a 24-hour clock and no fraction of a second, so
                // milliseconds on the model are dropped. The database converts the text to the
                // column's type.
                colparametros.Add(new Connection.ParametrosSql("@dhData_Hora", mod.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@dhData", mod.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@dhData_Execucao", mod.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", mod.loEncomenda_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loStock", mod.loStock));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", mod.loEncomenda_Saida));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", mod.loDocumento_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", mod.loDocumento_Saida));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Interno", mod.loServico_Interno));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Externo", mod.loServico_Externo));
                colparametros.Add(new Connection.ParametrosSql("@loSeparados", mod.loSeparados));
                colparametros.Add(new Connection.ParametrosSql("@loNumero_Serie", mod.loNumero_Serie));
                colparametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", mod.loMovimentou_Stock));
                colparametros.Add(new Connection.ParametrosSql("@loIntegrado", mod.loIntegrado));
                colparametros.Add(new Connection.ParametrosSql("@loGenerico", mod.loGenerico));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", mod.nuDesconto_Linha_Primeiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", mod.nuDesconto_Linha_Segundo_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", mod.nuDesconto_Linha_Terceiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", mod.nuDesconto_Linha_Quarto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", mod.nuDesconto_Linha_Quinto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", mod.nuDesconto_Linha_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", mod.moDesconto_Linha_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", mod.moDesconto_Linha_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", mod.nuDesconto_Comercial_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", mod.moDesconto_Comercial_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", mod.moDesconto_Comercial_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", mod.moDesconto_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", mod.moDesconto_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", mod.nuDesconto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Medio", mod.moPreco_Medio));
                colparametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", mod.teDocumento_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", mod.inDocumento_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", mod.inDocumento_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", mod.teGuia_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Numero", mod.inGuia_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", mod.inGuia_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", mod.inMotivo_Isencao));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", mod.moPreco_Unitario_Descontado));
                colparametros.Add(new Connection.ParametrosSql("@tePosicao", mod.tePosicao));
                colparametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", mod.byVendas_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inVenda_Numero", mod.inVenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", mod.teVenda_Tipo));
                // Only the INSERT itself is guarded. A failure records 0 for this model, keeps the
                // message and moves on, so one rejected line does not stop the rest of the batch.
                try
                {
                    // The first value of the first row of the OUTPUT result is the inCodigo the
                    // row was stored with.
                    codigo = Convert.ToInt32(coneccao.GetRegistos(query, colparametros).Tables[0].Rows[0].ItemArray[0]);
                    listCodigos.Add(codigo);
                }
                catch (Exception e)
                {
                    // The 0 keeps the result list aligned with modelo for the failed position.
                    listCodigos.Add(0);
                    saiMensagem = e.Message;
                }
            }

            // Runs once for the whole table after all inserts, not once per line, and only when
            // the caller asks for it.
            if (trataNulos)
            {
                try
                {
                    // A failure here overwrites saiMensagem even if every insert succeeded, but
                    // the codes already collected are still returned.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Encomendas_Linhas'");
                }
                catch (Exception e)
                {
                    saiMensagem = e.Message;
                }
            }

            return listCodigos;
        }

        /// <summary>
        /// Same per-line flow, result list and message handling as AdicionaLinha, with one
        /// difference. The INSERT leaves inCodigo out of its column list, so the stored code is
        /// whatever the database assigns on its own, and OUTPUT INSERTED.inCodigo reports it. No
        /// MAX query or lock hint is involved for the code. The line number is still computed from
        /// MAX(inNumero_Linha).
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbCompras_Encomendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            List<int> listCodigos = new List<int>();
            string query = string.Empty;
            int codigo = 0;
            decimal precoTaxaPreco_Unitario_Liquido = 0;
            int taxaIva = 0;
            int linha = 0;
            string artUnidade = "";
            string artDescricao = "";
            string artReferencia = "";
            decimal precoTotalIva = 0;
            decimal precoUnitariovalorIva = 0;
            decimal precoTotalBruto = 0;
            decimal precoTotalDescontado = 0;
            decimal precoTotalLiquido = 0;
            decimal precoUnitarioBruto = 0;


            // Starts as OK and is replaced by the message of the last failure, exactly as in
            // AdicionaLinha.
            saiMensagem = "OK";
            foreach (tbCompras_Encomendas_Linhas_Model mod in modelo)
            {
                // Line numbering is again scoped by order number and type, with a null type sent
                // as an empty string.
                List<Connection.ParametrosSql> parametrosLinha = new List<Connection.ParametrosSql>();
                parametrosLinha.Add(new Connection.ParametrosSql("@inEncomenda_Numero", mod.inEncomenda_Numero));
                parametrosLinha.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", mod.teEncomenda_Tipo ?? string.Empty));
                // Highest existing line number plus one, or 1 for an empty order. Each row is
                // inserted before the next pass, so consecutive models of one order get
                // consecutive numbers.
                linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero = @inEncomenda_Numero AND teEncomenda_Tipo = @teEncomenda_Tipo", parametrosLinha).Tables[0].Rows[0].ItemArray[0]);

                // caso os campos vierem vazios carrega descrição e referencia da ficha de artigo
                if (mod.inArtigo != -2 && mod.inArtigo != -1 && mod.inArtigo != 0)
                {
                    // The article's designation fills in only a null or empty description; article
                    // numbers -2, -1 and 0 skip the lookup altogether.
                    artDescricao = string.IsNullOrEmpty(mod.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : mod.teDescricao;
                    artReferencia = string.IsNullOrEmpty(mod.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : mod.teReferencia;

                }
                else
                {
                    artDescricao = mod.teDescricao;
                    artReferencia = mod.teReferencia;
                }

                // Recalculation is skipped only for -2 or when nmCalculaPrecos is false. The
                // formulas below match AdicionaLinha, so price 10, quantity 3 and rate 23 again
                // give IVA 6.90, gross 30 and net 36.90.
                if ((mod.nmCalculaPrecos) && (mod.inArtigo != -2))
                {

                    // A missing article, or price text that does not parse, throws outside the
                    // try. The call ends with earlier lines already inserted.
                    precoUnitarioBruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    taxaIva = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    artUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + mod.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    precoTotalIva = precoUnitarioBruto * (decimal)mod.nuQuantidade * ((decimal)taxaIva / 100);
                    precoUnitariovalorIva = precoUnitarioBruto * ((decimal)taxaIva / 100);
                    precoTotalBruto = precoUnitarioBruto * (decimal)mod.nuQuantidade;
                    precoTotalDescontado = precoUnitarioBruto * (decimal)mod.nuQuantidade;
                    precoTotalLiquido = precoTotalDescontado * ((decimal)taxaIva / 100 + 1);

                    precoTaxaPreco_Unitario_Liquido = mod.moPreco_Unitario_Liquido;
                }
                else
                {
                    // Model values are used as given, except the rate, which the cast below
                    // truncates to a whole number.
                    precoUnitarioBruto = (decimal)mod.moPreco_Unitario_Bruto;
                    taxaIva = (int)mod.nuIva_Taxa;
                    artUnidade = mod.teUnidade;
                    precoTotalIva = (decimal)mod.moIva_Total_Valor;
                    precoUnitariovalorIva = (decimal)mod.moIva_Unitario_Valor;
                    precoTotalBruto = (decimal)mod.moPreco_Total_Bruto;
                    precoTotalDescontado = (decimal)mod.moPreco_Total_Descontado;
                    precoTotalLiquido = (decimal)mod.moPreco_Total_Liquido;
                    precoTaxaPreco_Unitario_Liquido = (decimal)mod.moPreco_Unitario_Liquido;
                }

                // insere registo
                query = @" INSERT INTO tbCompras_Encomendas_Linhas
                    (
                        inEntidade,
                        dhData,
                        inNumero_Linha,
                        teEncomenda_Tipo,
                        inEncomenda_Numero,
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
                        loEncomenda_Entrada,
                        loEncomenda_Saida,
                        loDocumento_Entrada,
                        loDocumento_Saida,
                        loServico_Interno,
                        loServico_Externo,
                        loSeparados,
                        loNumero_Serie,
                        loMovimentou_Stock,
                        loIntegrado,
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
                         moPreco_Medio, 
                         teDocumento_Tipo, 
                         inDocumento_Numero, 
                         inDocumento_Codigo, 
                         teGuia_Tipo, 
                         inGuia_Numero, 
                         inGuia_Codigo, 
                         inMotivo_Isencao, 
                         moPreco_Unitario_Descontado, 
                         tePosicao, 
                         byVendas_Tipo,
                        inVenda_Numero,
                        teVenda_Tipo
                    ) 
                    OUTPUT INSERTED.inCodigo VALUES
                    (
                        @inEntidade,
                        @dhData,
                        @inNumero_Linha,
                        @teEncomenda_Tipo,
                        @inEncomenda_Numero,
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
                        @loEncomenda_Entrada,
                        @loEncomenda_Saida,
                        @loDocumento_Entrada,
                        @loDocumento_Saida,
                        @loServico_Interno,
                        @loServico_Externo,
                        @loSeparados,
                        @loNumero_Serie,
                        @loMovimentou_Stock,
                        @loIntegrado,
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
                         @moPreco_Medio, 
                         @teDocumento_Tipo, 
                         @inDocumento_Numero, 
                         @inDocumento_Codigo, 
                         @teGuia_Tipo, 
                         @inGuia_Numero, 
                         @inGuia_Codigo, 
                         @inMotivo_Isencao, 
                         @moPreco_Unitario_Descontado, 
                         @tePosicao, 
                         @byVendas_Tipo,
                        @inVenda_Numero,
                        @teVenda_Tipo
                    )";
                // The parameters match the column list above one for one. No inCodigo parameter is
                // needed because that column is not written.
                List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
                colparametros.Add(new Connection.ParametrosSql("@inNumero_Linha", linha));
                colparametros.Add(new Connection.ParametrosSql("@teDescricao", artDescricao));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", precoUnitarioBruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", precoTaxaPreco_Unitario_Liquido));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", precoUnitariovalorIva));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", precoTotalIva));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", precoTotalBruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", precoTotalDescontado));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", precoTotalLiquido));
                colparametros.Add(new Connection.ParametrosSql("@inEntidade", mod.inEntidade));
                colparametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", mod.inEncomenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inArtigo", mod.inArtigo));
                colparametros.Add(new Connection.ParametrosSql("@teUnidade", artUnidade));
                colparametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", mod.teEncomenda_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", mod.teArtigo_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@teReferencia", artReferencia));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", mod.teComplementar_Referencia));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", mod.teComplementar_Marca));
                colparametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", mod.teReferencia_Fornecedor));
                colparametros.Add(new Connection.ParametrosSql("@teProcesso", mod.teProcesso));
                colparametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", taxaIva));
                colparametros.Add(new Connection.ParametrosSql("@nuQuantidade", mod.nuQuantidade));
                colparametros.Add(new Connection.ParametrosSql("@nuAltura", mod.nuAltura));
                colparametros.Add(new Connection.ParametrosSql("@nuLargura", mod.nuLargura));
                colparametros.Add(new Connection.ParametrosSql("@byArmazem", mod.byArmazem));
                colparametros.Add(new Connection.ParametrosSql("@byOperador", mod.byOperador));
                colparametros.Add(new Connection.ParametrosSql("@byFilial", mod.byFilial));
                colparametros.Add(new Connection.ParametrosSql("@dhData_Hora", mod.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@dhData", mod.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@dhData_Execucao", mod.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", mod.loEncomenda_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loStock", mod.loStock));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", mod.loEncomenda_Saida));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", mod.loDocumento_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", mod.loDocumento_Saida));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Interno", mod.loServico_Interno));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Externo", mod.loServico_Externo));
                colparametros.Add(new Connection.ParametrosSql("@loSeparados", mod.loSeparados));
                colparametros.Add(new Connection.ParametrosSql("@loNumero_Serie", mod.loNumero_Serie));
                colparametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", mod.loMovimentou_Stock));
                colparametros.Add(new Connection.ParametrosSql("@loIntegrado", mod.loIntegrado));
                colparametros.Add(new Connection.ParametrosSql("@loGenerico", mod.loGenerico));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", mod.nuDesconto_Linha_Primeiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", mod.nuDesconto_Linha_Segundo_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", mod.nuDesconto_Linha_Terceiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", mod.nuDesconto_Linha_Quarto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", mod.nuDesconto_Linha_Quinto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", mod.nuDesconto_Linha_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", mod.moDesconto_Linha_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", mod.moDesconto_Linha_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", mod.nuDesconto_Comercial_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", mod.moDesconto_Comercial_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", mod.moDesconto_Comercial_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", mod.moDesconto_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", mod.moDesconto_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", mod.nuDesconto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Medio", mod.moPreco_Medio));
                colparametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", mod.teDocumento_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", mod.inDocumento_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", mod.inDocumento_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", mod.teGuia_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Numero", mod.inGuia_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", mod.inGuia_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", mod.inMotivo_Isencao));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", mod.moPreco_Unitario_Descontado));
                colparametros.Add(new Connection.ParametrosSql("@tePosicao", mod.tePosicao));
                colparametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", mod.byVendas_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inVenda_Numero", mod.inVenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", mod.teVenda_Tipo));
                // A failed INSERT adds 0 for that model and the loop continues with the next one.
                try
                {
                    codigo = Convert.ToInt32(coneccao.GetRegistos(query, colparametros).Tables[0].Rows[0].ItemArray[0]);
                    listCodigos.Add(codigo);
                }
                catch (Exception e)
                {
                    listCodigos.Add(0);
                    saiMensagem = e.Message;
                }
            }

            // Same optional whole-table procedure call, made once after the loop.
            if (trataNulos)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbCompras_Encomendas_Linhas'");
                }
                catch (Exception e)
                {
                    saiMensagem = e.Message;
                }
            }

            return listCodigos;
        }

        /// <summary>
        /// Changes only the quantity of the line identified by modelo.inCodigo, or deletes that
        /// line when apagaSeQuantidadeZero is true and the quantity is exactly zero. No prices or
        /// totals are recalculated, so stored totals keep their earlier values. Returns true with
        /// OK when the statement ran, or false with the exception message. The number of rows
        /// affected is not checked, so an inCodigo matching no row still returns true.
        /// </summary>
        public bool AlteraLinha(tbCompras_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();

            // Both conditions are needed. With the flag off, a zero quantity is written as 0
            // instead of deleting; with the flag on, any non-zero quantity is still an update.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                query.Append("DELETE FROM tbCompras_Encomendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                query.Append("UPDATE [tbCompras_Encomendas_Linhas]");
                query.Append("      SET");
                query.Append("\t\t     [nuQuantidade] = @nuQuantidade");
                query.Append("\t\tWHERE inCodigo = @inCodigo");
                // The quantity is passed as its ToString text. This parameter is added only on the
                // update path, because the DELETE does not reference it.
                colparametros.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
            }

            // Added for both paths, since the DELETE and the UPDATE both filter on inCodigo.
            colparametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            // Only the execution is inside the try; the query and parameter list are already built
            // at this point.
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                // Only the exception's message reaches the caller; the exception itself is not
                // rethrown.
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Same delete-or-update choice as AlteraLinha, but the update overwrites almost every
        /// column of the row with the model's values. That includes columns the inserts never
        /// write, such as loGuia_Entrada, inViatura, byVendedor and moPreco_Unitario_Bruto_Com_Iva.
        /// Any field left at its default on the model replaces what is stored. Callers should
        /// therefore start from a model loaded from the row, for example through DevolveRegistos,
        /// and change only what they need. inCodigo selects the row and is never changed.
        /// </summary>
        public bool AlteraLinhaZensazo(tbCompras_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
            // With the flag on and a zero quantity the row is deleted, and none of the other model
            // values matter.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                query.Append("DELETE FROM tbCompras_Encomendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // Fragments are appended without line breaks. Each one starts with spaces or tabs,
                // so neighbouring keywords and column names stay separated in the final statement.
                query.Append("UPDATE [tbCompras_Encomendas_Linhas]");
                query.Append("      SET");
                query.Append("\t\t     [inEntidade] = @inEntidade");
                query.Append("\t\t     ,[dhData] = @dhData");
                query.Append("\t\t     ,[inNumero_Linha] = @inNumero_Linha");
                query.Append("\t\t     ,[teGuia_Tipo] = @teGuia_Tipo");
                query.Append("\t\t     ,[inGuia_Numero] = @inGuia_Numero");
                query.Append("\t\t     ,[inGuia_Codigo] = @inGuia_Codigo");
                query.Append("\t\t     ,[loGuia_Entrada] = @loGuia_Entrada");
                query.Append("\t\t     ,[loGuia_Saida] = @loGuia_Saida");
                query.Append("\t\t     ,[teDocumento_Tipo] = @teDocumento_Tipo");
                query.Append("\t\t     ,[inDocumento_Numero] = @inDocumento_Numero");
                query.Append("\t\t     ,[inDocumento_Codigo] = @inDocumento_Codigo");
                query.Append("\t\t     ,[loDocumento_Entrada] = @loDocumento_Entrada");
                query.Append("\t\t     ,[loDocumento_Saida] = @loDocumento_Saida");
                query.Append("\t\t     ,[teEncomenda_Tipo] = @teEncomenda_Tipo");
                query.Append("\t\t     ,[inEncomenda_Numero] = @inEncomenda_Numero");
                query.Append("\t\t     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                query.Append("\t\t     ,[loEncomenda_Saida] = @loEncomenda_Saida");
                query.Append("\t\t     ,[inArtigo] = @inArtigo");
                query.Append("\t\t     ,[teArtigo_Codigo] = @teArtigo_Codigo");
                query.Append("\t\t     ,[teReferencia] = @teReferencia");
                query.Append("\t\t     ,[teDescricao] = @teDescricao");
                query.Append("\t\t     ,[byArmazem] = @byArmazem");
                query.Append("\t\t     ,[teUnidade] = @teUnidade");
                query.Append("\t\t     ,[inViatura] = @inViatura");
                query.Append("\t\t     ,[moPreco_Medio] = @moPreco_Medio");
                query.Append("\t\t     ,[moPreco_Unitario_Bruto] = @moPreco_Unitario_Bruto");
                query.Append("\t\t     ,[moPreco_Unitario_Descontado] = @moPreco_Unitario_Descontado");
                query.Append("\t\t     ,[moPreco_Unitario_Liquido] = @moPreco_Unitario_Liquido");
                query.Append("\t\t     ,[nuQuantidade] = @nuQuantidade");
                query.Append("\t\t     ,[nuLargura] = @nuLargura");
                query.Append("\t\t     ,[nuAltura] = @nuAltura");
                query.Append("\t\t     ,[nuDesconto_Linha_Primeiro_Percentagem] = @nuDesconto_Linha_Primeiro_Percentagem");
                query.Append("\t\t     ,[nuDesconto_Linha_Segundo_Percentagem] = @nuDesconto_Linha_Segundo_Percentagem");
                query.Append("\t\t     ,[nuDesconto_Linha_Terceiro_Percentagem] = @nuDesconto_Linha_Terceiro_Percentagem");
                query.Append("\t\t     ,[nuDesconto_Linha_Quarto_Percentagem] = @nuDesconto_Linha_Quarto_Percentagem");
                query.Append("\t\t     ,[nuDesconto_Linha_Quinto_Percentagem] = @nuDesconto_Linha_Quinto_Percentagem");
                query.Append("\t\t     ,[nuDesconto_Linha_Percentagem] = @nuDesconto_Linha_Percentagem");
                query.Append("\t\t     ,[moDesconto_Linha_Unitario_Valor] = @moDesconto_Linha_Unitario_Valor");
                query.Append("\t\t     ,[moDesconto_Linha_Total_Valor] = @moDesconto_Linha_Total_Valor");
                query.Append("\t\t     ,[nuDesconto_Comercial_Percentagem] = @nuDesconto_Comercial_Percentagem");
                query.Append("\t\t     ,[moDesconto_Comercial_Unitario_Valor] = @moDesconto_Comercial_Unitario_Valor");
                query.Append("\t\t     ,[moDesconto_Comercial_Total_Valor] = @moDesconto_Comercial_Total_Valor");
                query.Append("\t\t     ,[moDesconto_Unitario_Valor] = @moDesconto_Unitario_Valor");
                query.Append("\t\t     ,[moDesconto_Total_Valor] = @moDesconto_Total_Valor");
                query.Append("\t\t     ,[nuDesconto_Percentagem] = @nuDesconto_Percentagem");
                query.Append("\t\t     ,[nuIva_Taxa] = @nuIva_Taxa");
                query.Append("\t\t     ,[moIva_Unitario_Valor] = @moIva_Unitario_Valor");
                query.Append("\t\t     ,[moIva_Total_Valor] = @moIva_Total_Valor");
                query.Append("\t\t     ,[moPreco_Total_Bruto] = @moPreco_Total_Bruto");
                query.Append("\t\t     ,[moPreco_Total_Descontado] = @moPreco_Total_Descontado");
                query.Append("\t\t     ,[moPreco_Total_Liquido] = @moPreco_Total_Liquido");
                query.Append("\t\t     ,[teComplementar_Referencia] = @teComplementar_Referencia");
                query.Append("\t\t     ,[teComplementar_Marca] = @teComplementar_Marca");
                query.Append("\t\t     ,[teComplementar_Serie] = @teComplementar_Serie");
                query.Append("\t\t     ,[loServico_Interno] = @loServico_Interno");
                query.Append("\t\t     ,[loServico_Externo] = @loServico_Externo");
                query.Append("\t\t     ,[loStock] = @loStock");
                query.Append("\t\t     ,[loNumero_Serie] = @loNumero_Serie");
                query.Append("\t\t     ,[tePosicao] = @tePosicao");
                query.Append("\t\t     ,[loMovimentou_Stock] = @loMovimentou_Stock");
                query.Append("\t\t     ,[loIntegrado] = @loIntegrado");
                query.Append("\t\t     ,[byIntegracao_Tipo] = @byIntegracao_Tipo");
                query.Append("\t\t     ,[byPosto_Integrador] = @byPosto_Integrador");
                query.Append("\t\t     ,[inVendas_Codigo] = @inVendas_Codigo");
                query.Append("\t\t     ,[byVendas_Tipo] = @byVendas_Tipo");
                query.Append("\t\t     ,[loGenerico] = @loGenerico");
                query.Append("\t\t     ,[loVendido] = @loVendido");
                query.Append("\t\t     ,[teVenda_Tipo] = @teVenda_Tipo");
                query.Append("\t\t     ,[inVenda_Numero] = @inVenda_Numero");
                query.Append("\t\t     ,[moVenda_Preco] = @moVenda_Preco");
                query.Append("\t\t     ,[inVenda_Cliente] = @inVenda_Cliente");
                query.Append("\t\t     ,[dhData_Hora] = @dhData_Hora");
                query.Append("\t\t     ,[teProcesso] = @teProcesso");
                query.Append("\t\t     ,[byFilial] = @byFilial");
                query.Append("\t\t     ,[byOperador] = @byOperador");
                query.Append("\t\t     ,[byVendedor] = @byVendedor");
                query.Append("\t\t     ,[teReferencia_Fornecedor] = @teReferencia_Fornecedor");
                query.Append("\t\t     ,[dhData_Execucao] = @dhData_Execucao");
                query.Append("\t\t     ,[inEquivalencia_Externa] = @inEquivalencia_Externa");
                query.Append("\t\t     ,[loAcumulacao] = @loAcumulacao");
                query.Append("\t\t     ,[moPreco_Total_Descontado_Portes] = @moPreco_Total_Descontado_Portes");
                query.Append("\t\t     ,[moPreco_Unitario_Bruto_Com_Iva] = @moPreco_Unitario_Bruto_Com_Iva");
                query.Append("\t\t     ,[moPreco_Total_Descontado_Com_Iva] = @moPreco_Total_Descontado_Com_Iva");
                query.Append("\t\t     ,[inMotivo_Isencao] = @inMotivo_Isencao");
                query.Append("\t\t     ,[inVestuario] = @inVestuario");
                query.Append("\t\t     ,[loPreco_Atualizado] = @loPreco_Atualizado");
                query.Append("\t\t     ,[nuSeparados_Quantidade] = @nuSeparados_Quantidade");
                query.Append("\t\t     ,[loSeparados] = @loSeparados");
                query.Append("\t\t     ,[inArtigo_Debitar] = @inArtigo_Debitar");
                query.Append("\t\tWHERE inCodigo = @inCodigo");
                // Every placeholder in the SET list has a parameter with the same name below,
                // though in a different order. Adding a column means adding both its SET fragment
                // and its parameter.
                colparametros.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
                // Dates go as 24-hour text to the second, the same as in the inserts.
                colparametros.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                colparametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", modelo.inDocumento_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                colparametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
                colparametros.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
                colparametros.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", modelo.teEncomenda_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inEncomenda_Numero", modelo.inEncomenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", modelo.inGuia_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
                colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
                colparametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
                colparametros.Add(new Connection.ParametrosSql("@teArtigo_Codigo", modelo.teArtigo_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@teReferencia", modelo.teReferencia));
                colparametros.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
                colparametros.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
                colparametros.Add(new Connection.ParametrosSql("@teUnidade", modelo.teUnidade));
                colparametros.Add(new Connection.ParametrosSql("@inViatura", modelo.inViatura));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Medio", modelo.moPreco_Medio));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", modelo.moPreco_Unitario_Bruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", modelo.moPreco_Unitario_Descontado));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", modelo.moPreco_Unitario_Liquido));
                // Quantity is passed as text, as in AlteraLinha, while the other numbers are
                // passed as their own values.
                colparametros.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                colparametros.Add(new Connection.ParametrosSql("@nuLargura", modelo.nuLargura));
                colparametros.Add(new Connection.ParametrosSql("@nuAltura", modelo.nuAltura));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", modelo.nuDesconto_Linha_Primeiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", modelo.nuDesconto_Linha_Segundo_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", modelo.nuDesconto_Linha_Terceiro_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", modelo.nuDesconto_Linha_Quarto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", modelo.nuDesconto_Linha_Quinto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", modelo.nuDesconto_Linha_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", modelo.moDesconto_Linha_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", modelo.moDesconto_Linha_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", modelo.nuDesconto_Comercial_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", modelo.moDesconto_Comercial_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", modelo.moDesconto_Comercial_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", modelo.moDesconto_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", modelo.moDesconto_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", modelo.nuDesconto_Percentagem));
                colparametros.Add(new Connection.ParametrosSql("@nuIva_Taxa", modelo.nuIva_Taxa));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", modelo.moIva_Unitario_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moIva_Total_Valor", modelo.moIva_Total_Valor));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", modelo.moPreco_Total_Bruto));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", modelo.moPreco_Total_Descontado));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", modelo.moPreco_Total_Liquido));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Referencia", modelo.teComplementar_Referencia));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Marca", modelo.teComplementar_Marca));
                colparametros.Add(new Connection.ParametrosSql("@teComplementar_Serie", modelo.teComplementar_Serie));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Interno", modelo.loServico_Interno));
                colparametros.Add(new Connection.ParametrosSql("@loServico_Externo", modelo.loServico_Externo));
                colparametros.Add(new Connection.ParametrosSql("@loStock", modelo.loStock));
                colparametros.Add(new Connection.ParametrosSql("@loNumero_Serie", modelo.loNumero_Serie));
                colparametros.Add(new Connection.ParametrosSql("@tePosicao", modelo.tePosicao));
                colparametros.Add(new Connection.ParametrosSql("@loMovimentou_Stock", modelo.loMovimentou_Stock));
                colparametros.Add(new Connection.ParametrosSql("@loIntegrado", modelo.loIntegrado));
                colparametros.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", modelo.byIntegracao_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@byPosto_Integrador", modelo.byPosto_Integrador));
                colparametros.Add(new Connection.ParametrosSql("@inVendas_Codigo", modelo.inVendas_Codigo));
                colparametros.Add(new Connection.ParametrosSql("@byVendas_Tipo", modelo.byVendas_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@loGenerico", modelo.loGenerico));
                colparametros.Add(new Connection.ParametrosSql("@loVendido", modelo.loVendido));
                colparametros.Add(new Connection.ParametrosSql("@teVenda_Tipo", modelo.teVenda_Tipo));
                colparametros.Add(new Connection.ParametrosSql("@inVenda_Numero", modelo.inVenda_Numero));
                colparametros.Add(new Connection.ParametrosSql("@moVenda_Preco", modelo.moVenda_Preco));
                colparametros.Add(new Connection.ParametrosSql("@inVenda_Cliente", modelo.inVenda_Cliente));
                colparametros.Add(new Connection.ParametrosSql("@dhData_Hora", modelo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
                colparametros.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
                colparametros.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
                colparametros.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
                colparametros.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", modelo.teReferencia_Fornecedor));
                colparametros.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                colparametros.Add(new Connection.ParametrosSql("@inEquivalencia_Externa", modelo.inEquivalencia_Externa));
                colparametros.Add(new Connection.ParametrosSql("@loAcumulacao", modelo.loAcumulacao));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Portes", modelo.moPreco_Total_Descontado_Portes));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", modelo.moPreco_Unitario_Bruto_Com_Iva));
                colparametros.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", modelo.moPreco_Total_Descontado_Com_Iva));
                colparametros.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
                colparametros.Add(new Connection.ParametrosSql("@inVestuario", modelo.inVestuario));
                colparametros.Add(new Connection.ParametrosSql("@loPreco_Atualizado", modelo.loPreco_Atualizado));
                colparametros.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", modelo.nuSeparados_Quantidade));
                colparametros.Add(new Connection.ParametrosSql("@loSeparados", modelo.loSeparados));
                colparametros.Add(new Connection.ParametrosSql("@inArtigo_Debitar", modelo.inArtigo_Debitar));
            }
            // Added after the branch because both the DELETE and the UPDATE filter on inCodigo.
            colparametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            // Any error while executing is caught and returned as false with its message.
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes only the order entry and exit flags of one line, selected by inCodigo, and leaves
        /// every other column untouched. Use it instead of AlteraLinhaZensazo when only these two
        /// flags change.
        /// </summary>
        public bool AlteraCamposStock(tbCompras_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
            query.Append("UPDATE [tbCompras_Encomendas_Linhas]");
            query.Append("      SET");
            query.Append("\t\t     [loEncomenda_Entrada] = @loEncomenda_Entrada");
            query.Append("\t\t     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            query.Append("\t\tWHERE inCodigo = @inCodigo");
            colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            colparametros.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
            // The row code goes as ToString text, the same as in the other single-row updates.
            colparametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Links one line to a document by setting the document number, type and code together, so
        /// the three always change in a single statement. The line is selected by inCodigo, and a
        /// code that matches no row still returns true.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
            query.Append("UPDATE [tbCompras_Encomendas_Linhas]");
            query.Append("      SET");
            query.Append("\t\t     [inDocumento_Numero] = @inDocumento_Numero");
            query.Append("\t\t     ,[teDocumento_Tipo] = @teDocumento_Tipo");
            query.Append("\t\t     ,[inDocumento_Codigo] = @inDocumento_Codigo");
            query.Append("\t\tWHERE inCodigo = @inCodigo");
            colparametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            colparametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            colparametros.Add(new Connection.ParametrosSql("@inDocumento_Codigo", inDocumento_Codigo));
            colparametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Same pattern as AlteraCamposLinha, applied to the guide number, type and code of one
        /// line.
        /// </summary>
        public bool AlteraCamposGuia(int inGuia_Numero, string teGuia_Tipo, int inGuia_Codigo, int inCodigo, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>();
            query.Append("UPDATE [tbCompras_Encomendas_Linhas]");
            query.Append("      SET");
            query.Append("\t\t     [inGuia_Numero] = @inGuia_Numero");
            query.Append("\t\t     ,[teGuia_Tipo] = @teGuia_Tipo");
            query.Append("\t\t     ,[inGuia_Codigo] = @inGuia_Codigo");
            query.Append("\t\tWHERE inCodigo = @inCodigo");
            colparametros.Add(new Connection.ParametrosSql("@inGuia_Numero", inGuia_Numero));
            colparametros.Add(new Connection.ParametrosSql("@teGuia_Tipo", teGuia_Tipo));
            colparametros.Add(new Connection.ParametrosSql("@inGuia_Codigo", inGuia_Codigo));
            colparametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets the sale type, sale number and byVendas_Tipo on every line of one order at once,
        /// matching by order number and type rather than by inCodigo. An order with five lines gets
        /// all five updated. An order with none updates nothing and still returns true.
        /// </summary>
        public bool AlteraCamposVenda(string teEncomenda_Tipo, int inEncomenda_Numero, string teVenda_Tipo, int inVenda_Numero, int byVenda_Tipo, out string saiMensagem)
        {
            // The parameter names here drop the underscores used in the column names; they only
            // have to match the list below.
            string query = "UPDATE tbCompras_Encomendas_Linhas "
                            + " SET "
                            + " byVendas_Tipo=@byVendasTipo, "
                            + " inVenda_Numero=@inVendaNumero, "
                            + " teVenda_Tipo=@teVendaTipo "
                            + " WHERE inEncomenda_Numero=@inEncomendaNumero "
                            + " AND teEncomenda_Tipo=@teEncomendaTipo ";
            // Every value is converted with ToString while the list is built, before the try. A
            // null teVenda_Tipo or teEncomenda_Tipo therefore throws NullReferenceException out of
            // the method instead of being reported through saiMensagem.
            List<Connection.ParametrosSql> colparametros = new List<Connection.ParametrosSql>()
                {
                    new Connection.ParametrosSql("@byVendasTipo", byVenda_Tipo.ToString()),
                     new Connection.ParametrosSql("@inVendaNumero", inVenda_Numero.ToString()),
                    new Connection.ParametrosSql("@teVendaTipo", teVenda_Tipo.ToString()),
                    new Connection.ParametrosSql("@inEncomendaNumero", inEncomenda_Numero.ToString()),
                     new Connection.ParametrosSql("@teEncomendaTipo", teEncomenda_Tipo.ToString())
                };
            // Execution errors are caught and reported as false together with the message.
            try
            {
                coneccao.SetExecuta(query.ToString(), colparametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Loads lines by filling the SQL template read from ficheiro. Each filter's token is
        /// replaced by a condition starting with AND when the filter is given, or by nothing when
        /// it is not. A filter counts as given when its number is greater than 0 or its text is not
        /// null or empty. Passing 0 and null everywhere returns whatever the template selects with
        /// no extra conditions. The tokens must sit where an AND condition is valid SQL, and each
        /// row becomes a model through the model's DataRow constructor.
        /// </summary>
        public List<tbCompras_Encomendas_Linhas_Model> DevolveRegistos(int inCodigo, int inEncomenda_Numero, string teEncomenda_Tipo, string teReferencia, string teDescricao, int inEntidade, string ficheiro)
        {
            string textoUsado = "";
            List<Connection.ParametrosSql> listParametros = new List<Connection.ParametrosSql>();
            // The template is read on every call, so edits to the file take effect on the next
            // call.
            string fich = QueryPrincipal(ficheiro);

            // The text put in place of the token contains the same token as a real SQL parameter.
            // Each token must therefore be replaced exactly once; a second Replace of the same
            // name would nest the clause inside itself.
            if (inCodigo > 0)
            {
                textoUsado += " AND tbCompras_Encomendas_Linhas.inCodigo = @inCodigo";
                fich = fich.Replace("@inCodigo", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                fich = fich.Replace("@inCodigo", "");
            }

            // The order-number filter is an exact match and applies only to a positive number; 0
            // or a negative value drops it.
            if (inEncomenda_Numero > 0)
            {
                textoUsado = " AND tbCompras_Encomendas_Linhas.inEncomenda_Numero = @inEncomenda_Numero";
                fich = fich.Replace("@inEncomenda_Numero", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("inEncomenda_Numero", inEncomenda_Numero.ToString()));
            }
            else
            {
                fich = fich.Replace("@inEncomenda_Numero", "");
            }

            // Text filters match anywhere in the column, because the parameter is wrapped in % on
            // both sides: 'FO' finds both 'FO' and 'AFOB'. The text travels as a parameter, but %
            // or _ inside it keep their LIKE meaning.
            if (!string.IsNullOrEmpty(teEncomenda_Tipo))
            {
                textoUsado = " AND tbCompras_Encomendas_Linhas.teEncomenda_Tipo LIKE'%'+@teEncomenda_Tipo+'%' ";
                fich = fich.Replace("@teEncomenda_Tipo", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("teEncomenda_Tipo", teEncomenda_Tipo));
            }
            else
            {
                fich = fich.Replace("@teEncomenda_Tipo", "");
            }

            // Reference filter, with the same contains-match rule as the type.
            if (!string.IsNullOrEmpty(teReferencia))
            {
                textoUsado = " AND tbCompras_Encomendas_Linhas.teReferencia LIKE'%'+@teReferencia+'%' ";
                fich = fich.Replace("@teReferencia", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("teReferencia", teReferencia));
            }
            else
            {
                fich = fich.Replace("@teReferencia", "");
            }

            // Description filter, with the same contains-match rule.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                textoUsado = " AND tbCompras_Encomendas_Linhas.teDescricao LIKE'%'+@teDescricao+'%' ";
                fich = fich.Replace("@teDescricao", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("teDescricao", teDescricao));
            }
            else
            {
                fich = fich.Replace("@teDescricao", "");
            }

            // The entity filter applies only to a positive entity number; 0 or a negative value
            // leaves its token empty.
            if (inEntidade > 0)
            {
                textoUsado += " AND tbCompras_Encomendas_Linhas.inEntidade = @inEntidade";
                fich = fich.Replace("@inEntidade", textoUsado);
                listParametros.Add(new Connection.ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else
            {
                fich = fich.Replace("@inEntidade", "");
            }

            // The rows come from the first table of the returned DataSet. An empty result gives an
            // empty list, not null.
            return coneccao.GetRegistos(fich, listParametros).Tables[0].
            AsEnumerable().Select(tabela =>
            {
                return new tbCompras_Encomendas_Linhas_Model(tabela);
            }).ToList();
        }
        
        /// <summary>
        /// Returns only the order number, order type and the two entry and exit flags of each line,
        /// one entry per line row, so an order with several lines appears several times. A positive
        /// inEncomendaNumero and a non-empty teEncomendaTipo narrow the result. With neither given,
        /// every line with a positive order number is returned.
        /// </summary>
        public List<tbCompras_Encomendas_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            List<Connection.ParametrosSql> listParametros = new List<Connection.ParametrosSql>();
            string query = "";

            query = query + " SELECT ";
            query = query + "      inEncomenda_Numero 'inEncomenda_Numero' ";
            query = query + "      ,teEncomenda_Tipo 'teEncomenda_Tipo' ";
            query = query + "      ,loEncomenda_Entrada 'loEncomenda_Entrada' ";
            query = query + "      ,loEncomenda_Saida 'loEncomenda_Saida' ";
            // NOLOCK reads without waiting for locks held by other sessions. Rows being inserted
            // or changed at that moment may be seen in a state that is later rolled back.
            query = query + " FROM tbCompras_Encomendas_Linhas (nolock) ";
            // This base condition always excludes lines with order number 0 or below. It also
            // gives the optional clauses below a condition to follow with AND.
            query = query + " WHERE inEncomenda_Numero > 0 ";

            if (inEncomendaNumero > 0)
            {
                // The order number is an int, so only digits can be written into the text. It is
                // an exact match, and the type below travels as a parameter instead.
                query = query + string.Format(" AND inEncomenda_Numero = {0} ", inEncomendaNumero);
            }

            if (!string.IsNullOrEmpty(teEncomendaTipo))
            {
                // Exact equality on the type, unlike the LIKE match used in DevolveRegistos.
                query = query + " AND teEncomenda_Tipo = @teEncomendaTipo ";
                listParametros.Add(new Connection.ParametrosSql("@teEncomendaTipo", teEncomendaTipo));
            }

            // Each row becomes a simplified model built from the DataRow; an empty result gives an
            // empty list.
            return this.coneccao.GetRegistos(query, listParametros).Tables[0].
                AsEnumerable().Select(tabela =>
                {
                    return new tbCompras_Encomendas_Simplificado_Model(tabela);
                }).ToList();
        }


    }
}
