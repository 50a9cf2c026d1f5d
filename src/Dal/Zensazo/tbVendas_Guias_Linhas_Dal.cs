/*
 * Stores and reads the line items of sales guides in tbVendas_Guias_Linhas through one Connection
 * built from the constructor's database string. The insert methods walk a list of models and
 * number each line within its guide with a MAX+1 query. When asked, they fill description,
 * reference, price, VAT rate and unit from tbArtigos and tbIva, then insert the row, collect its
 * code, and may run WebTrataCamposNulls once. Updates and deletes find one row by inCodigo, or
 * purchase fields by guide, type and line number. Reads build filtered SELECTs, one from a file
 * loaded by QueryPrincipal, and map each DataRow to a model.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Dal.Zensazo
{
    /// <summary>
    /// Dal generico da tabela tbVendas_Guias_Linhas
    /// </summary>
    public class tbVendas_Guias_Linhas_Dal
    {
        /// <summary>
        /// Every method of this class sends its statements through this one instance, one call at a
        /// time. None of the methods here opens a transaction around a group of calls, so a batch
        /// insert that stops midway keeps the rows it already wrote.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="bd"> String de ligacao da bd</param>
        public tbVendas_Guias_Linhas_Dal(string bd)
        {
            // The string is handed to Connection unchanged and nothing is checked here, so a wrong
            // value only shows up at the first query a method runs.
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Método para carregar a query a partir do TXT
        /// </summary>
        /// <param name="ficheiro">Pasta + Ficheiro</param>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the whole file into one string, which DevolveRegistos then edits by replacing
            // placeholder tokens. The file is read again on every call, so edits to it take effect
            // without rebuilding.
            StringBuilder strScript = new StringBuilder();
            // The path is used as given, and a relative path resolves against the process's
            // current directory. A missing file raises FileNotFoundException to the caller.
            // StreamReader honours a byte order mark and otherwise reads UTF-8.
            System.IO.StreamReader f2 = new System.IO.StreamReader(ficheiro);//lê ficheiro
            strScript.Append(f2.ReadToEnd());
            // Closing releases the file handle, so the query file can be edited or read again by
            // the next call.
            f2.Close();

            return strScript.ToString();
        }

        /// <summary>
        /// Metodo que insere um registo numa tabela
        /// </summary>
        public List<int> AdicionaLinha(List<tbVendas_Guias_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // One entry is added per input model, in input order: the new inCodigo on success or 0
            // when the insert threw. Callers can therefore match results to models by index. An
            // empty input list gives an empty result list.
            List<int> inCodigosRetorno = new List<int>();
            string sqlExpression = string.Empty;
            int inCodigo = 0;
            // These working values are declared outside the loop and overwritten for each model.
            // Both price branches assign every one of them, and both text branches assign
            // description and reference, so no value from the previous model reaches the next
            // insert.
            decimal moPreco_Unitario_Bruto_Prov = 0;
            int inIva_Taxa_Prov = 0;
            int inNumero_Linha_Prov = 0;
            string teUnidade = "";
            string teReferencia_Prov = "";
            string teDescricao_Prov = "";
            decimal moIva_Total_Valor = 0;
            decimal moIva_Unitario_Valor = 0;
            decimal moPreco_Total_Bruto_Prov = 0;
            decimal moPreco_Total_Descontado_Prov = 0;
            decimal moPreco_Total_Liquido_Prov = 0;
            decimal moPreco_Unitario_Liquido_Prov = 0;
            decimal moPreco_Unitario_Descontado_Prov = 0;
            decimal moPreco_Unitario_Bruto_Com_Iva_Prov = 0;
            decimal moPreco_Total_Descontado_Com_Iva_Prov = 0;

            // Starts as OK and is replaced by the message of each later failure, so after the
            // method it holds only the last error, whether from an insert or from
            // WebTrataCamposNulls.
            saiMensagem = "OK";

            foreach (var item in modelo)
            {
                //Calcula o código da nova linha
                inCodigo = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Guias_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;

                //Calcula o número da nova linha
                inNumero_Linha_Prov = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Guias_Linhas WHERE inGuia_Numero = " + item.inGuia_Numero + " AND teGuia_Tipo = @teGuia_Tipo", new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                // For inArtigo values other than -2, -1 and 0, an empty or null description or
                // reference is filled from the matching tbArtigos row, and a null column there
                // gives an empty string. Text the model already has is kept. For those three
                // values no article lookup happens.
                if (item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                {
                    // When the article number matches no tbArtigos row, Rows[0] throws. This step
                    // is outside the try block, so the exception leaves the method and the
                    // remaining models are not processed.
                    teDescricao_Prov = string.IsNullOrEmpty(item.teDescricao) == true ? (coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  " + "FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString()) : (item.teDescricao);
                    teReferencia_Prov = string.IsNullOrEmpty(item.teReferencia) == true ? (coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  " + "FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString()) : (item.teReferencia);
                }
                else
                {
                    // Null text is carried as is, so the insert receives whatever the model holds,
                    // including null.
                    teDescricao_Prov = item.teDescricao;
                    teReferencia_Prov = item.teReferencia;
                }

                // Prices are recomputed from the article only when nmCalculaPrecos is true and
                // inArtigo is not -2. Unlike the text step, -1 and 0 still reach these tbArtigos
                // queries. Otherwise every money value, the VAT rate and the unit come from the
                // model.
                if (item.nmCalculaPrecos == true && item.inArtigo != -2)
                {
                    // moPreco_Venda is read as text and parsed back, with null treated as 0, so an
                    // article without a sale price produces a zero-priced line.
                    moPreco_Unitario_Bruto_Prov = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) " + "FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    // The rate comes from tbIva, joined through the article's byIva. The inner
                    // join returns no row when there is no matching tbIva entry, and then Rows[0]
                    // throws. The text is parsed with int.Parse, so it must be a whole number such
                    // as 23.
                    inIva_Taxa_Prov = int.Parse(coneccao.GetRegistos("SELECT nuTaxa " + "FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo " + "WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    // A null teUnidade in the database becomes an empty string here, because
                    // ToString of DBNull returns an empty string.
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    // Worked example with price 10.00, quantity 3 and rate 23. The rate becomes
                    // 0.23 in decimal arithmetic, so total VAT is 30.00 × 0.23 = 6.90 and unit VAT
                    // is 10.00 × 0.23 = 2.30.
                    moIva_Total_Valor = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade) * ((decimal)inIva_Taxa_Prov / 100);
                    moIva_Unitario_Valor = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100);
                    // No discount is applied in this branch, so the gross and discounted totals
                    // are the same product; in the example both are 30.00.
                    moPreco_Total_Bruto_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    moPreco_Total_Descontado_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    // The net total multiplies the discounted total by 1 + rate/100: 30.00 × 1.23
                    // = 36.90. The unit net price is 10.00 × 1.23 = 12.30.
                    moPreco_Total_Liquido_Prov = moPreco_Total_Descontado_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    moPreco_Unitario_Liquido_Prov = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    // The discounted unit price equals the gross unit price, and the gross unit
                    // price with VAT equals the unit net price, 12.30 in the example. The
                    // discounted total with VAT reuses the net total, 36.90.
                    moPreco_Unitario_Descontado_Prov = moPreco_Unitario_Bruto_Prov;
                    moPreco_Unitario_Bruto_Com_Iva_Prov = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    moPreco_Total_Descontado_Com_Iva_Prov = moPreco_Total_Liquido_Prov;

                }
                else
                {
                    // The (int) cast on the rate truncates any fraction toward zero, so a rate of
                    // 6.5 is sent as 6. The remaining figures are copied unchanged, and nothing
                    // here checks them against quantity or rate.
                    moPreco_Unitario_Bruto_Prov = (decimal)item.moPreco_Unitario_Bruto;
                    inIva_Taxa_Prov = (int)item.nuIva_Taxa;
                    // In this branch the unit is taken only from the model, even when the article
                    // row has one.
                    teUnidade = item.teUnidade;

                    moIva_Total_Valor = item.moIva_Total_Valor;
                    moIva_Unitario_Valor = item.moIva_Unitario_Valor;
                    // The model's totals are taken as given, including any discounts already
                    // worked in by the caller, so here the gross and discounted totals may differ.
                    moPreco_Total_Bruto_Prov = item.moPreco_Total_Bruto;
                    moPreco_Total_Descontado_Prov = item.moPreco_Total_Descontado;
                    moPreco_Total_Liquido_Prov = item.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido_Prov = item.moPreco_Unitario_Liquido;
                    moPreco_Unitario_Descontado_Prov = item.moPreco_Unitario_Descontado;
                    moPreco_Unitario_Bruto_Com_Iva_Prov = item.moPreco_Unitario_Bruto_Com_Iva;
                    moPreco_Total_Descontado_Com_Iva_Prov = item.moPreco_Total_Descontado_Com_Iva;
                }

                // The column list and the VALUES list must keep the same order and length; a
                // column added to one without the other makes the statement fail for every model.
                // Columns not named here receive whatever the table assigns to omitted columns.
                sqlExpression = " INSERT INTO tbVendas_Guias_Linhas " +
		                       "  ( " +
		                       "       inCodigo, " +
		                       "       inEntidade, " +
		                       "       dhData, " +
		                       "       inNumero_Linha, " +
		                       "       teGuia_Tipo, " +
                               "       inGuia_Numero, " +
		                       "       inArtigo, " +
		                       "       teArtigo_Codigo, " +
		                       "       teReferencia, " +
		                       "       teDescricao, " +
		                       "       byArmazem, " +
		                       "       teUnidade, " +
		                       "       nuQuantidade, " +
		                       "       nuIva_Taxa, " +
		                       "       teComplementar_Referencia, " +
		                       "       teComplementar_Marca, " +
		                       "       loStock, " +
		                       "       byOperador, " +
		                       "       teProcesso, " +
		                       "       byFilial, " +
		                       "       loGuia_Entrada, " +
		                       "       loGuia_Saida, " +
		                       "       loDocumento_Entrada, " +
		                       "       loDocumento_Saida, " +
		                       "       loEncomenda_Entrada, " +
		                       "       loEncomenda_Saida, " +
		                       "       loServico_Interno, " +
		                       "       loServico_Externo, " +
		                       "       loSeparados, " +
		                       "       loNumero_Serie, " +
		                       "       loMovimentou_Stock, " +
		                       "       loIntegrado, " +
		                       "       loComprado, " +
		                       "       loGenerico, " +
		                       "       nuLargura, " +
		                       "       nuAltura, " +
		                       "       moPreco_Unitario_Bruto, " +
		                       "       moPreco_Unitario_Liquido, " +
		                       "       moIva_Unitario_Valor, " +
		                       "       moIva_Total_Valor, " +
		                       "       moPreco_Total_Bruto, " +
		                       "       moPreco_Total_Descontado, " +
		                       "       moPreco_Total_Liquido, " +
		                       "       nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "       nuDesconto_Linha_Segundo_Percentagem , " +
		                       "       nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "       nuDesconto_Linha_Quarto_Percentagem , " +
		                       "       nuDesconto_Linha_Quinto_Percentagem , " +
		                       "       nuDesconto_Linha_Percentagem , " +
		                       "       moDesconto_Linha_Unitario_Valor , " +
		                       "       moDesconto_Linha_Total_Valor , " +
		                       "       nuDesconto_Comercial_Percentagem , " +
		                       "       moDesconto_Comercial_Unitario_Valor , " +
		                       "       moDesconto_Comercial_Total_Valor , " +
		                       "       moDesconto_Unitario_Valor , " +
		                       "       moDesconto_Total_Valor , " +
		                       "       nuDesconto_Percentagem, " +
                               "       inCentro, " +
                               "       inMotivo_Isencao, " +
                               "       moPreco_Unitario_Descontado, " +
                               "       teEncomenda_Tipo, " +
                               "       inEncomenda_Codigo, " +
                               "       inEncomenda_Numero, " +
                               "       tePosicao, " +
                               "       moPreco_Medio, " +
                               "       moPreco_Unitario_Bruto_Com_Iva, " +
                               "       dhData_Execucao, " +
                               "       teDocumento_Tipo, " +
                               "       inDocumento_Numero, " +
                               "       inDocumento_Codigo, " +
                               "       moPreco_Total_Descontado_Com_Iva, " +
                               "       dhData_Hora, " +
                               "       nuSeparados_Quantidade," +
                               "       teCompra_Tipo," +
                               "       inCompra_Numero," +
                               "       byCompras_Tipo," +
                               "       byIntegracao_Tipo" +
                               "   ) " +
	                           "   VALUES " +
	                           "  ( " +
		                       "   @inCodigo, " +
		                       "   @inEntidade, " +
		                       "   @dhData, " +
		                       "   @inNumero_Linha, " +
		                       "   @teGuia_Tipo, " +
                               "   @inGuia_Numero, " +
		                       "   @inArtigo, " +
		                       "   @teArtigo_Codigo, " +
		                       "   @teReferencia, " +
		                       "   @teDescricao, " +
		                       "   @byArmazem, " +
		                       "   @teUnidade, " +
		                       "   @nuQuantidade, " +
		                       "   @nuIva_Taxa, " +
		                       "   @teComplementar_Referencia, " +
		                       "   @teComplementar_Marca, " +
		                       "   @loStock, " +
		                       "   @byOperador, " +
		                       "   @teProcesso, " +
		                       "   @byFilial, " +
		                       "   @loGuia_Entrada, " +
		                       "   @loGuia_Saida, " +
		                       "   @loDocumento_Entrada, " +
		                       "   @loDocumento_Saida, " +
		                       "   @loEncomenda_Entrada, " +
		                       "   @loEncomenda_Saida, " +
		                       "   @loServico_Interno, " +
		                       "   @loServico_Externo, " +
		                       "   @loSeparados, " +
		                       "   @loNumero_Serie, " +
		                       "   @loMovimentou_Stock, " +
		                       "   @loIntegrado, " +
		                       "   @loComprado, " +
		                       "   @loGenerico, " +
		                       "   @nuLargura, " +
		                       "   @nuAltura, " +
		                       "   @moPreco_Unitario_Bruto, " +
		                       "   @moPreco_Unitario_Liquido, " +
		                       "   @moIva_Unitario_Valor, " +
		                       "   @moIva_Total_Valor, " +
		                       "   @moPreco_Total_Bruto, " +
		                       "   @moPreco_Total_Descontado, " +
		                       "   @moPreco_Total_Liquido, " +
		                       "   @nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Segundo_Percentagem , " +
		                       "   @nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Quarto_Percentagem , " +
		                       "   @nuDesconto_Linha_Quinto_Percentagem , " +
		                       "   @nuDesconto_Linha_Percentagem , " +
		                       "   @moDesconto_Linha_Unitario_Valor , " +
		                       "   @moDesconto_Linha_Total_Valor , " +
		                       "   @nuDesconto_Comercial_Percentagem , " +
		                       "   @moDesconto_Comercial_Unitario_Valor , " +
		                       "   @moDesconto_Comercial_Total_Valor , " +
		                       "   @moDesconto_Unitario_Valor , " +
		                       "   @moDesconto_Total_Valor , " +
		                       "   @nuDesconto_Percentagem, " +
                               "   @inCentro, " +
                               "   @inMotivo_Isencao, " +
                               "   @moPreco_Unitario_Descontado, " +
                               "   @teEncomenda_Tipo, " +
                               "   @inEncomenda_Codigo, " +
                               "   @inEncomenda_Numero, " +
                               "   @tePosicao, " +
                               "   @moPreco_Medio, " +
                               "   @moPreco_Unitario_Bruto_Com_Iva, " +
                               "   @dhData_Execucao, " +
                               "   @teDocumento_Tipo, " +
                               "   @inDocumento_Numero, " +
                               "   @inDocumento_Codigo, " +
                               "   @moPreco_Total_Descontado_Com_Iva, " +
                               "   @dhData_Hora, " +
                               "   @nuSeparados_Quantidade," +
                               "   @teCompra_Tipo," +
                               "   @inCompra_Numero," +
                               "   @byCompras_Tipo," +
                               "   @byIntegracao_Tipo" +
                               "   ) ";

                // A fresh parameter list is built for each model, with each name matching a
                // placeholder in the statement above. Values chosen earlier in the loop replace
                // the model's own fields: code, line number, text, unit, rate and the money
                // values. Every other column passes the model's value straight through.
                List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
                ps.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                ps.Add(new Connection.ParametrosSql("@inEntidade", item.inEntidade));
                ps.Add(new Connection.ParametrosSql("@dhData", item.dhData));
                // The computed line number is used, not item.inNumero_Linha, so any line number
                // the caller set on the model is ignored.
                ps.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha_Prov));
                // The numbering lookup turns a null type into an empty string, but here the raw
                // model value goes into the row.
                ps.Add(new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo));
                ps.Add(new Connection.ParametrosSql("@inGuia_Numero", item.inGuia_Numero));
                ps.Add(new Connection.ParametrosSql("@inArtigo", item.inArtigo));
                ps.Add(new Connection.ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo));
                ps.Add(new Connection.ParametrosSql("@teReferencia", teReferencia_Prov));
                ps.Add(new Connection.ParametrosSql("@teDescricao", teDescricao_Prov));
                ps.Add(new Connection.ParametrosSql("@byArmazem", item.byArmazem));
                ps.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                ps.Add(new Connection.ParametrosSql("@nuQuantidade", item.nuQuantidade));
                // The rate stored is the whole number chosen above, for example 23, not the
                // fraction 0.23 used in the arithmetic.
                ps.Add(new Connection.ParametrosSql("@nuIva_Taxa", inIva_Taxa_Prov));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca));
                ps.Add(new Connection.ParametrosSql("@loStock", item.loStock));
                ps.Add(new Connection.ParametrosSql("@byOperador", item.byOperador));
                ps.Add(new Connection.ParametrosSql("@teProcesso", item.teProcesso));
                ps.Add(new Connection.ParametrosSql("@byFilial", item.byFilial));
                ps.Add(new Connection.ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada));
                ps.Add(new Connection.ParametrosSql("@loGuia_Saida", item.loGuia_Saida));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida));
                ps.Add(new Connection.ParametrosSql("@loServico_Interno", item.loServico_Interno));
                ps.Add(new Connection.ParametrosSql("@loServico_Externo", item.loServico_Externo));
                ps.Add(new Connection.ParametrosSql("@loSeparados", item.loSeparados));
                ps.Add(new Connection.ParametrosSql("@loNumero_Serie", item.loNumero_Serie));
                ps.Add(new Connection.ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock));
                ps.Add(new Connection.ParametrosSql("@loIntegrado", item.loIntegrado));
                ps.Add(new Connection.ParametrosSql("@loComprado", item.loComprado));
                ps.Add(new Connection.ParametrosSql("@loGenerico", item.loGenerico));
                ps.Add(new Connection.ParametrosSql("@nuLargura", item.nuLargura));
                ps.Add(new Connection.ParametrosSql("@nuAltura", item.nuAltura));
                // These money parameters carry the values chosen in the price step, so with
                // calculation on, the model's own price fields are ignored for these columns.
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", item.nuDesconto_Linha_Primeiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", item.nuDesconto_Linha_Segundo_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", item.nuDesconto_Linha_Terceiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", item.nuDesconto_Linha_Quarto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", item.nuDesconto_Linha_Quinto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", item.nuDesconto_Linha_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", item.moDesconto_Linha_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", item.moDesconto_Linha_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", item.nuDesconto_Comercial_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", item.moDesconto_Comercial_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", item.moDesconto_Comercial_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", item.moDesconto_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", item.moDesconto_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@inCentro", item.inCentro));
                ps.Add(new Connection.ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao));
                // When calculated, the discounted unit price equals the gross unit price, 10.00 in
                // the worked example.
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", moPreco_Unitario_Descontado_Prov));
                ps.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero));
                ps.Add(new Connection.ParametrosSql("@tePosicao", item.tePosicao));
                ps.Add(new Connection.ParametrosSql("@moPreco_Medio", item.moPreco_Medio));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", moPreco_Unitario_Bruto_Com_Iva_Prov));
                ps.Add(new Connection.ParametrosSql("@dhData_Execucao", item.dhData_Execucao));
                ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo));
                ps.Add(new Connection.ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero));
                ps.Add(new Connection.ParametrosSql("@inDocumento_Codigo", item.inDocumento_Codigo));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", moPreco_Total_Descontado_Com_Iva_Prov));
                ps.Add(new Connection.ParametrosSql("@dhData_Hora", item.dhData_Hora));
                ps.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", item.nuSeparados_Quantidade));
                ps.Add(new Connection.ParametrosSql("@teCompra_Tipo", item.teCompra_Tipo));
                ps.Add(new Connection.ParametrosSql("@inCompra_Numero", item.inCompra_Numero));
                ps.Add(new Connection.ParametrosSql("@byCompras_Tipo", item.byCompras_Tipo));
                ps.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo));

                // Only the insert itself is guarded. A failure records 0 for this model and keeps
                // its message, then the loop moves on, so one failed insert does not stop the
                // later models.
                try
                {
                    coneccao.SetExecuta(sqlExpression, ps);
                    // The code added is the one computed before the insert, not one read back from
                    // the table.
                    inCodigosRetorno.Add(inCodigo);

                }
                catch (Exception ex)
                {
                    // 0 marks the failed model's position. Codes computed by this method are at
                    // least 2, so 0 cannot be confused with a written line.
                    inCodigosRetorno.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            // Runs once after all models, whether or not any insert failed. It is also called for
            // an empty input list when trataNulos is true.
            if (trataNulos)
            {
                try
                {
                    // The procedure receives the table name as a literal; what it changes is
                    // defined in the database, not here.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Guias_Linhas'");
                }
                catch (Exception ex)
                {
                    // A failure here only replaces saiMensagem and leaves the collected codes as
                    // they are, so a caller can see valid codes together with a non-OK message.
                    saiMensagem = ex.Message;
                }
            }

            // Returned even when some entries are 0, so callers need both the list and saiMensagem
            // to know which lines were written.
            return inCodigosRetorno;
        }

        /// <summary>
        /// Metodo que insere um registo numa tabela com os numeros da linha e do documento atualizados
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbVendas_Guias_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // Differs from AdicionaLinha in how the code is obtained: the insert omits inCodigo
            // and reads back the value the database assigned, so no MAX query runs for codes. Line
            // numbering, text filling and price choice follow the same rules.
            List<int> inCodigosRetorno = new List<int>();
            string sqlExpression = string.Empty;
            decimal moPreco_Unitario_Bruto_Prov = 0;
            int inIva_Taxa_Prov = 0;
            int inNumero_Linha_Prov = 0;
            string teUnidade = "";
            string teReferencia_Prov = "";
            string teDescricao_Prov = "";
            decimal moIva_Total_Valor = 0;
            decimal moIva_Unitario_Valor = 0;
            decimal moPreco_Total_Bruto_Prov = 0;
            decimal moPreco_Total_Descontado_Prov = 0;
            decimal moPreco_Total_Liquido_Prov = 0;
            decimal moPreco_Unitario_Liquido_Prov = 0;
            decimal moPreco_Unitario_Descontado_Prov = 0;
            decimal moPreco_Unitario_Bruto_Com_Iva_Prov = 0;
            decimal moPreco_Total_Descontado_Com_Iva_Prov = 0;
            // Holds the code returned by the last successful insert. After a failed insert it
            // keeps the previous model's value, but that value is not added to the list for the
            // failed model.
            int inCodigo = 0;
            saiMensagem = "OK";

            // For each model the steps are: number the line inside its guide, fill the text,
            // choose prices, then insert and read back the code. An exception from the lookups,
            // which are outside the try, leaves the method with no result for the remaining
            // models.
            foreach (var item in modelo)
            {
                //Calcula o número da nova linha
                inNumero_Linha_Prov = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Guias_Linhas WHERE inGuia_Numero = " + item.inGuia_Numero + " AND teGuia_Tipo = @teGuia_Tipo", new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);


                // The article lookup for description and reference is skipped for inArtigo -2, -1
                // and 0, and for any field the model already fills.
                if (item.inArtigo != -2 && item.inArtigo != -1 && item.inArtigo != 0)
                {
                    teDescricao_Prov = string.IsNullOrEmpty(item.teDescricao) == true ? (coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  " + "FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString()) : (item.teDescricao);
                    teReferencia_Prov = string.IsNullOrEmpty(item.teReferencia) == true ? (coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  " + "FROM tbArtigos WHERE inNumero = " + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString()) : (item.teReferencia);
                }
                else
                {
                    teDescricao_Prov = item.teDescricao;
                    teReferencia_Prov = item.teReferencia;
                }

                // With calculation on, price 5.00, quantity 2 and rate 6 give a gross total of
                // 10.00, total VAT of 0.60, a net total of 10.60 and a unit net price of 5.30.
                if (item.nmCalculaPrecos == true && item.inArtigo != -2)
                {
                    moPreco_Unitario_Bruto_Prov = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) " + "FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    inIva_Taxa_Prov = int.Parse(coneccao.GetRegistos("SELECT nuTaxa " + "FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo " + "WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    moIva_Total_Valor = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade) * ((decimal)inIva_Taxa_Prov / 100);
                    moIva_Unitario_Valor = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100);
                    moPreco_Total_Bruto_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    moPreco_Total_Descontado_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    moPreco_Total_Liquido_Prov = moPreco_Total_Descontado_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    moPreco_Unitario_Liquido_Prov = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    // The same equalities as in AdicionaLinha hold. The discounted unit price
                    // equals the gross unit price, the gross unit price with VAT equals the unit
                    // net price, and the discounted total with VAT equals the net total.
                    moPreco_Unitario_Descontado_Prov = moPreco_Unitario_Bruto_Prov;
                    moPreco_Unitario_Bruto_Com_Iva_Prov = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    moPreco_Total_Descontado_Com_Iva_Prov = moPreco_Total_Liquido_Prov;

                }
                else
                {
                    // The model's values are used unchanged, apart from the cast that truncates a
                    // fractional rate to a whole number.
                    moPreco_Unitario_Bruto_Prov = (decimal)item.moPreco_Unitario_Bruto;
                    inIva_Taxa_Prov = (int)item.nuIva_Taxa;
                    teUnidade = item.teUnidade;

                    moIva_Total_Valor = item.moIva_Total_Valor;
                    moIva_Unitario_Valor = item.moIva_Unitario_Valor;
                    moPreco_Total_Bruto_Prov = item.moPreco_Total_Bruto;
                    moPreco_Total_Descontado_Prov = item.moPreco_Total_Descontado;
                    moPreco_Total_Liquido_Prov = item.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido_Prov = item.moPreco_Unitario_Liquido;
                    moPreco_Unitario_Descontado_Prov = item.moPreco_Unitario_Descontado;
                    moPreco_Unitario_Bruto_Com_Iva_Prov = item.moPreco_Unitario_Bruto_Com_Iva;
                    moPreco_Total_Descontado_Com_Iva_Prov = item.moPreco_Total_Descontado_Com_Iva;
                }

                // OUTPUT INSERTED.inCodigo makes the INSERT return a one-row result holding the
                // new code, which is why this statement runs through GetRegistos instead of
                // SetExecuta. The column and value lists omit inCodigo and otherwise match
                // AdicionaLinha.
                sqlExpression = " INSERT INTO tbVendas_Guias_Linhas " +
		                       "  ( " +
		                       "       inEntidade, " +
		                       "       dhData, " +
		                       "       inNumero_Linha, " +
		                       "       teGuia_Tipo, " +
                               "       inGuia_Numero, " +
		                       "       inArtigo, " +
		                       "       teArtigo_Codigo, " +
		                       "       teReferencia, " +
		                       "       teDescricao, " +
		                       "       byArmazem, " +
		                       "       teUnidade, " +
		                       "       nuQuantidade, " +
		                       "       nuIva_Taxa, " +
		                       "       teComplementar_Referencia, " +
		                       "       teComplementar_Marca, " +
		                       "       loStock, " +
		                       "       byOperador, " +
		                       "       teProcesso, " +
		                       "       byFilial, " +
		                       "       loGuia_Entrada, " +
		                       "       loGuia_Saida, " +
		                       "       loDocumento_Entrada, " +
		                       "       loDocumento_Saida, " +
		                       "       loEncomenda_Entrada, " +
		                       "       loEncomenda_Saida, " +
		                       "       loServico_Interno, " +
		                       "       loServico_Externo, " +
		                       "       loSeparados, " +
		                       "       loNumero_Serie, " +
		                       "       loMovimentou_Stock, " +
		                       "       loIntegrado, " +
		                       "       loComprado, " +
		                       "       loGenerico, " +
		                       "       nuLargura, " +
		                       "       nuAltura, " +
		                       "       moPreco_Unitario_Bruto, " +
		                       "       moPreco_Unitario_Liquido, " +
		                       "       moIva_Unitario_Valor, " +
		                       "       moIva_Total_Valor, " +
		                       "       moPreco_Total_Bruto, " +
		                       "       moPreco_Total_Descontado, " +
		                       "       moPreco_Total_Liquido, " +
		                       "       nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "       nuDesconto_Linha_Segundo_Percentagem , " +
		                       "       nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "       nuDesconto_Linha_Quarto_Percentagem , " +
		                       "       nuDesconto_Linha_Quinto_Percentagem , " +
		                       "       nuDesconto_Linha_Percentagem , " +
		                       "       moDesconto_Linha_Unitario_Valor , " +
		                       "       moDesconto_Linha_Total_Valor , " +
		                       "       nuDesconto_Comercial_Percentagem , " +
		                       "       moDesconto_Comercial_Unitario_Valor , " +
		                       "       moDesconto_Comercial_Total_Valor , " +
		                       "       moDesconto_Unitario_Valor , " +
		                       "       moDesconto_Total_Valor , " +
		                       "       nuDesconto_Percentagem, " +
                               "       inCentro, " +
                               "       inMotivo_Isencao, " +
                               "       moPreco_Unitario_Descontado, " +
                               "       teEncomenda_Tipo, " +
                               "       inEncomenda_Codigo, " +
                               "       inEncomenda_Numero, " +
                               "       tePosicao, " +
                               "       moPreco_Medio, " +
                               "       moPreco_Unitario_Bruto_Com_Iva, " +
                               "       dhData_Execucao, " +
                               "       teDocumento_Tipo, " +
                               "       inDocumento_Numero, " +
                               "       inDocumento_Codigo, " +
                               "       moPreco_Total_Descontado_Com_Iva, " +
                               "       dhData_Hora, " +
                               "       nuSeparados_Quantidade," +
                               "       teCompra_Tipo," +
                               "       inCompra_Numero," +
                               "       byCompras_Tipo," +
                               "       byIntegracao_Tipo" +
                               "   ) " +
	                           "   OUTPUT INSERTED.inCodigo VALUES " +
	                           "  ( " +
		                       "   @inEntidade, " +
		                       "   @dhData, " +
		                       "   @inNumero_Linha, " +
		                       "   @teGuia_Tipo, " +
                               "   @inGuia_Numero, " +
		                       "   @inArtigo, " +
		                       "   @teArtigo_Codigo, " +
		                       "   @teReferencia, " +
		                       "   @teDescricao, " +
		                       "   @byArmazem, " +
		                       "   @teUnidade, " +
		                       "   @nuQuantidade, " +
		                       "   @nuIva_Taxa, " +
		                       "   @teComplementar_Referencia, " +
		                       "   @teComplementar_Marca, " +
		                       "   @loStock, " +
		                       "   @byOperador, " +
		                       "   @teProcesso, " +
		                       "   @byFilial, " +
		                       "   @loGuia_Entrada, " +
		                       "   @loGuia_Saida, " +
		                       "   @loDocumento_Entrada, " +
		                       "   @loDocumento_Saida, " +
		                       "   @loEncomenda_Entrada, " +
		                       "   @loEncomenda_Saida, " +
		                       "   @loServico_Interno, " +
		                       "   @loServico_Externo, " +
		                       "   @loSeparados, " +
		                       "   @loNumero_Serie, " +
		                       "   @loMovimentou_Stock, " +
		                       "   @loIntegrado, " +
		                       "   @loComprado, " +
		                       "   @loGenerico, " +
		                       "   @nuLargura, " +
		                       "   @nuAltura, " +
		                       "   @moPreco_Unitario_Bruto, " +
		                       "   @moPreco_Unitario_Liquido, " +
		                       "   @moIva_Unitario_Valor, " +
		                       "   @moIva_Total_Valor, " +
		                       "   @moPreco_Total_Bruto, " +
		                       "   @moPreco_Total_Descontado, " +
		                       "   @moPreco_Total_Liquido, " +
		                       "   @nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Segundo_Percentagem , " +
		                       "   @nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Quarto_Percentagem , " +
		                       "   @nuDesconto_Linha_Quinto_Percentagem , " +
		                       "   @nuDesconto_Linha_Percentagem , " +
		                       "   @moDesconto_Linha_Unitario_Valor , " +
		                       "   @moDesconto_Linha_Total_Valor , " +
		                       "   @nuDesconto_Comercial_Percentagem , " +
		                       "   @moDesconto_Comercial_Unitario_Valor , " +
		                       "   @moDesconto_Comercial_Total_Valor , " +
		                       "   @moDesconto_Unitario_Valor , " +
		                       "   @moDesconto_Total_Valor , " +
		                       "   @nuDesconto_Percentagem, " +
                               "   @inCentro, " +
                               "   @inMotivo_Isencao, " +
                               "   @moPreco_Unitario_Descontado, " +
                               "   @teEncomenda_Tipo, " +
                               "   @inEncomenda_Codigo, " +
                               "   @inEncomenda_Numero, " +
                               "   @tePosicao, " +
                               "   @moPreco_Medio, " +
                               "   @moPreco_Unitario_Bruto_Com_Iva, " +
                               "   @dhData_Execucao, " +
                               "   @teDocumento_Tipo, " +
                               "   @inDocumento_Numero, " +
                               "   @inDocumento_Codigo, " +
                               "   @moPreco_Total_Descontado_Com_Iva, " +
                               "   @dhData_Hora, " +
                               "   @nuSeparados_Quantidade," +
                               "   @teCompra_Tipo," +
                               "   @inCompra_Numero," +
                               "   @byCompras_Tipo," +
                               "   @byIntegracao_Tipo" +
                               "   ) ";

                // Apart from the absent @inCodigo, the parameters and where their values come from
                // are the same as in AdicionaLinha.
                List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
                ps.Add(new Connection.ParametrosSql("@inEntidade", item.inEntidade));
                ps.Add(new Connection.ParametrosSql("@dhData", item.dhData));
                // The computed number is used again, so each new line follows the highest existing
                // line of its guide and type.
                ps.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha_Prov));
                ps.Add(new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo));
                ps.Add(new Connection.ParametrosSql("@inGuia_Numero", item.inGuia_Numero));
                ps.Add(new Connection.ParametrosSql("@inArtigo", item.inArtigo));
                ps.Add(new Connection.ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo));
                ps.Add(new Connection.ParametrosSql("@teReferencia", teReferencia_Prov));
                ps.Add(new Connection.ParametrosSql("@teDescricao", teDescricao_Prov));
                ps.Add(new Connection.ParametrosSql("@byArmazem", item.byArmazem));
                ps.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                ps.Add(new Connection.ParametrosSql("@nuQuantidade", item.nuQuantidade));
                ps.Add(new Connection.ParametrosSql("@nuIva_Taxa", inIva_Taxa_Prov));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca));
                ps.Add(new Connection.ParametrosSql("@loStock", item.loStock));
                ps.Add(new Connection.ParametrosSql("@byOperador", item.byOperador));
                ps.Add(new Connection.ParametrosSql("@teProcesso", item.teProcesso));
                ps.Add(new Connection.ParametrosSql("@byFilial", item.byFilial));
                ps.Add(new Connection.ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada));
                ps.Add(new Connection.ParametrosSql("@loGuia_Saida", item.loGuia_Saida));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida));
                ps.Add(new Connection.ParametrosSql("@loServico_Interno", item.loServico_Interno));
                ps.Add(new Connection.ParametrosSql("@loServico_Externo", item.loServico_Externo));
                ps.Add(new Connection.ParametrosSql("@loSeparados", item.loSeparados));
                ps.Add(new Connection.ParametrosSql("@loNumero_Serie", item.loNumero_Serie));
                ps.Add(new Connection.ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock));
                ps.Add(new Connection.ParametrosSql("@loIntegrado", item.loIntegrado));
                ps.Add(new Connection.ParametrosSql("@loComprado", item.loComprado));
                ps.Add(new Connection.ParametrosSql("@loGenerico", item.loGenerico));
                ps.Add(new Connection.ParametrosSql("@nuLargura", item.nuLargura));
                ps.Add(new Connection.ParametrosSql("@nuAltura", item.nuAltura));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", item.nuDesconto_Linha_Primeiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", item.nuDesconto_Linha_Segundo_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", item.nuDesconto_Linha_Terceiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", item.nuDesconto_Linha_Quarto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", item.nuDesconto_Linha_Quinto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", item.nuDesconto_Linha_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", item.moDesconto_Linha_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", item.moDesconto_Linha_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", item.nuDesconto_Comercial_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", item.moDesconto_Comercial_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", item.moDesconto_Comercial_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", item.moDesconto_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", item.moDesconto_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@inCentro", item.inCentro));
                ps.Add(new Connection.ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", moPreco_Unitario_Descontado_Prov));
                ps.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero));
                ps.Add(new Connection.ParametrosSql("@tePosicao", item.tePosicao));
                ps.Add(new Connection.ParametrosSql("@moPreco_Medio", item.moPreco_Medio));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", moPreco_Unitario_Bruto_Com_Iva_Prov));
                ps.Add(new Connection.ParametrosSql("@dhData_Execucao", item.dhData_Execucao));
                ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", item.teDocumento_Tipo));
                ps.Add(new Connection.ParametrosSql("@inDocumento_Numero", item.inDocumento_Numero));
                ps.Add(new Connection.ParametrosSql("@inDocumento_Codigo", item.inDocumento_Codigo));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", moPreco_Total_Descontado_Com_Iva_Prov));
                ps.Add(new Connection.ParametrosSql("@dhData_Hora", item.dhData_Hora));
                ps.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", item.nuSeparados_Quantidade));
                ps.Add(new Connection.ParametrosSql("@teCompra_Tipo", item.teCompra_Tipo));
                ps.Add(new Connection.ParametrosSql("@inCompra_Numero", item.inCompra_Numero));
                ps.Add(new Connection.ParametrosSql("@byCompras_Tipo", item.byCompras_Tipo));
                ps.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo));

                try
                {
                    // Reads the first column of the first returned row and converts it with
                    // Convert.ToInt32. If the statement throws, the catch stores 0 instead.
                    inCodigo = Convert.ToInt32(coneccao.GetRegistos(sqlExpression, ps).Tables[0].Rows[0].ItemArray[0]);
                    // Added at the same position as its model, which keeps the list aligned with
                    // the input.
                    inCodigosRetorno.Add(inCodigo);

                }
                catch (Exception ex)
                {
                    inCodigosRetorno.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            // The same closing step as AdicionaLinha: one call after the loop, whose failure only
            // changes the message.
            if (trataNulos)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Guias_Linhas'");
                }
                catch (Exception ex)
                {
                    saiMensagem = ex.Message;
                }
            }

            return inCodigosRetorno;
        }

        /// <summary>
        /// Metodo que altera as quantidades de uma linha
        /// </summary>
        public bool AlteraLinha(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            // Builds either a DELETE or an UPDATE into the same builder and shares one parameter
            // list, so the inCodigo parameter added after the branch serves both statements.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();

            //Verifica se quantidade é igual a 0 para apagar a linha
            if (apagaSeQuantidadeZero == true && modelo.nuQuantidade == 0)
            {
                // The row is removed only when the caller allows it and the quantity is exactly
                // zero. A zero quantity with the flag off is written as an ordinary update, and a
                // negative quantity never leads to a delete.
                sb.Append("DELETE FROM tbVendas_Guias_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // The fragments carry their own leading spaces and tabs, so they join into valid
                // SQL without separators. Only nuQuantidade and inEstado change; all other columns
                // keep their stored values.
                sb.Append("UPDATE [tbVendas_Guias_Linhas]");
                sb.Append("      SET");
                sb.Append("		     [nuQuantidade] = @nuQuantidade");
                sb.Append("		    ,[inEstado] = @inEstado");
                sb.Append("		WHERE inCodigo = @inCodigo");

                // The quantity is passed as its ToString text rather than as a number, leaving
                // conversion to the column type to the database.
                ps.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade.ToString()));
                ps.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            }
            // Added after the branch so both the DELETE and the UPDATE are keyed by the same line
            // code. A code that matches no row makes the statement affect no rows.
            ps.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            // True means only that the statement ran without throwing; the number of affected rows
            // is not checked here.
            try
            {
                coneccao.SetExecuta(sb.ToString(), ps);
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
        /// Metodo que altera os campos entradas, saídas, encomendas na tbVendas_Guias_Linhas
        /// </summary>
        public bool AlteraCamposStock(tbVendas_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            // Writes only the four guide and order entry/exit flags of one line, found by
            // inCodigo. Quantities, prices and document links keep their stored values.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();


            sb.Append("UPDATE [tbVendas_Guias_Linhas]");
            sb.Append("      SET");
            sb.Append("		     [loGuia_Entrada] = @loGuia_Entrada");
            sb.Append("		     ,[loGuia_Saida] = @loGuia_Saida");
            sb.Append("		     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
            sb.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
            sb.Append("		WHERE inCodigo = @inCodigo");

            ps.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
            ps.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
            ps.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
            ps.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));

            // Keys the update to a single line; if no row has this code, the statement affects no
            // rows.
            ps.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                coneccao.SetExecuta(sb.ToString(), ps);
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
        /// Método que altera todos os campos de uma linha
        /// </summary>
        /// <param name="modelo">Modelo</param>
        /// <param name="apagaSeQuantidadeZero">Bit que define se apaga caso quantidade igual a zero</param>
        /// <param name="saiMensagem">Mensagem de excecao</param>
        /// <returns>Retorno bool</returns>
        public bool AlteraLinhaZensazo(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            // Makes the same delete-or-update choice as AlteraLinha, but the update rewrites
            // nearly every column of the line from the model. The caller must pass a fully loaded
            // model, because any field left at its default overwrites the stored value.
            StringBuilder sb = new StringBuilder();
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();

            //Verifica se quantidade é igual a 0 para apagar a linha
            if (apagaSeQuantidadeZero == true && modelo.nuQuantidade == 0)
            {
                // Only @inCodigo is bound on this path, since the update parameters are added
                // inside the else branch.
                sb.Append("DELETE FROM tbVendas_Guias_Linhas WHERE inCodigo = @inCodigo");
            }
            else
            {
                // Every SET entry needs a matching parameter below; columns missing from this
                // list, such as inCodigo itself, keep their stored values. The list includes
                // fields the insert methods never set, such as inViatura, teRequisicao and
                // moRetencao.
                sb.Append("UPDATE [tbVendas_Guias_Linhas]");
                sb.Append("      SET");
                sb.Append("		     [inEntidade] = @inEntidade");
                sb.Append("		    ,[dhData] = @dhData");
                // The line number and guide fields are written from the model, so this update can
                // move a line to another position or guide. The other lines are not renumbered.
                sb.Append("		    ,[inNumero_Linha] = @inNumero_Linha");
                sb.Append("		    ,[teGuia_Tipo] = @teGuia_Tipo");
                sb.Append("		    ,[inGuia_Numero] = @inGuia_Numero");
                sb.Append("		    ,[loGuia_Entrada] = @loGuia_Entrada");
                sb.Append("		    ,[loGuia_Saida] = @loGuia_Saida");
                sb.Append("		    ,[teDocumento_Tipo] = @teDocumento_Tipo");
                sb.Append("		    ,[inDocumento_Numero] = @inDocumento_Numero");
                sb.Append("		    ,[inDocumento_Codigo] = @inDocumento_Codigo");
                sb.Append("		    ,[loDocumento_Entrada] = @loDocumento_Entrada");
                sb.Append("		    ,[loDocumento_Saida] = @loDocumento_Saida");
                sb.Append("		    ,[teEncomenda_Tipo] = @teEncomenda_Tipo");
                sb.Append("		    ,[inEncomenda_Numero] = @inEncomenda_Numero");
                sb.Append("		    ,[inEncomenda_Codigo] = @inEncomenda_Codigo");
                sb.Append("		    ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                sb.Append("		    ,[loEncomenda_Saida] = @loEncomenda_Saida");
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

                ps.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
                // Dates are sent as text in yyyy-MM-dd HH:mm:ss form, which drops fractions of a
                // second, so 14:05:09.750 is stored as 14:05:09. The insert methods pass the
                // DateTime values directly instead.
                ps.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                ps.Add(new Connection.ParametrosSql("@inNumero_Linha", modelo.inNumero_Linha));
                ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
                ps.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Entrada", modelo.loDocumento_Entrada));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Saida", modelo.loDocumento_Saida));
                ps.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", modelo.teEncomenda_Tipo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Numero", modelo.inEncomenda_Numero));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", modelo.inEncomenda_Codigo));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", modelo.loEncomenda_Entrada));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Saida", modelo.loEncomenda_Saida));
                ps.Add(new Connection.ParametrosSql("@teGuia_Tipo", modelo.teGuia_Tipo));
                ps.Add(new Connection.ParametrosSql("@inGuia_Numero", modelo.inGuia_Numero));
                ps.Add(new Connection.ParametrosSql("@loGuia_Entrada", modelo.loGuia_Entrada));
                ps.Add(new Connection.ParametrosSql("@loGuia_Saida", modelo.loGuia_Saida));
                ps.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
                ps.Add(new Connection.ParametrosSql("@teArtigo_Codigo", modelo.teArtigo_Codigo));
                ps.Add(new Connection.ParametrosSql("@teReferencia", modelo.teReferencia));
                ps.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
                ps.Add(new Connection.ParametrosSql("@byArmazem", modelo.byArmazem));
                ps.Add(new Connection.ParametrosSql("@teUnidade", modelo.teUnidade));
                ps.Add(new Connection.ParametrosSql("@inViatura", modelo.inViatura));
                ps.Add(new Connection.ParametrosSql("@moPreco_Medio", modelo.moPreco_Medio));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", modelo.moPreco_Unitario_Bruto));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", modelo.moPreco_Unitario_Descontado));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", modelo.moPreco_Unitario_Liquido));
                ps.Add(new Connection.ParametrosSql("@nuQuantidade", modelo.nuQuantidade));
                ps.Add(new Connection.ParametrosSql("@nuLargura", modelo.nuLargura));
                ps.Add(new Connection.ParametrosSql("@nuAltura", modelo.nuAltura));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", modelo.nuDesconto_Linha_Primeiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", modelo.nuDesconto_Linha_Segundo_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", modelo.nuDesconto_Linha_Terceiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", modelo.nuDesconto_Linha_Quarto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", modelo.nuDesconto_Linha_Quinto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", modelo.nuDesconto_Linha_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", modelo.moDesconto_Linha_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", modelo.moDesconto_Linha_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", modelo.nuDesconto_Comercial_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", modelo.moDesconto_Comercial_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", modelo.moDesconto_Comercial_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", modelo.moDesconto_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", modelo.moDesconto_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", modelo.nuDesconto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuIva_Taxa", modelo.nuIva_Taxa));
                ps.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", modelo.moIva_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moIva_Total_Valor", modelo.moIva_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", modelo.moPreco_Total_Bruto));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", modelo.moPreco_Total_Descontado));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", modelo.moPreco_Total_Liquido));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Referencia", modelo.teComplementar_Referencia));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Marca", modelo.teComplementar_Marca));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Serie", modelo.teComplementar_Serie));
                ps.Add(new Connection.ParametrosSql("@loServico_Interno", modelo.loServico_Interno));
                ps.Add(new Connection.ParametrosSql("@loServico_Externo", modelo.loServico_Externo));
                ps.Add(new Connection.ParametrosSql("@loStock", modelo.loStock));
                ps.Add(new Connection.ParametrosSql("@loNumero_Serie", modelo.loNumero_Serie));
                ps.Add(new Connection.ParametrosSql("@tePosicao", modelo.tePosicao));
                ps.Add(new Connection.ParametrosSql("@loMovimentou_Stock", modelo.loMovimentou_Stock));
                ps.Add(new Connection.ParametrosSql("@loIntegrado", modelo.loIntegrado));
                ps.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", modelo.byIntegracao_Tipo));
                ps.Add(new Connection.ParametrosSql("@byPosto_Integrador", modelo.byPosto_Integrador));
                ps.Add(new Connection.ParametrosSql("@loComprado", modelo.loComprado));
                ps.Add(new Connection.ParametrosSql("@loGenerico", modelo.loGenerico));
                ps.Add(new Connection.ParametrosSql("@moCompra_Preco", modelo.moCompra_Preco));
                ps.Add(new Connection.ParametrosSql("@nuCompra_Desconto", modelo.nuCompra_Desconto));
                ps.Add(new Connection.ParametrosSql("@inCompra_Fornecedor", modelo.inCompra_Fornecedor));
                ps.Add(new Connection.ParametrosSql("@teCompra_Tipo", modelo.teCompra_Tipo));
                ps.Add(new Connection.ParametrosSql("@inCompra_Numero", modelo.inCompra_Numero));
                ps.Add(new Connection.ParametrosSql("@inCompras_Codigo", modelo.inCompras_Codigo));
                ps.Add(new Connection.ParametrosSql("@byCompras_Tipo", modelo.byCompras_Tipo));
                ps.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
                // dhData_Hora uses the same text format, as does dhData_Execucao below, so all
                // three date columns lose sub-second precision on every update.
                ps.Add(new Connection.ParametrosSql("@dhData_Hora", modelo.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                ps.Add(new Connection.ParametrosSql("@teRequisicao", modelo.teRequisicao));
                ps.Add(new Connection.ParametrosSql("@teProcesso", modelo.teProcesso));
                ps.Add(new Connection.ParametrosSql("@byFilial", modelo.byFilial));
                ps.Add(new Connection.ParametrosSql("@byVendedor", modelo.byVendedor));
                ps.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", modelo.teReferencia_Fornecedor));
                ps.Add(new Connection.ParametrosSql("@loRequisitar", modelo.loRequisitar));
                ps.Add(new Connection.ParametrosSql("@dhData_Execucao", modelo.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                ps.Add(new Connection.ParametrosSql("@inProduzido", modelo.inProduzido));
                ps.Add(new Connection.ParametrosSql("@loProducao", modelo.loProducao));
                ps.Add(new Connection.ParametrosSql("@inEquivalencia_Externa", modelo.inEquivalencia_Externa));
                ps.Add(new Connection.ParametrosSql("@loAcumulacao", modelo.loAcumulacao));
                ps.Add(new Connection.ParametrosSql("@moRetencao", modelo.moRetencao));
                ps.Add(new Connection.ParametrosSql("@nuRetencao_Taxa", modelo.nuRetencao_Taxa));
                ps.Add(new Connection.ParametrosSql("@inFuncionario", modelo.inFuncionario));
                ps.Add(new Connection.ParametrosSql("@teTempos", modelo.teTempos));
                ps.Add(new Connection.ParametrosSql("@nuTempo", modelo.nuTempo));
                ps.Add(new Connection.ParametrosSql("@inCentro", modelo.inCentro));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Com_Iva", modelo.moPreco_Unitario_Bruto_Com_Iva));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado_Com_Iva", modelo.moPreco_Total_Descontado_Com_Iva));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Real", modelo.moPreco_Unitario_Bruto_Real));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto_Unico", modelo.moPreco_Unitario_Bruto_Unico));
                ps.Add(new Connection.ParametrosSql("@loSeparados", modelo.loSeparados));
                ps.Add(new Connection.ParametrosSql("@loEnviado", modelo.loEnviado));
                ps.Add(new Connection.ParametrosSql("@inMotivo_Isencao", modelo.inMotivo_Isencao));
                ps.Add(new Connection.ParametrosSql("@nuSeparados_Quantidade", modelo.nuSeparados_Quantidade));
                // The parameters are added in a different order from the SET list; each one is
                // identified by its name.
                ps.Add(new Connection.ParametrosSql("@inDocumento_Codigo", modelo.inDocumento_Codigo));
            }
            // Added outside the branch so both the DELETE and the UPDATE find the row by its code.
            ps.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));

            try
            {
                // One statement changes the whole row, so either all listed columns are written
                // or, if it throws, false is returned with the message.
                coneccao.SetExecuta(sb.ToString(), ps);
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
        /// Método que retorna os registos da tabela
        /// </summary>
        /// <returns>Lista de registos</returns>
        public List<tbVendas_Guias_Linhas_Model> DevolveRegistos(int inCodigo,
                                                                 int inGuia_Numero,
                                                                 string teGuia_Tipo,
                                                                 string teReferencia,
                                                                 string teDescricao,
                                                                 int inEntidade,
                                                                 string ficheiro)
        {

            // Each argument either puts a filter fragment at its placeholder in the query file or
            // erases the placeholder. The file must therefore contain the tokens @inCodigo,
            // @inGuia_Numero, @teGuia_Tipo, @teReferencia, @teDescricao and @inEntidade, at points
            // where an AND condition may follow.
            string filtro = "";
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            // The SQL comes from the file the caller names, read again on each call through
            // QueryPrincipal.
            string sqlScript = QueryPrincipal(ficheiro);

            // Zero or a negative number means no filter: inCodigo 0, for instance, removes the
            // token and leaves the file's query unfiltered on that field.
            if (inCodigo > 0)
            {
                filtro += " AND tbVendas_Guias_Linhas.inCodigo = " + "@" + "inCodigo";
                // String.Replace does not rescan the text it inserts, so the @inCodigo inside the
                // fragment stays as a real SQL parameter instead of being replaced again. Every
                // occurrence of the token in the file gets the fragment.
                sqlScript = sqlScript.Replace("@" + "inCodigo", filtro);
                ps.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "inCodigo", "");
            }

            // The guide number is an exact match, bound as a parameter rather than written into
            // the text.
            if (inGuia_Numero > 0)
            {
                filtro = " AND tbVendas_Guias_Linhas.inGuia_Numero = " + "@" + "inGuia_Numero";
                sqlScript = sqlScript.Replace("@" + "inGuia_Numero", filtro);
                ps.Add(new Connection.ParametrosSql("inGuia_Numero", inGuia_Numero.ToString()));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "inGuia_Numero", "");
            }

            // Text filters use LIKE with % on both sides, so they match anywhere in the column: a
            // teGuia_Tipo of GT matches any type containing GT. A null or empty argument removes
            // the token and applies no filter.
            if (!String.IsNullOrEmpty(teGuia_Tipo))
            {
                // The fragment joins '%' + @teGuia_Tipo + '%' inside SQL, so the value stays a
                // bound parameter and only the wildcards are literal text.
                filtro = " AND tbVendas_Guias_Linhas.teGuia_Tipo LIKE" + "'" + "%" + "'+" + "@" + "teGuia_Tipo" + "+" + "'" + "%" + "'" + " ";
                sqlScript = sqlScript.Replace("@" + "teGuia_Tipo", filtro);
                ps.Add(new Connection.ParametrosSql("teGuia_Tipo", teGuia_Tipo));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "teGuia_Tipo", "");
            }

            // The reference filter works the same way. A % or _ inside the value acts as a LIKE
            // wildcard.
            if (!String.IsNullOrEmpty(teReferencia))
            {
                filtro = " AND tbVendas_Guias_Linhas.teReferencia LIKE" + "'" + "%" + "'+" + "@" + "teReferencia" + "+" + "'" + "%" + "'" + " ";
                sqlScript = sqlScript.Replace("@" + "teReferencia", filtro);
                ps.Add(new Connection.ParametrosSql("teReferencia", teReferencia));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "teReferencia", "");
            }

            // The description filter follows the same substring rule.
            if (!String.IsNullOrEmpty(teDescricao))
            {
                filtro = " AND tbVendas_Guias_Linhas.teDescricao LIKE" + "'" + "%" + "'+" + "@" + "teDescricao" + "+" + "'" + "%" + "'" + " ";
                sqlScript = sqlScript.Replace("@" + "teDescricao", filtro);
                ps.Add(new Connection.ParametrosSql("teDescricao", teDescricao));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "teDescricao", "");
            }

            // A positive entity adds its condition at the @inEntidade token; otherwise the token
            // is removed.
            if (inEntidade > 0)
            {
                filtro += " AND tbVendas_Guias_Linhas.inEntidade = " + "@" + "inEntidade";
                sqlScript = sqlScript.Replace("@" + "inEntidade", filtro);
                ps.Add(new Connection.ParametrosSql("inEntidade", inEntidade.ToString()));
            }
            else
            {
                sqlScript = sqlScript.Replace("@" + "inEntidade", "");
            }

            //Converte em List<model>
            var retorno = (coneccao.GetRegistos(sqlScript, ps).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Guias_Linhas_Model(tabela))).ToList();

            // Each row of the first result table becomes a model through the model's DataRow
            // constructor, so the file's SELECT must return the columns that constructor reads. No
            // rows gives an empty list.
            return retorno;
        }

        /// <summary>
        /// Método que retorna os registos da tabela com a matricula como parametro
        /// </summary>
        /// <returns>Lista de registos</returns>
        public List<tbVendas_Guias_Linhas_Simples_Model> DevolveRegistosMatricula(int inGuia_Numero,
                                                                           string teGuia_Tipo,
                                                                           string matricula)
        {
            // Returns a reduced view of a guide's lines whose teProcesso equals the given plate,
            // comparing both sides with hyphens removed.
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            // Null columns come back as 0 or empty text through ISNULL, so the simple model never
            // receives DBNull for these five fields. The (nolock) hint reads without taking shared
            // locks. The guide number is formatted into the text as an integer, while the type and
            // plate are bound parameters.
            string sqlScript = "SELECT " +
                               "    ISNULL(tbVendas_Guias_Linhas.inNumero_Linha, 0) inNumero_Linha, " +
                               "    ISNULL(tbVendas_Guias_Linhas.inArtigo, 0) inArtigo, " +
                               "    ISNULL(tbVendas_Guias_Linhas.teReferencia, '') teReferencia, " +
                               "    ISNULL(tbVendas_Guias_Linhas.teDescricao, '') teDescricao, " +
                               "    ISNULL(tbVendas_Guias_Linhas.nuQuantidade, 0) nuQuantidade " +
                               "FROM tbVendas_Guias_Linhas (nolock) " +
                               string.Format("WHERE tbVendas_Guias_Linhas.teGuia_Tipo=@teEncomenda_Tipo AND tbVendas_Guias_Linhas.inGuia_Numero={0} AND REPLACE(tbVendas_Guias_Linhas.teProcesso, '-', '')=@matricula", inGuia_Numero);

            // @teEncomenda_Tipo carries the guide type and is compared with teGuia_Tipo. A null
            // type becomes an empty string and then matches only rows whose type is empty.
            ps.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", teGuia_Tipo ?? ""));
            // Hyphens are stripped on both sides, so 12-AB-34 and 12AB34 find the same lines. A
            // null matricula throws NullReferenceException here, before any query runs.
            ps.Add(new Connection.ParametrosSql("@matricula", matricula.Replace("-", "")));

            //Converte em List<model>
            var retorno = coneccao.GetRegistos(sqlScript, ps).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Guias_Linhas_Simples_Model(tabela)).ToList();

            // The list has one element per matching line; no match gives an empty list.
            return retorno;
        }

        /// <summary>
        /// Metodo que insere um registo numa tabela
        /// </summary>

        public List<int> AdicionaLinha_Diversos(List<tbVendas_Guias_Linhas_Model> modelo, bool trataNulos, out string saiMensagem)
        {
            // A reduced variant of AdicionaLinha. The code is again computed by MAX+1, but
            // description and reference are never looked up, fewer columns are inserted, and some
            // values come straight from the model even when prices are calculated.
            List<int> inCodigosRetorno = new List<int>();
            string sqlExpression = string.Empty;
            int inCodigo = 0;
            decimal moPreco_Unitario_Bruto_Prov = 0;
            int inIva_Taxa_Prov = 0;
            int inNumero_Linha_Prov = 0;
            string teUnidade = "";
            string teReferencia_Prov = "";
            string teDescricao_Prov = "";
            decimal moIva_Total_Valor = 0;
            decimal moIva_Unitario_Valor = 0;
            decimal moPreco_Total_Bruto_Prov = 0;
            decimal moPreco_Total_Descontado_Prov = 0;
            decimal moPreco_Total_Liquido_Prov = 0;
            decimal moPreco_Unitario_Liquido_Prov = 0;

            // As in the other insert methods, the message ends up holding only the last failure.
            saiMensagem = "OK";

            // The lookups for the code, the line number and, when calculating, the article's
            // price, rate and unit run outside the try block, so their exceptions leave the
            // method.
            foreach (var item in modelo)
            {
                //Calcula o código da nova linha
                inCodigo = int.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Guias_Linhas").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;

                //Calcula o número da nova linha
                inNumero_Linha_Prov = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Guias_Linhas WHERE inGuia_Numero = " + item.inGuia_Numero + " AND teGuia_Tipo = @teGuia_Tipo", new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo ?? "") }).Tables[0].Rows[0].ItemArray[0]);

                // Description and reference are copied from the model in every case, even when
                // empty and even for a real article number.
                teDescricao_Prov = item.teDescricao;
                teReferencia_Prov = item.teReferencia;

                // Calculation covers price, rate, unit, VAT values and the totals. With price
                // 10.00, quantity 3 and rate 23 it gives total VAT 6.90, unit VAT 2.30, gross and
                // discounted totals of 30.00 and a net total of 36.90.
                if (item.nmCalculaPrecos == true && item.inArtigo != -2)
                {
                    moPreco_Unitario_Bruto_Prov = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) " + "FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    inIva_Taxa_Prov = int.Parse(coneccao.GetRegistos("SELECT nuTaxa " + "FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo " + "WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" + item.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    moIva_Total_Valor = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade) * ((decimal)inIva_Taxa_Prov / 100);
                    moIva_Unitario_Valor = moPreco_Unitario_Bruto_Prov * ((decimal)inIva_Taxa_Prov / 100);
                    moPreco_Total_Bruto_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    moPreco_Total_Descontado_Prov = (moPreco_Unitario_Bruto_Prov * (decimal)item.nuQuantidade);
                    moPreco_Total_Liquido_Prov = moPreco_Total_Descontado_Prov * ((decimal)inIva_Taxa_Prov / 100 + 1);
                    // The unit net price is taken from the model even in the calculated branch, so
                    // it is not derived from the article price and rate.
                    moPreco_Unitario_Liquido_Prov = item.moPreco_Unitario_Liquido;

                }
                else
                {
                    // Without calculation, all money values and the rate come from the model, with
                    // the rate truncated to a whole number by the cast.
                    moPreco_Unitario_Bruto_Prov = (decimal)item.moPreco_Unitario_Bruto;
                    inIva_Taxa_Prov = (int)item.nuIva_Taxa;
                    teUnidade = item.teUnidade;

                    moIva_Total_Valor = item.moIva_Total_Valor;
                    moIva_Unitario_Valor = item.moIva_Unitario_Valor;
                    moPreco_Total_Bruto_Prov = item.moPreco_Total_Bruto;
                    moPreco_Total_Descontado_Prov = item.moPreco_Total_Descontado;
                    moPreco_Total_Liquido_Prov = item.moPreco_Total_Liquido;
                    moPreco_Unitario_Liquido_Prov = item.moPreco_Unitario_Liquido;
                }

                // This statement leaves out columns that AdicionaLinha writes: tePosicao,
                // moPreco_Medio, the two VAT-inclusive prices, dhData_Execucao, the three document
                // fields, dhData_Hora, nuSeparados_Quantidade and the three purchase fields. Those
                // columns get what the table assigns to omitted columns.
                sqlExpression = " INSERT INTO tbVendas_Guias_Linhas " +
		                       "  ( " +
		                       "       inCodigo, " +
		                       "       inEntidade, " +
		                       "       dhData, " +
		                       "       inNumero_Linha, " +
		                       "       teGuia_Tipo, " +
                               "       inGuia_Numero, " +
		                       "       inArtigo, " +
		                       "       teArtigo_Codigo, " +
		                       "       teReferencia, " +
		                       "       teDescricao, " +
		                       "       byArmazem, " +
		                       "       teUnidade, " +
		                       "       nuQuantidade, " +
		                       "       nuIva_Taxa, " +
		                       "       teComplementar_Referencia, " +
		                       "       teComplementar_Marca, " +
		                       "       loStock, " +
		                       "       byOperador, " +
		                       "       teProcesso, " +
		                       "       byFilial, " +
		                       "       loGuia_Entrada, " +
		                       "       loGuia_Saida, " +
		                       "       loDocumento_Entrada, " +
		                       "       loDocumento_Saida, " +
		                       "       loEncomenda_Entrada, " +
		                       "       loEncomenda_Saida, " +
		                       "       loServico_Interno, " +
		                       "       loServico_Externo, " +
		                       "       loSeparados, " +
		                       "       loNumero_Serie, " +
		                       "       loMovimentou_Stock, " +
		                       "       loIntegrado, " +
		                       "       loComprado, " +
		                       "       loGenerico, " +
		                       "       nuLargura, " +
		                       "       nuAltura, " +
		                       "       moPreco_Unitario_Bruto, " +
		                       "       moPreco_Unitario_Liquido, " +
		                       "       moIva_Unitario_Valor, " +
		                       "       moIva_Total_Valor, " +
		                       "       moPreco_Total_Bruto, " +
		                       "       moPreco_Total_Descontado, " +
		                       "       moPreco_Total_Liquido, " +
		                       "       nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "       nuDesconto_Linha_Segundo_Percentagem , " +
		                       "       nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "       nuDesconto_Linha_Quarto_Percentagem , " +
		                       "       nuDesconto_Linha_Quinto_Percentagem , " +
		                       "       nuDesconto_Linha_Percentagem , " +
		                       "       moDesconto_Linha_Unitario_Valor , " +
		                       "       moDesconto_Linha_Total_Valor , " +
		                       "       nuDesconto_Comercial_Percentagem , " +
		                       "       moDesconto_Comercial_Unitario_Valor , " +
		                       "       moDesconto_Comercial_Total_Valor , " +
		                       "       moDesconto_Unitario_Valor , " +
		                       "       moDesconto_Total_Valor , " +
		                       "       nuDesconto_Percentagem, " +
                               "       inCentro, " +
                               "       inMotivo_Isencao, " +
                               "       moPreco_Unitario_Descontado, " +
                               "       teEncomenda_Tipo, " +
                               "       inEncomenda_Codigo, " +
                               "       inEncomenda_Numero, " +
                               "       byIntegracao_Tipo " +
                               "   ) " +
	                           "   VALUES " +
	                           "  ( " +
		                       "   @inCodigo, " +
		                       "   @inEntidade, " +
		                       "   @dhData, " +
		                       "   @inNumero_Linha, " +
		                       "   @teGuia_Tipo, " +
                               "   @inGuia_Numero, " +
		                       "   @inArtigo, " +
		                       "   @teArtigo_Codigo, " +
		                       "   @teReferencia, " +
		                       "   @teDescricao, " +
		                       "   @byArmazem, " +
		                       "   @teUnidade, " +
		                       "   @nuQuantidade, " +
		                       "   @nuIva_Taxa, " +
		                       "   @teComplementar_Referencia, " +
		                       "   @teComplementar_Marca, " +
		                       "   @loStock, " +
		                       "   @byOperador, " +
		                       "   @teProcesso, " +
		                       "   @byFilial, " +
		                       "   @loGuia_Entrada, " +
		                       "   @loGuia_Saida, " +
		                       "   @loDocumento_Entrada, " +
		                       "   @loDocumento_Saida, " +
		                       "   @loEncomenda_Entrada, " +
		                       "   @loEncomenda_Saida, " +
		                       "   @loServico_Interno, " +
		                       "   @loServico_Externo, " +
		                       "   @loSeparados, " +
		                       "   @loNumero_Serie, " +
		                       "   @loMovimentou_Stock, " +
		                       "   @loIntegrado, " +
		                       "   @loComprado, " +
		                       "   @loGenerico, " +
		                       "   @nuLargura, " +
		                       "   @nuAltura, " +
		                       "   @moPreco_Unitario_Bruto, " +
		                       "   @moPreco_Unitario_Liquido, " +
		                       "   @moIva_Unitario_Valor, " +
		                       "   @moIva_Total_Valor, " +
		                       "   @moPreco_Total_Bruto, " +
		                       "   @moPreco_Total_Descontado, " +
		                       "   @moPreco_Total_Liquido, " +
		                       "   @nuDesconto_Linha_Primeiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Segundo_Percentagem , " +
		                       "   @nuDesconto_Linha_Terceiro_Percentagem , " +
		                       "   @nuDesconto_Linha_Quarto_Percentagem , " +
		                       "   @nuDesconto_Linha_Quinto_Percentagem , " +
		                       "   @nuDesconto_Linha_Percentagem , " +
		                       "   @moDesconto_Linha_Unitario_Valor , " +
		                       "   @moDesconto_Linha_Total_Valor , " +
		                       "   @nuDesconto_Comercial_Percentagem , " +
		                       "   @moDesconto_Comercial_Unitario_Valor , " +
		                       "   @moDesconto_Comercial_Total_Valor , " +
		                       "   @moDesconto_Unitario_Valor , " +
		                       "   @moDesconto_Total_Valor , " +
		                       "   @nuDesconto_Percentagem, " +
                               "   @inCentro, " +
                               "   @inMotivo_Isencao, " +
                               "   @moPreco_Unitario_Descontado, " +
                               "   @teEncomenda_Tipo, " +
                               "   @inEncomenda_Codigo, " +
                               "   @inEncomenda_Numero, " +
                               "   @byIntegracao_Tipo " +
                               "   ) ";

                // The parameter set matches the shorter column list one for one.
                List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
                ps.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                ps.Add(new Connection.ParametrosSql("@inEntidade", item.inEntidade));
                ps.Add(new Connection.ParametrosSql("@dhData", item.dhData));
                ps.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha_Prov));
                ps.Add(new Connection.ParametrosSql("@teGuia_Tipo", item.teGuia_Tipo));
                ps.Add(new Connection.ParametrosSql("@inGuia_Numero", item.inGuia_Numero));
                ps.Add(new Connection.ParametrosSql("@inArtigo", item.inArtigo));
                ps.Add(new Connection.ParametrosSql("@teArtigo_Codigo", item.teArtigo_Codigo));
                ps.Add(new Connection.ParametrosSql("@teReferencia", teReferencia_Prov));
                ps.Add(new Connection.ParametrosSql("@teDescricao", teDescricao_Prov));
                ps.Add(new Connection.ParametrosSql("@byArmazem", item.byArmazem));
                ps.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                ps.Add(new Connection.ParametrosSql("@nuQuantidade", item.nuQuantidade));
                ps.Add(new Connection.ParametrosSql("@nuIva_Taxa", inIva_Taxa_Prov));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Referencia", item.teComplementar_Referencia));
                ps.Add(new Connection.ParametrosSql("@teComplementar_Marca", item.teComplementar_Marca));
                ps.Add(new Connection.ParametrosSql("@loStock", item.loStock));
                ps.Add(new Connection.ParametrosSql("@byOperador", item.byOperador));
                ps.Add(new Connection.ParametrosSql("@teProcesso", item.teProcesso));
                ps.Add(new Connection.ParametrosSql("@byFilial", item.byFilial));
                ps.Add(new Connection.ParametrosSql("@loGuia_Entrada", item.loGuia_Entrada));
                ps.Add(new Connection.ParametrosSql("@loGuia_Saida", item.loGuia_Saida));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Entrada", item.loDocumento_Entrada));
                ps.Add(new Connection.ParametrosSql("@loDocumento_Saida", item.loDocumento_Saida));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", item.loEncomenda_Entrada));
                ps.Add(new Connection.ParametrosSql("@loEncomenda_Saida", item.loEncomenda_Saida));
                ps.Add(new Connection.ParametrosSql("@loServico_Interno", item.loServico_Interno));
                ps.Add(new Connection.ParametrosSql("@loServico_Externo", item.loServico_Externo));
                ps.Add(new Connection.ParametrosSql("@loSeparados", item.loSeparados));
                ps.Add(new Connection.ParametrosSql("@loNumero_Serie", item.loNumero_Serie));
                ps.Add(new Connection.ParametrosSql("@loMovimentou_Stock", item.loMovimentou_Stock));
                ps.Add(new Connection.ParametrosSql("@loIntegrado", item.loIntegrado));
                ps.Add(new Connection.ParametrosSql("@loComprado", item.loComprado));
                ps.Add(new Connection.ParametrosSql("@loGenerico", item.loGenerico));
                ps.Add(new Connection.ParametrosSql("@nuLargura", item.nuLargura));
                ps.Add(new Connection.ParametrosSql("@nuAltura", item.nuAltura));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado_Prov));
                ps.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido_Prov));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", item.nuDesconto_Linha_Primeiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", item.nuDesconto_Linha_Segundo_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", item.nuDesconto_Linha_Terceiro_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", item.nuDesconto_Linha_Quarto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", item.nuDesconto_Linha_Quinto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", item.nuDesconto_Linha_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", item.moDesconto_Linha_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", item.moDesconto_Linha_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", item.nuDesconto_Comercial_Percentagem));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", item.moDesconto_Comercial_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", item.moDesconto_Comercial_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", item.moDesconto_Unitario_Valor));
                ps.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", item.moDesconto_Total_Valor));
                ps.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", item.nuDesconto_Percentagem));
                ps.Add(new Connection.ParametrosSql("@inCentro", item.inCentro));
                ps.Add(new Connection.ParametrosSql("@inMotivo_Isencao", item.inMotivo_Isencao));
                // The discounted unit price is the model's own value in both branches, whereas
                // AdicionaLinha sets it to the gross unit price when calculating.
                ps.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", item.moPreco_Unitario_Descontado));
                ps.Add(new Connection.ParametrosSql("@teEncomenda_Tipo", item.teEncomenda_Tipo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Codigo", item.inEncomenda_Codigo));
                ps.Add(new Connection.ParametrosSql("@inEncomenda_Numero", item.inEncomenda_Numero));
                ps.Add(new Connection.ParametrosSql("@byIntegracao_Tipo", item.byIntegracao_Tipo));

                // Errors are handled per model as before: 0 for a failed insert, the computed code
                // for a successful one.
                try
                {
                    coneccao.SetExecuta(sqlExpression, ps);
                    inCodigosRetorno.Add(inCodigo);

                }
                catch (Exception ex)
                {
                    inCodigosRetorno.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            // The null-handling procedure runs once at the end, as in the other insert methods.
            if (trataNulos)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Guias_Linhas'");
                }
                catch (Exception ex)
                {
                    saiMensagem = ex.Message;
                }
            }

            return inCodigosRetorno;
        }

        /// <summary>
        /// Metodo que altera a linha referente a uma guia através dos novos valores dos campos Numero e Tipo do Documento e do Codigo
        /// </summary>

        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            // Links one line, found by inCodigo, to a document by writing its number, type and
            // code; all other columns keep their stored values.
            StringBuilder strScript = new StringBuilder();
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();

            strScript.Append("UPDATE [tbVendas_Guias_Linhas]");
            strScript.Append("      SET");
            strScript.Append("		     [inDocumento_Numero] = @inDocumento_Numero");
            strScript.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
            strScript.Append("		     ,[inDocumento_Codigo] = @inDocumento_Codigo");
            strScript.Append("		WHERE inCodigo = @inCodigo");


            ps.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            ps.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            ps.Add(new Connection.ParametrosSql("@inDocumento_Codigo", inDocumento_Codigo));
            // The line code is sent as text, while the document values keep their own types.
            ps.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));

            // Returns false with the exception message on failure; the number of affected rows is
            // not checked here.
            try
            {
                coneccao.SetExecuta(strScript.ToString(), ps);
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
        /// Método que retorna os registos da tabela, versão simplificada
        /// </summary>
        /// <returns>Lista de registos</returns>
        public List<tbVendas_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inGuiaNumero,
                                                                 string teGuiaTipo)
        {
            // Returns, for each line, only the guide number, type and entry/exit flags, so a guide
            // with three lines yields three elements.
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();

            string sqlScript = "";
            sqlScript += " SELECT ";
            sqlScript += "      inGuia_Numero 'inGuia_Numero' ";
            sqlScript += "      ,teGuia_Tipo 'teGuia_Tipo' ";
            sqlScript += "      ,loGuia_Entrada 'loGuia_Entrada' ";
            sqlScript += "      ,loGuia_Saida 'loGuia_Saida' ";
            sqlScript += " FROM tbVendas_Guias_Linhas (nolock) ";
            // The base condition skips lines whose guide number is 0 or below, and gives the
            // optional filters a WHERE clause to join with AND.
            sqlScript += " WHERE inGuia_Numero > 0 ";

            // A non-positive guide number adds no filter and returns lines of every guide. A
            // positive number is formatted into the text as an integer.
            if (inGuiaNumero > 0)
            {
                sqlScript += string.Format(" AND inGuia_Numero = {0} ", inGuiaNumero);
            }

            // The type filter is an exact match bound as a parameter, unlike the LIKE match in
            // DevolveRegistos.
            if (!String.IsNullOrEmpty(teGuiaTipo))
            {
                sqlScript += " AND teGuia_Tipo = @teGuiaTipo ";
                ps.Add(new Connection.ParametrosSql("@teGuiaTipo", teGuiaTipo));
            }

            //Converte em List<model>
            var retorno = (coneccao.GetRegistos(sqlScript, ps).Tables[0].AsEnumerable().Select(tabela => new tbVendas_Guias_Simplificado_Model(tabela))).ToList();

            // Each row maps through the simplified model's DataRow constructor; the aliases above
            // repeat each column's own name.
            return retorno;
        }

        /// <summary>
        /// Metodo que altera os campos de compras quando uma encomenda tem uma compra associada na tbVendas_Guias_Linhas
        /// </summary>
        public bool AlteraCamposCompra(tbVendas_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            // Finds lines by guide number, guide type and line number rather than by inCodigo, so
            // every row sharing that triple gets the purchase type, number and kind. The model's
            // inCodigo is not used. The parameter names say Documento but carry the guide fields.
            string sqlExp = "UPDATE tbVendas_Guias_Linhas SET teCompra_Tipo=@teCompraTipo, inCompra_Numero=@inCompraNumero, byCompras_Tipo=@byComprasTipo " +
                "WHERE inGuia_Numero=@inDocumentoNumero AND teGuia_Tipo=@teDocumentoTipo AND inNumero_Linha=@inNumeroLinha";

            // A collection initializer builds all six bindings up front, since this statement has
            // no optional parts.
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@teCompraTipo", modelo.teCompra_Tipo),
                new Connection.ParametrosSql("@inCompraNumero", modelo.inCompra_Numero),
                new Connection.ParametrosSql("@byComprasTipo", modelo.byCompras_Tipo),
                new Connection.ParametrosSql("@inDocumentoNumero", modelo.inGuia_Numero),
                new Connection.ParametrosSql("@teDocumentoTipo", modelo.teGuia_Tipo),
                new Connection.ParametrosSql("@inNumeroLinha", modelo.inNumero_Linha)
            };

            try
            {
                coneccao.SetExecuta(sqlExp, ps);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike most methods here, the failure message is prefixed with Erro:.
                saiMensagem = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Metodo que apaga uma linha com base no codigo
        /// </summary>
        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            // Removes the rows with this code, with no quantity check and no renumbering of the
            // guide's remaining lines.
            string sqlExp = "DELETE FROM tbVendas_Guias_Linhas WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo", inCodigo),
            };

            try
            {
                // True says only that the DELETE did not throw; a code with no row is not reported
                // differently here.
                coneccao.SetExecuta(sqlExp, ps);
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
