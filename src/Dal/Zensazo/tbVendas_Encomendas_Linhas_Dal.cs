/*
 * Reads and writes sales order lines in tbVendas_Encomendas_Linhas through one Connection built
 * from the database name given to the constructor. Three insert methods take a list of line
 * models. For each model they compute the next line number within its order, may fill description,
 * reference, price, VAT and unit from tbArtigos, insert the row, and return one code per model,
 * with 0 marking a failed insert. The update and delete methods each change rows found by a key
 * and report the outcome as a bool plus "OK" or an error text in saiMensagem. The read methods
 * either fill a SQL template loaded from a file or build their query inline, then turn each
 * DataRow into a model.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// The only state is the connection, so one instance can serve calls for any order. Within an
    /// insert method, each model's batch is sent by its own GetRegistos call, and no transaction in
    /// this code spans the whole list. Rows inserted before a later failure therefore stay in the
    /// table.
    /// </summary>
    public class tbVendas_Encomendas_Linhas_Dal
    {
        /// <summary>
        /// Shared by every query of this instance. GetRegistos is used where a result is read back,
        /// by indexing the first table of the returned DataSet. SetExecuta is used where no result
        /// is needed.
        /// </summary>
        Connection coneccao;
        /// <summary>
        /// The bd value is handed to Connection unchanged, and the class keeps no other setting, so
        /// every method of this instance works against that same database.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path. DevolveRegistos uses that text as
        /// a SQL template whose placeholder tokens are later swapped for filter clauses or erased.
        /// A missing path makes the StreamReader constructor throw, and nothing here catches it, so
        /// the exception reaches the caller of DevolveRegistos.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            // The reader is closed as soon as ReadToEnd returns, so the file is not kept open
            // between queries. The builder receives a single Append, so the returned string equals
            // the file text exactly.
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());
            sr.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Inserir uma ou mais linhas de documento de venda
        /// </summary>
        /// <param name="modelo">Lista dos modelos a inserir</param>
        /// <param name="trataNulos">Acciona ou não a stored procedure para tratar os nulos, depois do insert, com o CASE + ISNULL+ convert(INT/DECIMAL/DATE)</param>
        /// <param name="saiMensagem">OK ou mensagem de erro</param>
        /// <returns>Lista das linhas de documento em que o número dessa linha (inCodigo) é o valor de saída</returns>
        public List<int> AdicionaLinha(List<tbVendas_Encomendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Holds one entry per input model, in input order: the new inCodigo on success, or 0
            // when that model's insert batch threw. Callers can pair codes with their models by
            // index. An empty input list returns an empty list, with saiMensagem still "OK" unless
            // trataNulos is set and the procedure call fails.
            List<int> linhasIds = new List<int>();
            string sql = string.Empty;
            // Sent as the @inCodigo parameter of each batch. The batch assigns @inCodigo itself
            // before the INSERT uses it, so neither the starting 0 nor the previous model's code
            // ever reaches a row. Afterwards the variable only carries the code read back.
            int inCodigo = 0;
            // These working values are declared once for the whole list and reassigned for every
            // model. Each branch below sets all of them, so a value from one model cannot leak
            // into the next.
            decimal moPreco_Unitario_Bruto = 0;
            int nuIva_Taxa = 0;
            int nuNumero_Linha = 0;
            string teUnidade = "";
            string teDescricao = "";
            string teReferencia = "";
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal moPreco_Total_Bruto = 0;
            decimal moPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;
            // Each later failure overwrites this value. After several failed models it holds only
            // the last message, so a 0 in the returned list is the dependable per-row sign of
            // failure.
            saiMensagem = "OK";
            foreach (tbVendas_Encomendas_Linhas_Model m in modelo)
            {
                // calculo do numero da linha do documento
                nuNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Encomendas_Linhas WHERE inEncomenda_Numero = @inEncomenda_Numero AND teEncomenda_Tipo = @teEncomenda_Tipo",
                    new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("inEncomenda_Numero", m.inEncomenda_Numero), new Connection.ParametrosSql("teEncomenda_Tipo", m.teEncomenda_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);
                //se o artigo for comentário ou quando o artigo vem a zero
                if (m.inArtigo != -2 && m.inArtigo != -1 && m.inArtigo != 0 )
                {
                    // Only real article codes, meaning anything except -2, -1 and 0, are looked
                    // up. An empty or null description is replaced by teDesignacao from tbArtigos,
                    // where ISNULL turns a null designation into "", while a supplied description
                    // is kept. If the code has no row in tbArtigos, Rows[0] throws before the try
                    // block below. The exception leaves the method, and rows already inserted for
                    // earlier models remain.
                    teDescricao = String.IsNullOrEmpty(m.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : m.teDescricao;
                    // The reference follows the same rule, read from tbArtigos.teReferencia by its
                    // own query, so a model with both fields empty costs two extra lookups for the
                    // same article.
                    teReferencia = String.IsNullOrEmpty(m.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : m.teReferencia;
                }
                else
                {
                    // For codes -2, -1 and 0 the two text fields pass through exactly as the
                    // caller set them, null included, with no lookup at all.
                    teDescricao = m.teDescricao;
                    teReferencia = m.teReferencia;
                }

                // Prices come from the article only when nmCalculaPrecos is set and the code is
                // not -2. Codes -1 and 0 still take this branch when the flag is set, and then
                // rely on tbArtigos returning a row for that inNumero. Otherwise the lookup throws
                // before the insert is tried.
                if (m.nmCalculaPrecos && m.inArtigo != -2)
                {
                    // The sale price, VAT rate and unit are read by three separate queries on the
                    // same article, and ISNULL turns a null moPreco_Venda into 0. The price text
                    // is parsed back with decimal.Parse, so it goes through the current culture's
                    // number format.
                    moPreco_Unitario_Bruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    // The rate is reached through the join from the article's byIva to
                    // tbIva.byCodigo. An article without a matching tbIva row returns no rows and
                    // makes Rows[0] throw. The text of nuTaxa must parse as a whole number for
                    // int.Parse, so 23 works, and a text int.Parse cannot read throws out of the
                    // method.
                    nuIva_Taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();
                    // Worked example with price 10.00, quantity 3 and rate 23. Casting the rate to
                    // decimal before dividing gives 0.23, whereas integer 23/100 would give 0. So
                    // moIva_Total_Valor = 30.00 × 0.23 = 6.90, and the next line gives
                    // moIva_Unitario_Valor = 10.00 × 0.23 = 2.30.
                    moIva_Total_Valor = (moPreco_Unitario_Bruto * (decimal)m.nuQuantidade) * ((decimal)nuIva_Taxa / 100);
                    moIva_Unitario_Valor = (moPreco_Unitario_Bruto) * ((decimal)nuIva_Taxa / 100);
                    // Gross total and discounted total are both price × quantity, 30.00 in the
                    // example. On this branch no discount is applied to the amounts, even though
                    // the model's discount fields are still written to their own columns below.
                    moPreco_Total_Bruto = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    moPreco_Total_Descontado = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    // The net total adds VAT on top of the discounted total: 30.00 × (0.23 + 1) =
                    // 36.90, which equals 30.00 + 6.90. With a rate of 0 the net total equals the
                    // discounted total.
                    moPreco_Total_Liquido = moPreco_Total_Descontado * ((decimal)nuIva_Taxa / 100 + 1);
                    // The unit net price is never derived from the article. Both branches copy it
                    // from the model, so the caller must supply it even when the other amounts are
                    // calculated.
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;
                }
                else
                {
                    // Without calculation, the rate, the unit and every amount are copied from the
                    // model as given. If the model holds a fractional rate, the int conversion
                    // drops the fraction, so 6.5 is stored as 6.
                    moPreco_Unitario_Bruto = (decimal)m.moPreco_Unitario_Bruto;
                    nuIva_Taxa = (int)m.nuIva_Taxa;
                    teUnidade = m.teUnidade;
                    moIva_Total_Valor = m.moIva_Total_Valor;
                    moIva_Unitario_Valor = m.moIva_Unitario_Valor;
                    moPreco_Total_Bruto = m.moPreco_Total_Bruto;
                    moPreco_Total_Descontado = m.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = m.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;

                }

                // The column list and the VALUES list must keep the same order and count. Every
                // @name used here needs a matching entry in lista below, or the database rejects
                // the batch and the catch records 0 for this model. This form supplies inCodigo
                // explicitly instead of leaving it to the table.
                sql = " INSERT INTO tbVendas_Encomendas_Linhas " +
                      "   (" +
                      "        inCodigo, " +
                      "        inEntidade, " +
                      "        dhData, " +
                      "        inNumero_Linha, " +
                      "        teEncomenda_Tipo, " +
                      "        inEncomenda_Numero, " +
                      "        inArtigo, " +
                      "        teArtigo_Codigo, " +
                      "        teReferencia, " +
                      "        teDescricao, " +
                      "        byArmazem, " +
                      "        teUnidade, " +
                      "        nuQuantidade, " +
                      "        nuIva_Taxa, " +
                      "        teComplementar_Referencia, " +
                      "        teComplementar_Marca, " +
                      "        loStock, " +
                      "        byOperador, " +
                      "        dhData_Hora, " +
                      "        teProcesso, " +
                      "        byFilial, " +
                      "        teReferencia_Fornecedor, " +
                      "        dhData_Execucao, " +
                      "        loEncomenda_Entrada, " +
                      "        loEncomenda_Saida, " +
                      "        loDocumento_Entrada, " +
                      "        loDocumento_Saida, " +
                      "        loServico_Interno, " +
                      "        loServico_Externo, " +
                      "        loSeparados, " +
                      "        loNumero_Serie, " +
                      "        loMovimentou_Stock, " +
                      "        loIntegrado, " +
                      "        loComprado, " +
                      "        loGenerico, " +
                      "        nuLargura, " +
                      "        nuAltura, " +
                      "        moPreco_Unitario_Bruto, " +
                      "        moPreco_Unitario_Liquido, " +
                      "        moIva_Unitario_Valor, " +
                      "        moIva_Total_Valor, " +
                      "        moPreco_Total_Bruto, " +
                      "        moPreco_Total_Descontado, " +
                      "        moPreco_Total_Liquido, " +
                      "        nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , nuDesconto_Linha_Segundo_Percentagem " +
                      "    , nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , nuDesconto_Linha_Quarto_Percentagem " +
                      "    , nuDesconto_Linha_Quinto_Percentagem " +
                      "    , nuDesconto_Linha_Percentagem " +
                      "    , moDesconto_Linha_Unitario_Valor " +
                      "    , moDesconto_Linha_Total_Valor " +
                      "    , nuDesconto_Comercial_Percentagem " +
                      "    , moDesconto_Comercial_Unitario_Valor " +
                      "    , moDesconto_Comercial_Total_Valor " +
                      "    , moDesconto_Unitario_Valor " +
                      "    , moDesconto_Total_Valor " +
                      "    , nuDesconto_Percentagem" +
                      " , moPreco_Medio" +
                      " , inCentro" +
                      " , teDocumento_Tipo" +
                      " , inDocumento_Numero" +
                      " , inDocumento_Codigo" +
                      " , teGuia_Tipo" +
                      " , inGuia_Numero" +
                      " , inGuia_Codigo" +
                      " , inMotivo_Isencao" +
                      " , moPreco_Unitario_Descontado" +
                      " , teRequisicao" +
                      " , tePosicao" +
                      " , nuSeparados_Quantidade" +
                      " , teCompra_Tipo" +
                      " , inCompra_Numero" +
                      " , byCompras_Tipo" +
                      " , byIntegracao_Tipo" +
                      "   ) " +
                      "    VALUES" +
                      "   (" +
                      "        @inCodigo, " +
                      "        @inEntidade, " +
                      "        @dhData, " +
                      "        @inNumero_Linha, " +
                      "        @teEncomenda_Tipo, " +
                      "        @inEncomenda_Numero, " +
                      "        @inArtigo, " +
                      "        @teArtigo_Codigo, " +
                      "        @teReferencia, " +
                      "        @teDescricao, " +
                      "        @byArmazem, " +
                      "        @teUnidade, " +
                      "        @nuQuantidade, " +
                      "        @nuIva_Taxa, " +
                      "        @teComplementar_Referencia, " +
                      "        @teComplementar_Marca, " +
                      "        @loStock, " +
                      "        @byOperador, " +
                      "        @dhData_Hora, " +
                      "        @teProcesso, " +
                      "        @byFilial, " +
                      "        @teReferencia_Fornecedor, " +
                      "        @dhData_Execucao, " +
                      "        @loEncomenda_Entrada, " +
                      "        @loEncomenda_Saida, " +
                      "        @loDocumento_Entrada, " +
                      "        @loDocumento_Saida, " +
                      "        @loServico_Interno, " +
                      "        @loServico_Externo, " +
                      "        @loSeparados, " +
                      "        @loNumero_Serie, " +
                      "        @loMovimentou_Stock, " +
                      "        @loIntegrado, " +
                      "        @loComprado, " +
                      "        @loGenerico, " +
                      "        @nuLargura, " +
                      "        @nuAltura, " +
                      "        @moPreco_Unitario_Bruto, " +
                      "        @moPreco_Unitario_Liquido, " +
                      "        @moIva_Unitario_Valor, " +
                      "        @moIva_Total_Valor, " +
                      "        @moPreco_Total_Bruto, " +
                      "        @moPreco_Total_Descontado, " +
                      "        @moPreco_Total_Liquido, " +
                      "        @nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , @nuDesconto_Linha_Segundo_Percentagem " +
                      "    , @nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , @nuDesconto_Linha_Quarto_Percentagem " +
                      "    , @nuDesconto_Linha_Quinto_Percentagem " +
                      "    , @nuDesconto_Linha_Percentagem " +
                      "    , @moDesconto_Linha_Unitario_Valor " +
                      "    , @moDesconto_Linha_Total_Valor " +
                      "    , @nuDesconto_Comercial_Percentagem " +
                      "    , @moDesconto_Comercial_Unitario_Valor " +
                      "    , @moDesconto_Comercial_Total_Valor " +
                      "    , @moDesconto_Unitario_Valor " +
                      "    , @moDesconto_Total_Valor " +
                      "    , @nuDesconto_Percentagem" +
                      " , @moPreco_Medio" +
                      " , @inCentro" +
                      " , @teDocumento_Tipo" +
                      " , @inDocumento_Numero" +
                      " , @inDocumento_Codigo" +
                      " , @teGuia_Tipo" +
                      " , @inGuia_Numero" +
                      " , @inGuia_Codigo" +
                      " , @inMotivo_Isencao" +
                      " , @moPreco_Unitario_Descontado" +
                      " , @teRequisicao" +
                      " , @tePosicao" +
                      " , @nuSeparados_Quantidade" +
                      " , @teCompra_Tipo" +
                      " , @inCompra_Numero" +
                      " , @byCompras_Tipo" +
                      " , @byIntegracao_Tipo" +
                      "   ) ";
                // Choosing the new code and inserting with it happen in one transaction. UPDLOCK
                // with HOLDLOCK keeps the range read by MAX locked until COMMIT, so a second batch
                // doing the same waits instead of reading the same maximum.
                // ISNULL(MAX(inCodigo),1)+1 gives 58 when the highest code is 57, and 2 on an
                // empty table. XACT_ABORT rolls everything back on a run-time error. The closing
                // SELECT returns the chosen code as the batch's only result.
                sql = "SET XACT_ABORT ON; BEGIN TRAN; SELECT @inCodigo = ISNULL(MAX(inCodigo),1)+1 FROM tbVendas_Encomendas_Linhas WITH (UPDLOCK, HOLDLOCK); " + sql + "; COMMIT TRAN; SELECT @inCodigo";

                // A new list is built for every model, so no parameter value from the previous
                // model is reused. Each entry carries the name of the placeholder it fills, so the
                // order of the Add calls has no effect.
                List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
                // @inCodigo must exist as a parameter because the batch assigns it with SELECT
                // @inCodigo = ... before the INSERT. The value passed here is overwritten on the
                // server.
                lista.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));

                // Line number, text fields, unit, rate and amounts come from the local variables
                // resolved above, not from m, so that lookups and calculations reach the row. The
                // remaining fields are copied straight from the model.
                lista.Add(new Connection.ParametrosSql("@inNumero_Linha", nuNumero_Linha));
                lista.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                lista.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                lista.Add(new Connection.ParametrosSql("@inEntidade", m.inEntidade));
                lista.Add(new Connection.ParametrosSql("@inEncomenda_Numero", m.inEncomenda_Numero));
                lista.Add(new Connection.ParametrosSql("@inArtigo", m.inArtigo));
                lista.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                lista.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", m.teEncomenda_Tipo));
                lista.Add(new Connection.ParametrosSql("@teArtigo_Codigo", m.teArtigo_Codigo));
                lista.Add(new Connection.ParametrosSql("@teReferencia", teReferencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Referencia", m.teComplementar_Referencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Marca", m.teComplementar_Marca));
                lista.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", m.teReferencia_Fornecedor));
                lista.Add(new Connection.ParametrosSql("@teProcesso", m.teProcesso));
                lista.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuIva_Taxa));
                lista.Add(new Connection.ParametrosSql("@nuQuantidade", m.nuQuantidade));
                lista.Add(new Connection.ParametrosSql("@nuAltura", m.nuAltura));
                lista.Add(new Connection.ParametrosSql("@nuLargura", m.nuLargura));
                lista.Add(new Connection.ParametrosSql("@byArmazem", m.byArmazem));
                lista.Add(new Connection.ParametrosSql("@byOperador", m.byOperador));
                lista.Add(new Connection.ParametrosSql("@byFilial", m.byFilial));
                // Dates are sent as text in the pattern yyyy-MM-dd HH:mm:ss, so fractions of a
                // second are dropped. A time of 14:05:09.750 is stored as 14:05:09.
                lista.Add(new Connection.ParametrosSql("@dhData_Hora", m.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData", m.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData_Execucao", m.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", m.loEncomenda_Entrada));
                lista.Add(new Connection.ParametrosSql("@loStock", m.loStock));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Saida", m.loEncomenda_Saida));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Entrada", m.loDocumento_Entrada));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Saida", m.loDocumento_Saida));
                lista.Add(new Connection.ParametrosSql("@loServico_Interno", m.loServico_Interno));
                lista.Add(new Connection.ParametrosSql("@loServico_Externo", m.loServico_Externo));
                lista.Add(new Connection.ParametrosSql("@loSeparados", m.loSeparados));
                lista.Add(new Connection.ParametrosSql("@loNumero_Serie", m.loNumero_Serie));
                lista.Add(new Connection.ParametrosSql("@loMovimentou_Stock", m.loMovimentou_Stock));
                lista.Add(new Connection.ParametrosSql("@loIntegrado", m.loIntegrado));
                lista.Add(new Connection.ParametrosSql("@loComprado", m.loComprado));
                lista.Add(new Connection.ParametrosSql("@loGenerico", m.loGenerico));

                // The discount percentages and values are stored exactly as the model holds them,
                // on both price branches. Nothing here compares them with the totals computed
                // above.
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", m.nuDesconto_Linha_Primeiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", m.nuDesconto_Linha_Segundo_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", m.nuDesconto_Linha_Terceiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", m.nuDesconto_Linha_Quarto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", m.nuDesconto_Linha_Quinto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", m.nuDesconto_Linha_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", m.moDesconto_Linha_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", m.moDesconto_Linha_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", m.nuDesconto_Comercial_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", m.moDesconto_Comercial_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", m.moDesconto_Comercial_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", m.moDesconto_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", m.moDesconto_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", m.nuDesconto_Percentagem));

                lista.Add(new Connection.ParametrosSql("@moPreco_Medio", m.moPreco_Medio));

                // The cost centre, document, guide, exemption reason and purchase link fields are
                // copied unchanged from the model, so a line can be created already carrying these
                // references.
                lista.Add(new Connection.ParametrosSql("@inCentro", m.inCentro));
                lista.Add(new Connection.ParametrosSql("@teDocumento_Tipo", m.teDocumento_Tipo));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Numero", m.inDocumento_Numero));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Codigo", m.inDocumento_Codigo));
                lista.Add(new Connection.ParametrosSql("@teGuia_Tipo", m.teGuia_Tipo));
                lista.Add(new Connection.ParametrosSql("@inGuia_Numero", m.inGuia_Numero));
                lista.Add(new Connection.ParametrosSql("@inGuia_Codigo", m.inGuia_Codigo));
                lista.Add(new Connection.ParametrosSql("@inMotivo_Isencao", m.inMotivo_Isencao));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", m.moPreco_Unitario_Descontado));
                lista.Add(new Connection.ParametrosSql("@teRequisicao", m.teRequisicao));
                lista.Add(new Connection.ParametrosSql("@tePosicao", m.tePosicao));
                lista.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", m.nuSeparados_Quantidade));
                lista.Add(new Connection.ParametrosSql("@teCompra_Tipo", m.teCompra_Tipo));
                lista.Add(new Connection.ParametrosSql("@inCompra_Numero", m.inCompra_Numero));
                lista.Add(new Connection.ParametrosSql("@byCompras_Tipo", m.byCompras_Tipo));
                lista.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", m.byIntegracao_Tipo));
                try
                {
                    // The first cell of the first table holds the code returned by the batch's
                    // closing SELECT. It is added to linhasIds only after the conversion succeeds.
                    inCodigo = Convert.ToInt32(coneccao.GetRegistos(sql, lista).Tables[0].Rows[0].ItemArray[0]);
                    linhasIds.Add(inCodigo);
                }
                catch (Exception ex)
                {
                    // Any failure of this batch, including one rolled back by XACT_ABORT, records
                    // 0 for this model and keeps its message. The loop then continues with the
                    // next model, so one rejected line does not stop the rest.
                    linhasIds.Add(0);
                    saiMensagem = ex.Message;
                }
            }
            // The procedure WebTrataCamposNulls runs once, after all models, with the table name
            // as its argument rather than once per row. It runs even when some or all of the
            // inserts failed.
            if (trataNulos)
            {
                try
                {
                    // tratar em começos dos procedimentos antes da utilização dos campos a null
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Encomendas_Linhas'");
                }
                catch (Exception ex)
                {
                    // A failure here replaces saiMensagem even when every insert succeeded. The
                    // codes already collected are still returned and remain valid.
                    saiMensagem = ex.Message;
                }
            }
            // The list is returned whatever saiMensagem says, so a caller needs both the codes and
            // the message to tell full success from partial success.
            return linhasIds;
        }
        /// <summary>
        /// Inserir uma ou mais linhas de documento de venda
        /// </summary>
        /// <param name="modelo">Lista dos modelos a inserir</param>
        /// <param name="trataNulos">Acciona ou não a stored procedure para tratar os nulos, depois do insert, com o CASE + ISNULL+ convert(INT/DECIMAL/DATE)</param>
        /// <param name="saiMensagem">OK ou mensagem de erro</param>
        /// <returns>Lista das linhas de documento em que o número dessa linha (inCodigo) é o valor de saída</returns>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbVendas_Encomendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Runs the same per-model steps as AdicionaLinha: line number, article lookups, price
            // calculation, insert, and the optional WebTrataCamposNulls call. It returns the same
            // 0-on-failure list. The only difference is how the row's inCodigo is obtained.
            List<int> linhasIds = new List<int>();
            string sql = string.Empty;
            decimal moPreco_Unitario_Bruto = 0;
            int nuIva_Taxa = 0;
            int nuNumero_Linha = 0;
            string teUnidade = "";
            string teDescricao = "";
            string teReferencia = "";
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal moPreco_Total_Bruto = 0;
            decimal moPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;
            // Here inCodigo only receives the value read back from the insert. It is never sent as
            // a parameter, because the statement below does not name that column.
            int inCodigo = 0;
            saiMensagem = "OK";
            // Line numbering is the same as in AdicionaLinha: MAX(inNumero_Linha)+1 for the
            // model's order number and type, starting at 1 for an empty order. It is run again for
            // each model.
            foreach (tbVendas_Encomendas_Linhas_Model m in modelo)
            {
                // calculo do numero da linha do documento
                nuNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Encomendas_Linhas WHERE inEncomenda_Numero = @inEncomenda_Numero AND teEncomenda_Tipo = @teEncomenda_Tipo",
                    new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("inEncomenda_Numero", m.inEncomenda_Numero), new Connection.ParametrosSql("teEncomenda_Tipo", m.teEncomenda_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);
                //se o artigo for comentário ou quando o artigo vem a zero
                if (m.inArtigo != -2 && m.inArtigo != -1 && m.inArtigo != 0)
                {
                    // The same fill rule applies: real article codes with an empty description or
                    // reference get them from tbArtigos, and a code with no article row throws out
                    // of the method before any insert is tried.
                    teDescricao = String.IsNullOrEmpty(m.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : m.teDescricao;
                    teReferencia = String.IsNullOrEmpty(m.teReferencia) ? coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : m.teReferencia;
                }
                else
                {
                    teDescricao = m.teDescricao;
                    teReferencia = m.teReferencia;
                }

                // The same calculation branch applies. With price 4.50, quantity 2 and rate 6, VAT
                // total = 9.00 × 0.06 = 0.54, unit VAT = 0.27, gross and discounted totals = 9.00,
                // and net total = 9.54.
                if (m.nmCalculaPrecos && m.inArtigo != -2)
                {
                    moPreco_Unitario_Bruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    nuIva_Taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();
                    moIva_Total_Valor = (moPreco_Unitario_Bruto * (decimal)m.nuQuantidade) * ((decimal)nuIva_Taxa / 100);
                    moIva_Unitario_Valor = (moPreco_Unitario_Bruto) * ((decimal)nuIva_Taxa / 100);
                    moPreco_Total_Bruto = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    moPreco_Total_Descontado = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    moPreco_Total_Liquido = moPreco_Total_Descontado * ((decimal)nuIva_Taxa / 100 + 1);
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;
                }
                else
                {
                    moPreco_Unitario_Bruto = (decimal)m.moPreco_Unitario_Bruto;
                    nuIva_Taxa = (int)m.nuIva_Taxa;
                    teUnidade = m.teUnidade;
                    moIva_Total_Valor = m.moIva_Total_Valor;
                    moIva_Unitario_Valor = m.moIva_Unitario_Valor;
                    moPreco_Total_Bruto = m.moPreco_Total_Bruto;
                    moPreco_Total_Descontado = m.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = m.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;

                }

                // The column list leaves out inCodigo, so the row receives whatever the table
                // assigns on insert, and OUTPUT INSERTED.inCodigo sends that code back as a
                // one-row result. No MAX lookup or explicit transaction is involved, which is why
                // lista below has no @inCodigo entry.
                sql = " INSERT INTO tbVendas_Encomendas_Linhas " +
                      "   (" +
                      "        inEntidade, " +
                      "        dhData, " +
                      "        inNumero_Linha, " +
                      "        teEncomenda_Tipo, " +
                      "        inEncomenda_Numero, " +
                      "        inArtigo, " +
                      "        teArtigo_Codigo, " +
                      "        teReferencia, " +
                      "        teDescricao, " +
                      "        byArmazem, " +
                      "        teUnidade, " +
                      "        nuQuantidade, " +
                      "        nuIva_Taxa, " +
                      "        teComplementar_Referencia, " +
                      "        teComplementar_Marca, " +
                      "        loStock, " +
                      "        byOperador, " +
                      "        dhData_Hora, " +
                      "        teProcesso, " +
                      "        byFilial, " +
                      "        teReferencia_Fornecedor, " +
                      "        dhData_Execucao, " +
                      "        loEncomenda_Entrada, " +
                      "        loEncomenda_Saida, " +
                      "        loDocumento_Entrada, " +
                      "        loDocumento_Saida, " +
                      "        loServico_Interno, " +
                      "        loServico_Externo, " +
                      "        loSeparados, " +
                      "        loNumero_Serie, " +
                      "        loMovimentou_Stock, " +
                      "        loIntegrado, " +
                      "        loComprado, " +
                      "        loGenerico, " +
                      "        nuLargura, " +
                      "        nuAltura, " +
                      "        moPreco_Unitario_Bruto, " +
                      "        moPreco_Unitario_Liquido, " +
                      "        moIva_Unitario_Valor, " +
                      "        moIva_Total_Valor, " +
                      "        moPreco_Total_Bruto, " +
                      "        moPreco_Total_Descontado, " +
                      "        moPreco_Total_Liquido, " +
                      "        nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , nuDesconto_Linha_Segundo_Percentagem " +
                      "    , nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , nuDesconto_Linha_Quarto_Percentagem " +
                      "    , nuDesconto_Linha_Quinto_Percentagem " +
                      "    , nuDesconto_Linha_Percentagem " +
                      "    , moDesconto_Linha_Unitario_Valor " +
                      "    , moDesconto_Linha_Total_Valor " +
                      "    , nuDesconto_Comercial_Percentagem " +
                      "    , moDesconto_Comercial_Unitario_Valor " +
                      "    , moDesconto_Comercial_Total_Valor " +
                      "    , moDesconto_Unitario_Valor " +
                      "    , moDesconto_Total_Valor " +
                      "    , nuDesconto_Percentagem" +
                      " , moPreco_Medio" +
                      " , inCentro" +
                      " , teDocumento_Tipo" +
                      " , inDocumento_Numero" +
                      " , inDocumento_Codigo" +
                      " , teGuia_Tipo" +
                      " , inGuia_Numero" +
                      " , inGuia_Codigo" +
                      " , inMotivo_Isencao" +
                      " , moPreco_Unitario_Descontado" +
                      " , teRequisicao" +
                      " , tePosicao" +
                      " , nuSeparados_Quantidade" +
                      " , teCompra_Tipo" +
                      " , inCompra_Numero" +
                      " , byCompras_Tipo" +
                      " , byIntegracao_Tipo" +
                      "   ) " +
                      "    OUTPUT INSERTED.inCodigo VALUES" +
                      "   (" +
                      "        @inEntidade, " +
                      "        @dhData, " +
                      "        @inNumero_Linha, " +
                      "        @teEncomenda_Tipo, " +
                      "        @inEncomenda_Numero, " +
                      "        @inArtigo, " +
                      "        @teArtigo_Codigo, " +
                      "        @teReferencia, " +
                      "        @teDescricao, " +
                      "        @byArmazem, " +
                      "        @teUnidade, " +
                      "        @nuQuantidade, " +
                      "        @nuIva_Taxa, " +
                      "        @teComplementar_Referencia, " +
                      "        @teComplementar_Marca, " +
                      "        @loStock, " +
                      "        @byOperador, " +
                      "        @dhData_Hora, " +
                      "        @teProcesso, " +
                      "        @byFilial, " +
                      "        @teReferencia_Fornecedor, " +
                      "        @dhData_Execucao, " +
                      "        @loEncomenda_Entrada, " +
                      "        @loEncomenda_Saida, " +
                      "        @loDocumento_Entrada, " +
                      "        @loDocumento_Saida, " +
                      "        @loServico_Interno, " +
                      "        @loServico_Externo, " +
                      "        @loSeparados, " +
                      "        @loNumero_Serie, " +
                      "        @loMovimentou_Stock, " +
                      "        @loIntegrado, " +
                      "        @loComprado, " +
                      "        @loGenerico, " +
                      "        @nuLargura, " +
                      "        @nuAltura, " +
                      "        @moPreco_Unitario_Bruto, " +
                      "        @moPreco_Unitario_Liquido, " +
                      "        @moIva_Unitario_Valor, " +
                      "        @moIva_Total_Valor, " +
                      "        @moPreco_Total_Bruto, " +
                      "        @moPreco_Total_Descontado, " +
                      "        @moPreco_Total_Liquido, " +
                      "        @nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , @nuDesconto_Linha_Segundo_Percentagem " +
                      "    , @nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , @nuDesconto_Linha_Quarto_Percentagem " +
                      "    , @nuDesconto_Linha_Quinto_Percentagem " +
                      "    , @nuDesconto_Linha_Percentagem " +
                      "    , @moDesconto_Linha_Unitario_Valor " +
                      "    , @moDesconto_Linha_Total_Valor " +
                      "    , @nuDesconto_Comercial_Percentagem " +
                      "    , @moDesconto_Comercial_Unitario_Valor " +
                      "    , @moDesconto_Comercial_Total_Valor " +
                      "    , @moDesconto_Unitario_Valor " +
                      "    , @moDesconto_Total_Valor " +
                      "    , @nuDesconto_Percentagem" +
                      " , @moPreco_Medio" +
                      " , @inCentro" +
                      " , @teDocumento_Tipo" +
                      " , @inDocumento_Numero" +
                      " , @inDocumento_Codigo" +
                      " , @teGuia_Tipo" +
                      " , @inGuia_Numero" +
                      " , @inGuia_Codigo" +
                      " , @inMotivo_Isencao" +
                      " , @moPreco_Unitario_Descontado" +
                      " , @teRequisicao" +
                      " , @tePosicao" +
                      " , @nuSeparados_Quantidade" +
                      " , @teCompra_Tipo" +
                      " , @inCompra_Numero" +
                      " , @byCompras_Tipo" +
                      " , @byIntegracao_Tipo" +
                      "   ) ";

                // The parameters match AdicionaLinha's except that @inCodigo is absent, because
                // the statement no longer refers to it.
                List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();

                lista.Add(new Connection.ParametrosSql("@inNumero_Linha", nuNumero_Linha));
                lista.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                lista.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                lista.Add(new Connection.ParametrosSql("@inEntidade", m.inEntidade));
                lista.Add(new Connection.ParametrosSql("@inEncomenda_Numero", m.inEncomenda_Numero));
                lista.Add(new Connection.ParametrosSql("@inArtigo", m.inArtigo));
                lista.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                lista.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", m.teEncomenda_Tipo));
                lista.Add(new Connection.ParametrosSql("@teArtigo_Codigo", m.teArtigo_Codigo));
                lista.Add(new Connection.ParametrosSql("@teReferencia", teReferencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Referencia", m.teComplementar_Referencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Marca", m.teComplementar_Marca));
                lista.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", m.teReferencia_Fornecedor));
                lista.Add(new Connection.ParametrosSql("@teProcesso", m.teProcesso));
                lista.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuIva_Taxa));
                lista.Add(new Connection.ParametrosSql("@nuQuantidade", m.nuQuantidade));
                lista.Add(new Connection.ParametrosSql("@nuAltura", m.nuAltura));
                lista.Add(new Connection.ParametrosSql("@nuLargura", m.nuLargura));
                lista.Add(new Connection.ParametrosSql("@byArmazem", m.byArmazem));
                lista.Add(new Connection.ParametrosSql("@byOperador", m.byOperador));
                lista.Add(new Connection.ParametrosSql("@byFilial", m.byFilial));
                lista.Add(new Connection.ParametrosSql("@dhData_Hora", m.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData", m.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData_Execucao", m.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", m.loEncomenda_Entrada));
                lista.Add(new Connection.ParametrosSql("@loStock", m.loStock));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Saida", m.loEncomenda_Saida));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Entrada", m.loDocumento_Entrada));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Saida", m.loDocumento_Saida));
                lista.Add(new Connection.ParametrosSql("@loServico_Interno", m.loServico_Interno));
                lista.Add(new Connection.ParametrosSql("@loServico_Externo", m.loServico_Externo));
                lista.Add(new Connection.ParametrosSql("@loSeparados", m.loSeparados));
                lista.Add(new Connection.ParametrosSql("@loNumero_Serie", m.loNumero_Serie));
                lista.Add(new Connection.ParametrosSql("@loMovimentou_Stock", m.loMovimentou_Stock));
                lista.Add(new Connection.ParametrosSql("@loIntegrado", m.loIntegrado));
                lista.Add(new Connection.ParametrosSql("@loComprado", m.loComprado));
                lista.Add(new Connection.ParametrosSql("@loGenerico", m.loGenerico));

                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", m.nuDesconto_Linha_Primeiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", m.nuDesconto_Linha_Segundo_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", m.nuDesconto_Linha_Terceiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", m.nuDesconto_Linha_Quarto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", m.nuDesconto_Linha_Quinto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", m.nuDesconto_Linha_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", m.moDesconto_Linha_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", m.moDesconto_Linha_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", m.nuDesconto_Comercial_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", m.moDesconto_Comercial_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", m.moDesconto_Comercial_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", m.moDesconto_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", m.moDesconto_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", m.nuDesconto_Percentagem));

                lista.Add(new Connection.ParametrosSql("@moPreco_Medio", m.moPreco_Medio));

                lista.Add(new Connection.ParametrosSql("@inCentro", m.inCentro));
                lista.Add(new Connection.ParametrosSql("@teDocumento_Tipo", m.teDocumento_Tipo));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Numero", m.inDocumento_Numero));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Codigo", m.inDocumento_Codigo));
                lista.Add(new Connection.ParametrosSql("@teGuia_Tipo", m.teGuia_Tipo));
                lista.Add(new Connection.ParametrosSql("@inGuia_Numero", m.inGuia_Numero));
                lista.Add(new Connection.ParametrosSql("@inGuia_Codigo", m.inGuia_Codigo));
                lista.Add(new Connection.ParametrosSql("@inMotivo_Isencao", m.inMotivo_Isencao));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", m.moPreco_Unitario_Descontado));
                lista.Add(new Connection.ParametrosSql("@teRequisicao", m.teRequisicao));
                lista.Add(new Connection.ParametrosSql("@tePosicao", m.tePosicao));
                lista.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", m.nuSeparados_Quantidade));
                lista.Add(new Connection.ParametrosSql("@teCompra_Tipo", m.teCompra_Tipo));
                lista.Add(new Connection.ParametrosSql("@inCompra_Numero", m.inCompra_Numero));
                lista.Add(new Connection.ParametrosSql("@byCompras_Tipo", m.byCompras_Tipo));
                lista.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", m.byIntegracao_Tipo));
                try
                {
                    // Reads the code produced by OUTPUT INSERTED.inCodigo. If the insert fails, no
                    // row is output and the exception path below records 0.
                    inCodigo = Convert.ToInt32(coneccao.GetRegistos(sql, lista).Tables[0].Rows[0].ItemArray[0]);
                    linhasIds.Add(inCodigo);
                }
                catch (Exception ex)
                {
                    // Same failure handling as AdicionaLinha: 0 keeps the result aligned with the
                    // input, and the loop moves on to the next model.
                    linhasIds.Add(0);
                    saiMensagem = ex.Message;
                }
            }
            // The null-handling procedure runs once for the whole table after the loop, and its
            // own error replaces any earlier message.
            if (trataNulos)
            {
                try
                {
                    // tratar em começos dos procedimentos antes da utilização dos campos a null
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Encomendas_Linhas'");
                }
                catch (Exception ex)
                {
                    saiMensagem = ex.Message;
                }
            }
            return linhasIds;
        }
        /// <summary>
        /// Alterar uma linha de documento de venda, usado nas alterações de quantidades e estado da linha
        /// </summary>
        /// <param name="modelo">Objecto com os campos que serão alterados, deverá carregar os campos carregados na consulta, para não retirar 
        /// a informação de campos que não são para alterar na bd</param>
        /// <param name="apagaSeQuantidadeZero">Quando a quantidade estiver a zero deverá efectuar a remoção desta linha</param>
        /// <param name="saiMensagem">OK ou mensagem de erro</param>
        /// <returns>True ou False de acordo se efectuou corretamente ou não a alteração dos dados na bd</returns>
        public bool AlteraLinha(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            // Touches at most the quantity and state of the row whose inCodigo is given, or
            // deletes that row. Every other column keeps its stored value, so the model only needs
            // inCodigo, nuQuantidade and inEstado to be correct.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            // Deletion needs both the flag and a quantity of exactly 0. With the flag off, a zero
            // quantity is simply written by the UPDATE, and with the flag on, a quantity such as
            // 0.5 is still updated.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                sb.Append("DELETE FROM tbVendas_Encomendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
                sb.Append("      SET");
                sb.Append("		     [nuQuantidade] = @nuQuantidade");
                sb.Append("		    ,[inEstado] = @inEstado");
                sb.Append("		WHERE inCodigo = @inCodigo");

                lista.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade));
                lista.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            }
            // Added on both branches because both the DELETE and the UPDATE filter on @inCodigo.
            // The code is passed as text, while the other parameters keep their own types.
            lista.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            // Any result of SetExecuta is not read. Unless it throws, the method returns true with
            // "OK", including when no row has that code.
            try
            {
                coneccao.SetExecuta(sb.ToString(), lista);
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
        /// Alterar os campos de encomenda de entrada e de saída de uma linha de documento de venda
        /// </summary>
        /// <param name="modelo">Objecto com os campos que serão alterados</param>
        /// <param name="saiMensagem">OK ou mensagem de erro</param>
        /// <returns>True ou False de acordo se efectuou corretamente ou não a alteração dos dados na bd</returns>
        public bool AlteraCamposStock(tbVendas_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {
            // Sets only the order-in and order-out flags of the row with the given inCodigo. Every
            // other property of the model is ignored.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
            sb.Append("      SET");
            sb.Append("		     [loEncomenda_Entrada] = @loEncomenda_Entrada");
            sb.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            sb.Append("		WHERE inCodigo = @inCodigo");

            lista.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            lista.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));


            lista.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            try
            {
                // The affected-row count is not examined, so a code that matches no row still
                // gives true and "OK".
                coneccao.SetExecuta(sb.ToString(), lista);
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
        /// Alterar todos os campos de uma linha de documento de venda
        /// </summary>
        /// <param name="modelo">Objecto com os campos que serão alterados, deverá carregar os campos carregados na consulta, para não retirar 
        /// a informação de campos que não são para alterar na bd</param>
        /// <param name="apagaSeQuantidadeZero">Quando a quantidade estiver a zero deverá efectuar a remoção desta linha</param>
        /// <param name="saiMensagem">OK ou mensagem de erro</param>
        /// <returns>True ou False de acordo se efectuou corretamente ou não a alteração dos dados na bd</returns>
        public bool AlteraLinhaZensazo(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            // Writes nearly every column of the row from the model, so any field the caller does
            // not mean to change must already hold the row's current value, or it is overwritten
            // with the model's default. inEstado is not in the SET list, so a state change still
            // needs AlteraLinha. inCodigo is used only to find the row.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            // The delete rule is the same as in AlteraLinha: with the flag set and a quantity of
            // exactly 0, a DELETE replaces the whole update and none of the field parameters are
            // added.
            if (apagaSeQuantidadeZero && modelo.nuQuantidade == 0)
            {
                sb.Append("DELETE FROM tbVendas_Encomendas_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // Every SET item needs its parameter in lista. The SET order and the Add order
                // differ, but the names pair them, so a new column must be added in both places.
                sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
                sb.Append("      SET");
                sb.Append("		     [inEntidade] = @inEntidade");
                sb.Append("		    ,[dhData] = @dhData");
                sb.Append("		    ,[inNumero_Linha] = @inNumero_Linha");
                sb.Append("		    ,[teEncomenda_Tipo] = @teEncomenda_Tipo");
                sb.Append("		    ,[inEncomenda_Numero] = @inEncomenda_Numero");
                sb.Append("		    ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                sb.Append("		    ,[loEncomenda_Saida] = @loEncomenda_Saida");
                sb.Append("		    ,[teDocumento_Tipo] = @teDocumento_Tipo");
                sb.Append("		    ,[inDocumento_Numero] = @inDocumento_Numero");
                sb.Append("		    ,[inDocumento_Codigo] = @inDocumento_Codigo");
                sb.Append("		    ,[loDocumento_Entrada] = @loDocumento_Entrada");
                sb.Append("		    ,[loDocumento_Saida] = @loDocumento_Saida");
                sb.Append("		    ,[teGuia_Tipo] = @teGuia_Tipo");
                sb.Append("		    ,[inGuia_Numero] = @inGuia_Numero");
                sb.Append("		    ,[inGuia_Codigo] = @inGuia_Codigo");
                sb.Append("		    ,[loGuia_Entrada] = @loGuia_Entrada");
                sb.Append("		    ,[loGuia_Saida] = @loGuia_Saida");
                sb.Append("		    ,[inArtigo] = @inArtigo");
                sb.Append("		    ,[teArtigo_Codigo] = @teArtigo_Codigo");
                sb.Append("		    ,[teReferencia] = @teReferencia");
                sb.Append("		    ,[teDescricao] = @teDescricao");
                sb.Append("		    ,[byArmazem] = @byArmazem");
                sb.Append("		    ,[teUnidade] = @teUnidade");
                sb.Append("		    ,[inViatura] = @inViatura");
                sb.Append("		    ,[moPreco_Medio] = @moPreco_Medio");
                sb.Append("		    ,[moPreco_Unitario_Bruto] = @moPreco_Unitario_Bruto");
                sb.Append("		    ,[moPreco_Unitario_Descontado] = @moPreco_Unitario_Descontado");
                sb.Append("		    ,[moPreco_Unitario_Liquido] = @moPreco_Unitario_Liquido");
                sb.Append("		    ,[nuQuantidade] = @nuQuantidade");
                sb.Append("		    ,[nuLargura] = @nuLargura");
                sb.Append("		    ,[nuAltura] = @nuAltura");
                sb.Append("		    ,[nuDesconto_Linha_Primeiro_Percentagem] = @nuDesconto_Linha_Primeiro_Percentagem");
                sb.Append("		    ,[nuDesconto_Linha_Segundo_Percentagem] = @nuDesconto_Linha_Segundo_Percentagem");
                sb.Append("		    ,[nuDesconto_Linha_Terceiro_Percentagem] = @nuDesconto_Linha_Terceiro_Percentagem");
                sb.Append("		    ,[nuDesconto_Linha_Quarto_Percentagem] = @nuDesconto_Linha_Quarto_Percentagem");
                sb.Append("		    ,[nuDesconto_Linha_Quinto_Percentagem] = @nuDesconto_Linha_Quinto_Percentagem");
                sb.Append("		    ,[nuDesconto_Linha_Percentagem] = @nuDesconto_Linha_Percentagem");
                sb.Append("		    ,[moDesconto_Linha_Unitario_Valor] = @moDesconto_Linha_Unitario_Valor");
                sb.Append("		    ,[moDesconto_Linha_Total_Valor] = @moDesconto_Linha_Total_Valor");
                sb.Append("		    ,[nuDesconto_Comercial_Percentagem] = @nuDesconto_Comercial_Percentagem");
                sb.Append("		    ,[moDesconto_Comercial_Unitario_Valor] = @moDesconto_Comercial_Unitario_Valor");
                sb.Append("		    ,[moDesconto_Comercial_Total_Valor] = @moDesconto_Comercial_Total_Valor");
                sb.Append("		    ,[moDesconto_Unitario_Valor] = @moDesconto_Unitario_Valor");
                sb.Append("		    ,[moDesconto_Total_Valor] = @moDesconto_Total_Valor");
                sb.Append("		    ,[nuDesconto_Percentagem] = @nuDesconto_Percentagem");
                sb.Append("		    ,[nuIva_Taxa] = @nuIva_Taxa");
                sb.Append("		    ,[moIva_Unitario_Valor] = @moIva_Unitario_Valor");
                sb.Append("		    ,[moIva_Total_Valor] = @moIva_Total_Valor");
                sb.Append("		    ,[moPreco_Total_Bruto] = @moPreco_Total_Bruto");
                sb.Append("		    ,[moPreco_Total_Descontado] = @moPreco_Total_Descontado");
                sb.Append("		    ,[moPreco_Total_Liquido] = @moPreco_Total_Liquido");
                sb.Append("		    ,[teComplementar_Referencia] = @teComplementar_Referencia");
                sb.Append("		    ,[teComplementar_Marca] = @teComplementar_Marca");
                sb.Append("		    ,[teComplementar_Serie] = @teComplementar_Serie");
                sb.Append("		    ,[loServico_Interno] = @loServico_Interno");
                sb.Append("		    ,[loServico_Externo] = @loServico_Externo");
                sb.Append("		    ,[loStock] = @loStock");
                sb.Append("		    ,[loNumero_Serie] = @loNumero_Serie");
                sb.Append("		    ,[tePosicao] = @tePosicao");
                sb.Append("		    ,[loMovimentou_Stock] = @loMovimentou_Stock");
                sb.Append("		    ,[loIntegrado] = @loIntegrado");
                sb.Append("		    ,[byIntegracao_Tipo] = @byIntegracao_Tipo");
                sb.Append("		    ,[byPosto_Integrador] = @byPosto_Integrador");
                sb.Append("		    ,[loComprado] = @loComprado");
                sb.Append("		    ,[loGenerico] = @loGenerico");
                sb.Append("		    ,[moCompra_Preco] = @moCompra_Preco");
                sb.Append("		    ,[nuCompra_Desconto] = @nuCompra_Desconto");
                sb.Append("		    ,[inCompra_Fornecedor] = @inCompra_Fornecedor");
                sb.Append("		    ,[teCompra_Tipo] = @teCompra_Tipo");
                sb.Append("		    ,[inCompra_Numero] = @inCompra_Numero");
                sb.Append("		    ,[inCompras_Codigo] = @inCompras_Codigo");
                sb.Append("		    ,[byCompras_Tipo] = @byCompras_Tipo");
                sb.Append("		    ,[byOperador] = @byOperador");
                sb.Append("		    ,[dhData_Hora] = @dhData_Hora");
                sb.Append("		    ,[teRequisicao] = @teRequisicao");
                sb.Append("		    ,[teProcesso] = @teProcesso");
                sb.Append("		    ,[byFilial] = @byFilial");
                sb.Append("		    ,[byVendedor] = @byVendedor");
                sb.Append("		    ,[teReferencia_Fornecedor] = @teReferencia_Fornecedor");
                sb.Append("		    ,[loRequisitar] = @loRequisitar");
                sb.Append("		    ,[dhData_Execucao] = @dhData_Execucao");
                sb.Append("		    ,[inProduzido] = @inProduzido");
                sb.Append("		    ,[loProducao] = @loProducao");
                sb.Append("		    ,[inEquivalencia_Externa] = @inEquivalencia_Externa");
                sb.Append("		    ,[loAcumulacao] = @loAcumulacao");
                sb.Append("		    ,[moRetencao] = @moRetencao");
                sb.Append("		    ,[nuRetencao_Taxa] = @nuRetencao_Taxa");
                sb.Append("		    ,[inFuncionario] = @inFuncionario");
                sb.Append("		    ,[teTempos] = @teTempos");
                sb.Append("		    ,[nuTempo] = @nuTempo");
                sb.Append("		    ,[inCentro] = @inCentro");
                sb.Append("		    ,[moPreco_Unitario_Bruto_Com_Iva] = @moPreco_Unitario_Bruto_Com_Iva");
                sb.Append("		    ,[moPreco_Total_Descontado_Com_Iva] = @moPreco_Total_Descontado_Com_Iva");
                sb.Append("		    ,[moPreco_Unitario_Bruto_Real] = @moPreco_Unitario_Bruto_Real");
                sb.Append("		    ,[moPreco_Unitario_Bruto_Unico] = @moPreco_Unitario_Bruto_Unico");
                sb.Append("		    ,[loSeparados] = @loSeparados");
                sb.Append("		    ,[loEnviado] = @loEnviado");
                sb.Append("		    ,[inMotivo_Isencao] = @inMotivo_Isencao");
                sb.Append("		    ,[nuSeparados_Quantidade] = @nuSeparados_Quantidade");
                sb.Append("		WHERE inCodigo = @inCodigo");

                lista.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
                // Dates use the same text pattern as the inserts, so any seconds fraction on the
                // model is lost when the row is rewritten.
                lista.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                lista.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                lista.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", modelo.teEncomenda_Tipo));
                lista.Add(new Connection.ParametrosSql("@inEncomenda_Numero", modelo.inEncomenda_Numero));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
                lista.Add(new Connection.ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                lista.Add(new Connection.ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
                lista.Add(new Connection.ParametrosSql("@inGuia_Codigo", modelo.inGuia_Codigo));
                lista.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
                lista.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
                lista.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
                lista.Add(new Connection.ParametrosSql("@teArtigo_Codigo", modelo.teArtigo_Codigo));
                lista.Add(new Connection.ParametrosSql("@teReferencia", modelo.teReferencia));
                lista.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
                lista.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
                lista.Add(new Connection.ParametrosSql("@teUnidade", modelo.teUnidade));
                lista.Add(new Connection.ParametrosSql("@inViatura", modelo.inViatura));
                lista.Add(new Connection.ParametrosSql("@moPreco_Medio", modelo.moPreco_Medio));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", modelo.moPreco_Unitario_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", modelo.moPreco_Unitario_Descontado));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", modelo.moPreco_Unitario_Liquido));
                lista.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade));
                lista.Add(new Connection.ParametrosSql("@nuLargura", modelo.nuLargura));
                lista.Add(new Connection.ParametrosSql("@nuAltura", modelo.nuAltura));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", modelo.nuDesconto_Linha_Primeiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", modelo.nuDesconto_Linha_Segundo_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", modelo.nuDesconto_Linha_Terceiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", modelo.nuDesconto_Linha_Quarto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", modelo.nuDesconto_Linha_Quinto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", modelo.nuDesconto_Linha_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", modelo.moDesconto_Linha_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", modelo.moDesconto_Linha_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", modelo.nuDesconto_Comercial_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", modelo.moDesconto_Comercial_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", modelo.moDesconto_Comercial_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", modelo.moDesconto_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", modelo.moDesconto_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", modelo.nuDesconto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuIva_Taxa", modelo.nuIva_Taxa));
                lista.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", modelo.moIva_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moIva_Total_Valor", modelo.moIva_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", modelo.moPreco_Total_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", modelo.moPreco_Total_Descontado));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", modelo.moPreco_Total_Liquido));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Referencia", modelo.teComplementar_Referencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Marca", modelo.teComplementar_Marca));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Serie", modelo.teComplementar_Serie));
                lista.Add(new Connection.ParametrosSql("@loServico_Interno", modelo.loServico_Interno));
                lista.Add(new Connection.ParametrosSql("@loServico_Externo", modelo.loServico_Externo));
                lista.Add(new Connection.ParametrosSql("@loStock", modelo.loStock));
                lista.Add(new Connection.ParametrosSql("@loNumero_Serie", modelo.loNumero_Serie));
                lista.Add(new Connection.ParametrosSql("@tePosicao", modelo.tePosicao));
                lista.Add(new Connection.ParametrosSql("@loMovimentou_Stock", modelo.loMovimentou_Stock));
                lista.Add(new Connection.ParametrosSql("@loIntegrado", modelo.loIntegrado));
                lista.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", modelo.byIntegracao_Tipo));
                lista.Add(new Connection.ParametrosSql("@byPosto_Integrador", modelo.byPosto_Integrador));
                lista.Add(new Connection.ParametrosSql("@loComprado", modelo.loComprado));
                lista.Add(new Connection.ParametrosSql("@loGenerico", modelo.loGenerico));
                lista.Add(new Connection.ParametrosSql("@moCompra_Preco", modelo.moCompra_Preco));
                lista.Add(new Connection.ParametrosSql("@nuCompra_Desconto", modelo.nuCompra_Desconto));
                lista.Add(new Connection.ParametrosSql("@inCompra_Fornecedor", modelo.inCompra_Fornecedor));
                lista.Add(new Connection.ParametrosSql("@teCompra_Tipo", modelo.teCompra_Tipo));
                lista.Add(new Connection.ParametrosSql("@inCompra_Numero", modelo.inCompra_Numero));
                lista.Add(new Connection.ParametrosSql("@inCompras_Codigo", modelo.inCompras_Codigo));
                lista.Add(new Connection.ParametrosSql("@byCompras_Tipo", modelo.byCompras_Tipo));
                lista.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
                lista.Add(new Connection.ParametrosSql("@dhData_Hora", modelo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
                lista.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
                lista.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
                lista.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
                lista.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", modelo.teReferencia_Fornecedor));
                lista.Add(new Connection.ParametrosSql("@loRequisitar", modelo.loRequisitar));
                lista.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido));
                lista.Add(new Connection.ParametrosSql("@loProducao", modelo.loProducao));
                lista.Add(new Connection.ParametrosSql("@inEquivalencia_Externa", modelo.inEquivalencia_Externa));
                lista.Add(new Connection.ParametrosSql("@loAcumulacao", modelo.loAcumulacao));
                lista.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
                lista.Add(new Connection.ParametrosSql("@nuRetencao_Taxa", modelo.nuRetencao_Taxa));
                lista.Add(new Connection.ParametrosSql("@inFuncionario", modelo.inFuncionario));
                lista.Add(new Connection.ParametrosSql("@teTempos", modelo.teTempos));
                lista.Add(new Connection.ParametrosSql("@nuTempo", modelo.nuTempo));
                lista.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", modelo.moPreco_Unitario_Bruto_Com_Iva));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", modelo.moPreco_Total_Descontado_Com_Iva));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Real", modelo.moPreco_Unitario_Bruto_Real));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Unico", modelo.moPreco_Unitario_Bruto_Unico));
                lista.Add(new Connection.ParametrosSql("@loSeparados", modelo.loSeparados));
                lista.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
                lista.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
                lista.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", modelo.nuSeparados_Quantidade));
                // Added after the other fields but still consumed by [inDocumento_Codigo] in the
                // SET clause. The position in the list has no effect.
                lista.Add(new Connection.ParametrosSql("@inDocumento_Codigo", modelo.inDocumento_Codigo));
            }
            // Added on both branches because the DELETE and the UPDATE both filter on @inCodigo.
            lista.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            try
            {
                coneccao.SetExecuta(sb.ToString(), lista);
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
        /// Devolve uma lista de modelos de linhas de encomenda de venda
        /// </summary>
        /// <param name="inCodigo">Código da linha de encomenda de venda</param>
        /// <param name="inEncomenda_Numero">Número da encomenda</param>
        /// <param name="teEncomenda_Tipo">Tipo de encomenda</param>
        /// <param name="teReferencia">Referência da linha de encomenda LIKE '%@teReferencia%'</param>
        /// <param name="teDescricao">Descrição da linha de encomenda LIKE '%@teDescricao%'</param>
        /// <param name="inEntidade">Código da entidade</param>
        /// <param name="ficheiro">Ficheiro que contém o código SQL</param>
        /// <returns>Lista de modelo de linhas de encomenda de venda</returns>
        public List<tbVendas_Encomendas_Linhas_Model> DevolveRegistos(int inCodigo, int inEncomenda_Numero, string teEncomenda_Tipo,
            string teReferencia, string teDescricao, int inEntidade, string ficheiro)
        {
            // Each filter argument either replaces its token in the template with an AND clause or
            // erases the token. Numbers of 0 or less and null or empty strings mean "no filter".
            // The loaded SQL is valid only if each token sits where an AND clause may follow, and
            // every token left unreplaced is passed to the database as written.
            string qWHERE = "";
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);
            if (inCodigo > 0)
            {
                qWHERE += " AND tbVendas_Encomendas_Linhas.inCodigo = @inCodigo";
                // string.Replace does not rescan its own output, so the clause's @inCodigo
                // survives as a parameter to bind. Given a template "WHERE 1=1 @inCodigo" and a
                // code of 125, the result is "WHERE 1=1 AND tbVendas_Encomendas_Linhas.inCodigo =
                // @inCodigo", with 125 bound as text.
                query = query.Replace("@inCodigo", qWHERE);
                lista.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else { query = query.Replace("@inCodigo", ""); }
            if (inEncomenda_Numero > 0)
            {
                qWHERE = " AND tbVendas_Encomendas_Linhas.inEncomenda_Numero = @inEncomenda_Numero";
                // The order number filter works the same way: a positive number turns its token
                // into an equality clause with a bound value, and 0 or less removes the token, so
                // all orders match.
                query = query.Replace("@inEncomenda_Numero", qWHERE);
                lista.Add(new Connection.ParametrosSql("inEncomenda_Numero", inEncomenda_Numero.ToString()));
            }
            else { query = query.Replace("@inEncomenda_Numero", ""); }
            if (!String.IsNullOrEmpty(teEncomenda_Tipo))
            {
                // The order type is compared for equality only when it is non-empty. An empty
                // string cannot be used to select lines whose type is empty, because it removes
                // the filter instead.
                qWHERE = " AND tbVendas_Encomendas_Linhas.teEncomenda_Tipo=@teEncomenda_Tipo";
                query = query.Replace("@teEncomenda_Tipo", qWHERE);
                lista.Add(new Connection.ParametrosSql("teEncomenda_Tipo", teEncomenda_Tipo));
            }
            else { query = query.Replace("@teEncomenda_Tipo", ""); }
            if (!String.IsNullOrEmpty(teReferencia))
            {
                // LIKE '%'+@teReferencia+'%' matches the value anywhere in the column, so "ABC"
                // finds "XABCY". Since the value goes inside LIKE, a % or _ typed by the caller
                // also acts as a wildcard.
                qWHERE = " AND tbVendas_Encomendas_Linhas.teReferencia LIKE'%'+@teReferencia+'%' ";
                query = query.Replace("@teReferencia", qWHERE);
                lista.Add(new Connection.ParametrosSql("teReferencia", teReferencia));
            }
            else { query = query.Replace("@teReferencia", ""); }
            if (!String.IsNullOrEmpty(teDescricao))
            {
                // Description search works the same way: a substring match anywhere in
                // teDescricao, with % and _ in the value acting as wildcards.
                qWHERE = " AND tbVendas_Encomendas_Linhas.teDescricao LIKE'%'+@teDescricao+'%' ";
                query = query.Replace("@teDescricao", qWHERE);
                lista.Add(new Connection.ParametrosSql("teDescricao", teDescricao));
            }
            else
            {
                query = query.Replace("@teDescricao", "");
            }
            if (inEntidade > 0)
            {
                qWHERE += " AND tbVendas_Encomendas_Linhas.inEntidade = @inEntidade";
                query = query.Replace("@inEntidade", qWHERE);
                lista.Add(new Connection.ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else { query = query.Replace("@inEntidade", ""); }


            // Every row of the first result table is passed to the model's DataRow constructor, so
            // the column names the template selects decide what the models contain. An empty
            // result gives an empty list.
            return coneccao.GetRegistos(query, lista).Tables[0].AsEnumerable().Select(tabela => { return new tbVendas_Encomendas_Linhas_Model(tabela); }).ToList();
        }
        /// <summary>
        /// Retorna as linhas onde o número do processo é filtrado pela matrícula
        /// </summary>
        /// <param name="inEncomenda_Numero">Número da encomenda</param>
        /// <param name="teEncomenda_Tipo">Tipo de encomenda</param>
        /// <param name="matricula">Matrícula</param>
        /// <returns>Linhas de encomendas filtradas pelo número de processo sem hfens igual à matricula</returns>
        public List<tbVendas_Encomendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inEncomenda_Numero, string teEncomenda_Tipo, string matricula)
        {
            // ISNULL turns null values in these five columns into 0 or "" before they reach the
            // simple model. The plate match removes hyphens on both sides, so a stored teProcesso
            // of "12-AB-34" and a matricula of "12AB34" or "12-AB-34" both compare as "12AB34".
            // NOLOCK reads without waiting for writers' locks, which can include rows not yet
            // committed.
            string query = "SELECT     ISNULL(tbVendas_Encomendas_Linhas.inNumero_Linha, 0) inNumero_Linha," +
                "    ISNULL(tbVendas_Encomendas_Linhas.inArtigo, 0) inArtigo," +
                "    ISNULL(tbVendas_Encomendas_Linhas.teReferencia, '') teReferencia," +
                "    ISNULL(tbVendas_Encomendas_Linhas.teDescricao, '') teDescricao," +
                "    ISNULL(tbVendas_Encomendas_Linhas.nuQuantidade, 0) nuQuantidade " +
                "FROM tbVendas_Encomendas_Linhas (nolock) " +
                "WHERE tbVendas_Encomendas_Linhas.teEncomenda_Tipo=@teEncomenda_Tipo " +
                "AND tbVendas_Encomendas_Linhas.inEncomenda_Numero=@inEncomenda_Numero " +
                "AND REPLACE(tbVendas_Encomendas_Linhas.teProcesso, '-', '')=@matricula";
            // A null order type is sent as "", which matches only lines stored with an empty type.
            // matricula has no null check before Replace, so a null value throws a
            // NullReferenceException.
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("teEncomenda_Tipo", teEncomenda_Tipo ?? ""),
                new Connection.ParametrosSql("inEncomenda_Numero", inEncomenda_Numero),
                new Connection.ParametrosSql("matricula", matricula.Replace("-", ""))
            };
            return coneccao.GetRegistos(query, lista).Tables[0].AsEnumerable().Select(tabela => { return new tbVendas_Encomendas_Linhas_Simples_Model(tabela); }).ToList();
        }
        /// <summary>
        /// Uses the same numbering, price branch and locked MAX+1 insert batch as AdicionaLinha,
        /// with two differences. Description and reference are never filled from tbArtigos. The
        /// insert stops at moPreco_Unitario_Descontado and leaves out the seven columns from
        /// teRequisicao to byIntegracao_Tipo, so those fields on the model are ignored.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Encomendas_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            List<int> linhasIds = new List<int>();
            string sql = string.Empty;
            // As in AdicionaLinha, the value passed as @inCodigo is replaced inside the batch.
            // Only the code read back is kept here.
            int inCodigo = 0;
            decimal moPreco_Unitario_Bruto = 0;
            int nuIva_Taxa = 0;
            int nuNumero_Linha = 0;
            string teUnidade = "";
            string teDescricao = "";
            string teReferencia = "";
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal moPreco_Total_Bruto = 0;
            decimal moPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;
            // Stays "OK" only when every batch and the optional procedure call succeed. Otherwise
            // it holds the last error text.
            saiMensagem = "OK";
            foreach (tbVendas_Encomendas_Linhas_Model m in modelo)
            {
                // calculo do numero da linha do documento
                nuNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Encomendas_Linhas WHERE inEncomenda_Numero = @inEncomenda_Numero AND teEncomenda_Tipo = @teEncomenda_Tipo",
                    new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("inEncomenda_Numero", m.inEncomenda_Numero), new Connection.ParametrosSql("teEncomenda_Tipo", m.teEncomenda_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);
                // The text fields are copied even for real article codes, so an empty description
                // or reference stays empty in the row.
                teDescricao = m.teDescricao;
                teReferencia = m.teReferencia;
                // With nmCalculaPrecos set, the same three tbArtigos lookups run for any code
                // except -2. A code with no article row, or an article with no matching tbIva row,
                // throws out of the method before the try block.
                if (m.nmCalculaPrecos && m.inArtigo != -2)
                {
                    moPreco_Unitario_Bruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    nuIva_Taxa = int.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + m.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();
                    // The arithmetic is the same as in AdicionaLinha. Price 2.00, quantity 5 and
                    // rate 13 give VAT total 1.30, unit VAT 0.26, gross and discounted totals
                    // 10.00, and net total 11.30.
                    moIva_Total_Valor = (moPreco_Unitario_Bruto * (decimal)m.nuQuantidade) * ((decimal)nuIva_Taxa / 100);
                    moIva_Unitario_Valor = (moPreco_Unitario_Bruto) * ((decimal)nuIva_Taxa / 100);
                    moPreco_Total_Bruto = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    moPreco_Total_Descontado = moPreco_Unitario_Bruto * (decimal)m.nuQuantidade;
                    moPreco_Total_Liquido = moPreco_Total_Descontado * ((decimal)nuIva_Taxa / 100 + 1);
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;
                }
                else
                {
                    moPreco_Unitario_Bruto = (decimal)m.moPreco_Unitario_Bruto;
                    nuIva_Taxa = (int)m.nuIva_Taxa;
                    teUnidade = m.teUnidade;
                    moIva_Total_Valor = m.moIva_Total_Valor;
                    moIva_Unitario_Valor = m.moIva_Unitario_Valor;
                    moPreco_Total_Bruto = m.moPreco_Total_Bruto;
                    moPreco_Total_Descontado = m.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = m.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido = m.moPreco_Unitario_Liquido;

                }

                // The column list is shorter than AdicionaLinha's, ending at
                // moPreco_Unitario_Descontado. Columns for requisition, position, separated
                // quantity, purchase and integration type are not written and take the table's
                // defaults.
                sql = " INSERT INTO tbVendas_Encomendas_Linhas " +
                      "   (" +
                      "        inCodigo, " +
                      "        inEntidade, " +
                      "        dhData, " +
                      "        inNumero_Linha, " +
                      "        teEncomenda_Tipo, " +
                      "        inEncomenda_Numero, " +
                      "        inArtigo, " +
                      "        teArtigo_Codigo, " +
                      "        teReferencia, " +
                      "        teDescricao, " +
                      "        byArmazem, " +
                      "        teUnidade, " +
                      "        nuQuantidade, " +
                      "        nuIva_Taxa, " +
                      "        teComplementar_Referencia, " +
                      "        teComplementar_Marca, " +
                      "        loStock, " +
                      "        byOperador, " +
                      "        dhData_Hora, " +
                      "        teProcesso, " +
                      "        byFilial, " +
                      "        teReferencia_Fornecedor, " +
                      "        dhData_Execucao, " +
                      "        loEncomenda_Entrada, " +
                      "        loEncomenda_Saida, " +
                      "        loDocumento_Entrada, " +
                      "        loDocumento_Saida, " +
                      "        loServico_Interno, " +
                      "        loServico_Externo, " +
                      "        loSeparados, " +
                      "        loNumero_Serie, " +
                      "        loMovimentou_Stock, " +
                      "        loIntegrado, " +
                      "        loComprado, " +
                      "        loGenerico, " +
                      "        nuLargura, " +
                      "        nuAltura, " +
                      "        moPreco_Unitario_Bruto, " +
                      "        moPreco_Unitario_Liquido, " +
                      "        moIva_Unitario_Valor, " +
                      "        moIva_Total_Valor, " +
                      "        moPreco_Total_Bruto, " +
                      "        moPreco_Total_Descontado, " +
                      "        moPreco_Total_Liquido, " +
                      "        nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , nuDesconto_Linha_Segundo_Percentagem " +
                      "    , nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , nuDesconto_Linha_Quarto_Percentagem " +
                      "    , nuDesconto_Linha_Quinto_Percentagem " +
                      "    , nuDesconto_Linha_Percentagem " +
                      "    , moDesconto_Linha_Unitario_Valor " +
                      "    , moDesconto_Linha_Total_Valor " +
                      "    , nuDesconto_Comercial_Percentagem " +
                      "    , moDesconto_Comercial_Unitario_Valor " +
                      "    , moDesconto_Comercial_Total_Valor " +
                      "    , moDesconto_Unitario_Valor " +
                      "    , moDesconto_Total_Valor " +
                      "    , nuDesconto_Percentagem" +
                      " , moPreco_Medio" +
                      " , inCentro" +
                      " , teDocumento_Tipo" +
                      " , inDocumento_Numero" +
                      " , inDocumento_Codigo" +
                      " , teGuia_Tipo" +
                      " , inGuia_Numero" +
                      " , inGuia_Codigo" +
                      " , inMotivo_Isencao" +
                      " , moPreco_Unitario_Descontado" +
                      "   ) " +
                      "    VALUES" +
                      "   (" +
                      "        @inCodigo, " +
                      "        @inEntidade, " +
                      "        @dhData, " +
                      "        @inNumero_Linha, " +
                      "        @teEncomenda_Tipo, " +
                      "        @inEncomenda_Numero, " +
                      "        @inArtigo, " +
                      "        @teArtigo_Codigo, " +
                      "        @teReferencia, " +
                      "        @teDescricao, " +
                      "        @byArmazem, " +
                      "        @teUnidade, " +
                      "        @nuQuantidade, " +
                      "        @nuIva_Taxa, " +
                      "        @teComplementar_Referencia, " +
                      "        @teComplementar_Marca, " +
                      "        @loStock, " +
                      "        @byOperador, " +
                      "        @dhData_Hora, " +
                      "        @teProcesso, " +
                      "        @byFilial, " +
                      "        @teReferencia_Fornecedor, " +
                      "        @dhData_Execucao, " +
                      "        @loEncomenda_Entrada, " +
                      "        @loEncomenda_Saida, " +
                      "        @loDocumento_Entrada, " +
                      "        @loDocumento_Saida, " +
                      "        @loServico_Interno, " +
                      "        @loServico_Externo, " +
                      "        @loSeparados, " +
                      "        @loNumero_Serie, " +
                      "        @loMovimentou_Stock, " +
                      "        @loIntegrado, " +
                      "        @loComprado, " +
                      "        @loGenerico, " +
                      "        @nuLargura, " +
                      "        @nuAltura, " +
                      "        @moPreco_Unitario_Bruto, " +
                      "        @moPreco_Unitario_Liquido, " +
                      "        @moIva_Unitario_Valor, " +
                      "        @moIva_Total_Valor, " +
                      "        @moPreco_Total_Bruto, " +
                      "        @moPreco_Total_Descontado, " +
                      "        @moPreco_Total_Liquido, " +
                      "        @nuDesconto_Linha_Primeiro_Percentagem " +
                      "    , @nuDesconto_Linha_Segundo_Percentagem " +
                      "    , @nuDesconto_Linha_Terceiro_Percentagem " +
                      "    , @nuDesconto_Linha_Quarto_Percentagem " +
                      "    , @nuDesconto_Linha_Quinto_Percentagem " +
                      "    , @nuDesconto_Linha_Percentagem " +
                      "    , @moDesconto_Linha_Unitario_Valor " +
                      "    , @moDesconto_Linha_Total_Valor " +
                      "    , @nuDesconto_Comercial_Percentagem " +
                      "    , @moDesconto_Comercial_Unitario_Valor " +
                      "    , @moDesconto_Comercial_Total_Valor " +
                      "    , @moDesconto_Unitario_Valor " +
                      "    , @moDesconto_Total_Valor " +
                      "    , @nuDesconto_Percentagem" +
                      " , @moPreco_Medio" +
                      " , @inCentro" +
                      " , @teDocumento_Tipo" +
                      " , @inDocumento_Numero" +
                      " , @inDocumento_Codigo" +
                      " , @teGuia_Tipo" +
                      " , @inGuia_Numero" +
                      " , @inGuia_Codigo" +
                      " , @inMotivo_Isencao" +
                      " , @moPreco_Unitario_Descontado" +
                      "   ) ";
                // The code is chosen under the same UPDLOCK and HOLDLOCK transaction as in
                // AdicionaLinha: 2 on an empty table, otherwise the highest code plus one,
                // returned by the closing SELECT.
                sql = "SET XACT_ABORT ON; BEGIN TRAN; SELECT @inCodigo = ISNULL(MAX(inCodigo),1)+1 FROM tbVendas_Encomendas_Linhas WITH (UPDLOCK, HOLDLOCK); " + sql + "; COMMIT TRAN; SELECT @inCodigo";

                List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
                // This parameter exists only because the batch assigns @inCodigo. Its value is
                // overwritten before the INSERT runs.
                lista.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));

                lista.Add(new Connection.ParametrosSql("@inNumero_Linha", nuNumero_Linha));
                lista.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                lista.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado));
                lista.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                lista.Add(new Connection.ParametrosSql("@inEntidade", m.inEntidade));
                lista.Add(new Connection.ParametrosSql("@inEncomenda_Numero", m.inEncomenda_Numero));
                lista.Add(new Connection.ParametrosSql("@inArtigo", m.inArtigo));
                lista.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                lista.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", m.teEncomenda_Tipo));
                lista.Add(new Connection.ParametrosSql("@teArtigo_Codigo", m.teArtigo_Codigo));
                lista.Add(new Connection.ParametrosSql("@teReferencia", teReferencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Referencia", m.teComplementar_Referencia));
                lista.Add(new Connection.ParametrosSql("@teComplementar_Marca", m.teComplementar_Marca));
                lista.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", m.teReferencia_Fornecedor));
                lista.Add(new Connection.ParametrosSql("@teProcesso", m.teProcesso));
                lista.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuIva_Taxa));
                lista.Add(new Connection.ParametrosSql("@nuQuantidade", m.nuQuantidade));
                lista.Add(new Connection.ParametrosSql("@nuAltura", m.nuAltura));
                lista.Add(new Connection.ParametrosSql("@nuLargura", m.nuLargura));
                lista.Add(new Connection.ParametrosSql("@byArmazem", m.byArmazem));
                lista.Add(new Connection.ParametrosSql("@byOperador", m.byOperador));
                lista.Add(new Connection.ParametrosSql("@byFilial", m.byFilial));
                lista.Add(new Connection.ParametrosSql("@dhData_Hora", m.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData", m.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@dhData_Execucao", m.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", m.loEncomenda_Entrada));
                lista.Add(new Connection.ParametrosSql("@loStock", m.loStock));
                lista.Add(new Connection.ParametrosSql("@loEncomenda_Saida", m.loEncomenda_Saida));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Entrada", m.loDocumento_Entrada));
                lista.Add(new Connection.ParametrosSql("@loDocumento_Saida", m.loDocumento_Saida));
                lista.Add(new Connection.ParametrosSql("@loServico_Interno", m.loServico_Interno));
                lista.Add(new Connection.ParametrosSql("@loServico_Externo", m.loServico_Externo));
                lista.Add(new Connection.ParametrosSql("@loSeparados", m.loSeparados));
                lista.Add(new Connection.ParametrosSql("@loNumero_Serie", m.loNumero_Serie));
                lista.Add(new Connection.ParametrosSql("@loMovimentou_Stock", m.loMovimentou_Stock));
                lista.Add(new Connection.ParametrosSql("@loIntegrado", m.loIntegrado));
                lista.Add(new Connection.ParametrosSql("@loComprado", m.loComprado));
                lista.Add(new Connection.ParametrosSql("@loGenerico", m.loGenerico));

                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", m.nuDesconto_Linha_Primeiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", m.nuDesconto_Linha_Segundo_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", m.nuDesconto_Linha_Terceiro_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", m.nuDesconto_Linha_Quarto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", m.nuDesconto_Linha_Quinto_Percentagem));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", m.nuDesconto_Linha_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", m.moDesconto_Linha_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", m.moDesconto_Linha_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", m.nuDesconto_Comercial_Percentagem));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", m.moDesconto_Comercial_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", m.moDesconto_Comercial_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", m.moDesconto_Unitario_Valor));
                lista.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", m.moDesconto_Total_Valor));
                lista.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", m.nuDesconto_Percentagem));

                lista.Add(new Connection.ParametrosSql("@moPreco_Medio", m.moPreco_Medio));

                lista.Add(new Connection.ParametrosSql("@inCentro", m.inCentro));
                lista.Add(new Connection.ParametrosSql("@teDocumento_Tipo", m.teDocumento_Tipo));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Numero", m.inDocumento_Numero));
                lista.Add(new Connection.ParametrosSql("@inDocumento_Codigo", m.inDocumento_Codigo));
                lista.Add(new Connection.ParametrosSql("@teGuia_Tipo", m.teGuia_Tipo));
                lista.Add(new Connection.ParametrosSql("@inGuia_Numero", m.inGuia_Numero));
                lista.Add(new Connection.ParametrosSql("@inGuia_Codigo", m.inGuia_Codigo));
                lista.Add(new Connection.ParametrosSql("@inMotivo_Isencao", m.inMotivo_Isencao));
                // This is the last parameter because the shorter INSERT uses nothing beyond
                // moPreco_Unitario_Descontado. Adding a column to the SQL needs a matching entry
                // here.
                lista.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", m.moPreco_Unitario_Descontado));
                try
                {
                    // The chosen code is the first cell of the first table, and it is appended
                    // only after the conversion succeeds.
                    inCodigo = Convert.ToInt32(coneccao.GetRegistos(sql, lista).Tables[0].Rows[0].ItemArray[0]);
                    linhasIds.Add(inCodigo);
                }
                catch (Exception ex)
                {
                    // A failed batch records 0 and its message, then processing moves on to the
                    // next model.
                    linhasIds.Add(0);
                    saiMensagem = ex.Message;
                }
            }
            // The null-handling procedure runs once after the loop, even if inserts failed, and
            // its error replaces any earlier message.
            if (trataNulos)
            {
                try
                {
                    // tratar em começos dos procedimentos antes da utilização dos campos a null
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Encomendas_Linhas'");
                }
                catch (Exception ex)
                {
                    saiMensagem = ex.Message;
                }
            }
            return linhasIds;
        }
        /// <summary>
        /// Devolve uma lista de modelos simplificados de linhas de encomenda de venda
        /// </summary>
        /// <param name="inEncomendaNumero">Número da encomenda</param>
        /// <param name="teEncomendaTipo">Tipo de encomenda</param>
        /// <returns>Lista de modelo de linhas de encomenda de venda</returns>
        public List<tbVendas_Encomendas_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            // Returns one entry per line, not per order, so an order with three lines appears
            // three times with the same number and type. Each entry carries only the order number,
            // the type and the two order flags.
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            string query = "";
            query += " SELECT ";
            query += "      inEncomenda_Numero 'inEncomenda_Numero' ";
            query += "      ,teEncomenda_Tipo 'teEncomenda_Tipo' ";
            query += "      ,loEncomenda_Entrada 'loEncomenda_Entrada' ";
            query += "      ,loEncomenda_Saida 'loEncomenda_Saida' ";
            query += " FROM tbVendas_Encomendas_Linhas (nolock) ";
            // This condition always applies. It drops lines with no positive order number and
            // gives the optional filters a WHERE clause to extend with AND.
            query += " WHERE inEncomenda_Numero > 0 ";
            if (inEncomendaNumero > 0)
            {
                // The number is written into the text with string.Format. Because this runs only
                // when the number is a positive int, it always renders as plain digits, giving for
                // example " AND inEncomenda_Numero = 42 ".
                query += string.Format(@" AND inEncomenda_Numero = {0} ", inEncomendaNumero);
            }
            if (!String.IsNullOrEmpty(teEncomendaTipo))
            {
                // Unlike the number, the type is bound as a parameter. Null or empty leaves all
                // types included.
                query += " AND teEncomenda_Tipo = @teEncomenda_Tipo ";
                lista.Add(new Connection.ParametrosSql("teEncomenda_Tipo", teEncomendaTipo));
            }
            return coneccao.GetRegistos(query, lista).Tables[0].AsEnumerable().Select(tabela => { return new tbVendas_Encomendas_Simplificado_Model(tabela); }).ToList();
        }
        /// <summary>
        /// Links one line, found by inCodigo, to a document by writing the document's number, type
        /// and code, and leaves every other column unchanged. Passing 0 and an empty or null type
        /// overwrites an existing link with those values.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
            sb.Append("      SET");
            sb.Append("		     [inDocumento_Numero] = @inDocumento_Numero");
            sb.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
            sb.Append("		     ,[inDocumento_Codigo] = @inDocumento_Codigo");
            sb.Append("		WHERE inCodigo = @inCodigo");

            lista.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            lista.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            lista.Add(new Connection.ParametrosSql("@inDocumento_Codigo", inDocumento_Codigo));

            lista.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            try
            {
                // The affected-row count is not read, so a code that matches no row still returns
                // true with "OK"; only an exception gives false.
                coneccao.SetExecuta(sb.ToString(), lista);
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
        /// Does for the guide link what AlteraCamposLinha does for the document link. It writes the
        /// number, type and code of the row with the given inCodigo and touches nothing else.
        /// </summary>
        public bool AlteraCamposGuia(int inGuia_Numero, string teGuia_Tipo, int inGuia_Codigo, int inCodigo, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>();
            sb.Append("UPDATE [tbVendas_Encomendas_Linhas]");
            sb.Append("      SET");
            sb.Append("		     [inGuia_Numero] = @inGuia_Numero");
            sb.Append("		     ,[teGuia_Tipo] = @teGuia_Tipo");
            sb.Append("		     ,[inGuia_Codigo] = @inGuia_Codigo");
            sb.Append("		WHERE inCodigo = @inCodigo");

            lista.Add(new Connection.ParametrosSql("@inGuia_Numero", inGuia_Numero));
            lista.Add(new Connection.ParametrosSql("@teGuia_Tipo", teGuia_Tipo));
            lista.Add(new Connection.ParametrosSql("@inGuia_Codigo", inGuia_Codigo));

            lista.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            try
            {
                coneccao.SetExecuta(sb.ToString(), lista);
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
        /// Finds the row by order number, order type and line number instead of inCodigo, so it
        /// works when only the line's position in its order is known. All rows sharing those three
        /// values are updated. The parameter names differ from the column names, but only the names
        /// in the query have to match the list.
        /// </summary>
        public bool AlteraCamposCompras(tbVendas_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {
            string query = "UPDATE tbVendas_Encomendas_Linhas SET teCompra_Tipo=@teCompraTipo, inCompra_Numero=@inCompraNumero, byCompras_Tipo=@byComprasTipo WHERE inEncomenda_Numero=@inDocumentoNumero AND teEncomenda_Tipo=@teDocumentoTipo AND inNumero_Linha=@inNumeroLinha";
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("@teCompraTipo", modelo.teCompra_Tipo),
                new Connection.ParametrosSql("@inCompraNumero", modelo.inCompra_Numero),
                new Connection.ParametrosSql("@byComprasTipo", modelo.byCompras_Tipo),
                new Connection.ParametrosSql("@inDocumentoNumero", modelo.inEncomenda_Numero),
                new Connection.ParametrosSql("@teDocumentoTipo", modelo.teEncomenda_Tipo),
                new Connection.ParametrosSql("@inNumeroLinha", modelo.inNumero_Linha)
            };

            try
            {
                coneccao.SetExecuta(query, lista);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Here and in ApagaLinha, error text starts with "Erro: ", unlike the other
                // methods, so callers comparing messages must allow for the prefix.
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes the row with the given inCodigo regardless of its quantity. Unlike the other
        /// methods, the code is passed as an int rather than as text.
        /// </summary>
        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            string query = "DELETE FROM tbVendas_Encomendas_Linhas WHERE inCodigo = @inCodigo";
            List<Connection.ParametrosSql> lista = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                // No check of affected rows is made, so deleting a code that does not exist also
                // returns true with "OK".
                coneccao.SetExecuta(query, lista);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

    }
}
