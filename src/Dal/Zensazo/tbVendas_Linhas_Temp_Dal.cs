/*
 * Reads, inserts, updates and deletes rows of tbVendas_Linhas_Temp, where each row is one line of
 * a sales document identified by the pair teDocumento_Tipo and inDocumento_Numero. Every method
 * goes through the single Connection built in the constructor, using GetRegistos for lookups and
 * SetExecuta for writes. Inserts, updates, deletes and the document filters pass values as named
 * parameters, whose names must match the placeholders in the command text. The two insert methods
 * assign inCodigo and inNumero_Linha themselves from MAX queries, can compute prices and VAT from
 * tbArtigos, and report a per-row outcome in a list. AlteraLinha and ApagaLinha find rows by
 * inCodigo, and DevolveRegistos loads a SELECT from a file through QueryPrincipal and fills in its
 * filter tokens before mapping the rows to models.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Data-access class for temporary sales lines. An instance is bound to one database through
    /// the connection created in its constructor and holds no other state, so each method call
    /// stands alone apart from the rows it leaves in the table.
    /// </summary>
    public class tbVendas_Linhas_Temp_Dal
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bd">String. Nome da Base de Dados</param>
        public tbVendas_Linhas_Temp_Dal(string bd)
        {
            // Every method of the instance sends its queries through this one Connection, so the
            // database chosen here applies to all reads and writes the instance makes.
            coneccao = new Connection(bd);
        }

        #endregion

        #region Variaveis

        //Ligação à BD
        private Connection coneccao;

        #endregion

        #region Devolve Registos

        /// <summary>
        /// Query principal
        /// </summary>
        /// <param name="ficheiro">String</param>
        /// <returns></returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the whole file into one string. The builder receives a single Append, so the
            // returned text is the file content unchanged, and DevolveRegistos edits that text
            // before running it.
            var sql = new System.Text.StringBuilder();
            // A relative path resolves against the process's current directory, and a missing file
            // makes the StreamReader constructor throw before anything is read.
            StreamReader ficheiroSQL = new StreamReader(ficheiro);
            sql.Append(ficheiroSQL.ReadToEnd());
            // Releases the file handle once the content is in memory, before the text is handed
            // back to the caller.
            ficheiroSQL.Close();
            return sql.ToString();
        }


        #endregion

        #region Define Metodos

        /// <summary>
        /// Recebe uma lista de modelos e insere um a um na Base de Dados "em massa"
        /// Se a lista não tiver registos nada é inserido
        /// </summary>
        /// <param name="modelo">Lista<tbVendas_Linhas_Temp_Model></param>
        /// <param name="trataNulos">Boolean: Se True, executa a Stored Procedure WebTrataCamposNulls após o Insert da(s) linha(s)</param>
        /// <param name="saiMensagem">String: mensagem da Exception</param>
        /// <returns></returns>
        public List<int> AdicionaLinha(List<tbVendas_Linhas_Temp_Model> modelo, Boolean trataNulos, out string saiMensagem)
        {
            // Gets one entry per model, in the order of the input list: the inCodigo given to the
            // row when its insert succeeds, or 0 when it fails. Callers can therefore match
            // results to models by position.
            List<int> inCodigoAfetado = new List<int>();

            //Valores a serem inseridos            

            string sql = string.Empty;
            // These working values are declared once outside the loop and overwritten for every
            // model. Each branch below assigns every one of them that the insert reads, so no
            // value carries over from a previous model.
            int inCodigo = 0;
            int inNumero_Linha = 0;
            // Money values are decimal, so the products and percentage divisions below keep exact
            // base-10 results instead of binary floating-point approximations.
            decimal moPreco_Unitario_Bruto = 0;
            // The VAT rate is held as an int, that is, whole percentage points. Int32.Parse in the
            // computed branch needs the nuTaxa text from tbIva to be a whole number.
            int nuIva_Taxa = 0;
            string teUnidade = "";
            string teReferencia = "";
            string teDescricao = "";
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal moPreco_Total_Bruto = 0;
            decimal moPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;

            // Starts as OK and is overwritten only by failures; a later successful insert does not
            // reset it. After the loop it holds the message of the last failure, or OK if none
            // occurred. An empty list returns an empty result with OK, unless the stored-procedure
            // step below fails.
            saiMensagem = "OK";
            // Each model is handled on its own: a new code and line number are computed, the text
            // and price fields are resolved, and the row is inserted. A failed insert does not
            // stop the models that follow.
            foreach (tbVendas_Linhas_Temp_Model itemM in modelo)
            {
                // The new code is the table's highest inCodigo plus one, read again for each model
                // so that inserts in one call get consecutive codes. ISNULL turns an empty table's
                // NULL into 1, so the first row ever written gets code 2. With an existing maximum
                // of 57, the next rows get 58, 59 and so on. A failed insert leaves the maximum
                // unchanged, so the next model gets the same number.
                inCodigo = Int32.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Linhas_Temp").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;
                // A separate parameter list for the line-number query, because the insert's lstP
                // is built later and uses different names.
                List<Connection.ParametrosSql> lstL = new List<Connection.ParametrosSql>();
                lstL.Add(new Connection.ParametrosSql("@inDocumento_Numero", itemM.inDocumento_Numero.ToString()));
                // A null document type becomes an empty string for this lookup only.
                lstL.Add(new Connection.ParametrosSql("@teDocumento_Tipo", itemM.teDocumento_Tipo ?? ""));
                inNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Linhas_Temp WHERE inDocumento_Numero = @inDocumento_Numero"
                                                                    + " AND teDocumento_Tipo = @teDocumento_Tipo", lstL).Tables[0].Rows[0].ItemArray[0]);
                // Values -2, -1 and 0 of inArtigo are treated as not pointing to a tbArtigos row,
                // so for those the text fields come from the model; any other value is looked up
                // by inNumero. Each lookup reads Rows[0], so an article number with no matching
                // row throws here. That happens outside the insert's try block, so the exception
                // leaves the method, and rows already sent by SetExecuta are not undone by this
                // code.
                if (itemM.inArtigo != -2 && itemM.inArtigo != -1 && itemM.inArtigo != 0)
                {
                    // A non-empty description on the model is kept. Only an empty or null
                    // description is replaced by the article's teDesignacao, and ISNULL gives an
                    // empty string when that column is NULL.
                    teDescricao = string.IsNullOrEmpty(itemM.teDescricao) ? coneccao.GetRegistos("SELECT ISNULL(teDesignacao, '')  FROM tbArtigos WHERE inNumero = " + itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString() : itemM.teDescricao;
                    // In this branch the reference always comes from the article, so any
                    // teReferencia set on the model is ignored.
                    teReferencia = coneccao.GetRegistos("SELECT ISNULL(teReferencia, '')  FROM tbArtigos WHERE inNumero = " + itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();
                }
                else
                {
                    // For the special article values, description and reference pass through from
                    // the model unchanged, null included.
                    teDescricao = itemM.teDescricao;
                    teReferencia = itemM.teReferencia;
                }

                // calculo de preços
                if (itemM.nmCalculaPrecos && itemM.inArtigo != -2)
                {
                    //Vai buscar o preço de venda na tabela de artigos
                    moPreco_Unitario_Bruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    //Vai buscar a taxa de iva correspondente ao artigo
                    nuIva_Taxa = Int32.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    //Vai buscar a unidade de stock do artigo
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();
                    //Calcula o valor total do imposto
                    moIva_Total_Valor = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade) * ((decimal)nuIva_Taxa / 100);
                    //Calcula o preço unitário do imposto
                    moIva_Unitario_Valor = moPreco_Unitario_Bruto * ((decimal)nuIva_Taxa / 100);
                    //Calcula o preço total bruto
                    moPreco_Total_Bruto = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade);
                    //Calcula o preço total desconto (como a entidade não permite desconto fica igual ao preço total bruto)
                    moPreco_Total_Descontado = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade);
                    //Calcula o preço total liquido
                    moPreco_Total_Liquido = moPreco_Total_Descontado * (((decimal)nuIva_Taxa / 100) + 1);
                    //Preço unitário líquido do modelo
                    moPreco_Unitario_Liquido = itemM.moPreco_Unitario_Liquido;

                }
                else
                {
                    // Reached when nmCalculaPrecos is false or inArtigo is -2; every price, VAT
                    // and unit value is then taken from the model as supplied. In the other case,
                    // the block above reads price, rate and unit from tbArtigos and derives the
                    // totals from them. For a price of 10.00, quantity 3 and rate 23, it gives a
                    // VAT total of 6.90, unit VAT of 2.30, gross and discounted totals of 30.00,
                    // and a net total of 36.90.
                    moPreco_Unitario_Bruto = (decimal)itemM.moPreco_Unitario_Bruto;
                    // In the computed branch the whole-number rate is converted to decimal before
                    // dividing by 100, so 23 becomes 0.23 and not the 0 that integer division
                    // would give.
                    nuIva_Taxa = (int)itemM.nuIva_Taxa;
                    teUnidade = itemM.teUnidade;
                    moIva_Total_Valor = itemM.moIva_Total_Valor;
                    moIva_Unitario_Valor = itemM.moIva_Unitario_Valor;
                    moPreco_Total_Bruto = itemM.moPreco_Total_Bruto;
                    moPreco_Total_Descontado = itemM.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = itemM.moPreco_Total_Liquido;
                    // In both branches the unit net price is the model's value; it is never
                    // derived from the looked-up sale price.
                    moPreco_Unitario_Liquido = itemM.moPreco_Unitario_Liquido;
                }


                #region sql
                // Each column in the first list pairs by position with the placeholder in the same
                // position of VALUES, and every placeholder must also be added to lstP below under
                // the same name. Adding or removing a column means changing all three places. This
                // list includes moPreco_Medio, which the AdicionaLinha_Diversos insert leaves out.
                sql = " INSERT INTO tbVendas_Linhas_Temp " +
                  "  (        inCodigo, " +
                  "       inEntidade," +
                  "         dhData, " +
                  "         inNumero_Linha, " +
                  "         teDocumento_Tipo, " +
                  "        inDocumento_Numero, " +
                  "      inArtigo," +
                  "       teArtigo_Codigo, " +
                  "        teReferencia," +
                  "       teDescricao, " +
                  "        byArmazem," +
                  "      teUnidade," +
                  "      nuQuantidade," +
                  "       nuIva_Taxa, " +
                  "         teComplementar_Referencia," +
                  "      teComplementar_Marca," +
                  "      loStock," +
                  "        byOperador, " +
                  "         dhData_Hora, " +
                  "        teProcesso, " +
                  "         byFilial," +
                  "       teReferencia_Fornecedor, " +
                  "        dhData_Execucao, " +
                  "         loGuia_Entrada, " +
                  "         loGuia_Saida, " +
                  "        loDocumento_Entrada, " +
                  "         loDocumento_Saida, " +
                  "         loEncomenda_Entrada, " +
                  "         loEncomenda_Saida, " +
                  "         loServico_Interno, " +
                  "         loServico_Externo, " +
                  "         loSeparados, " +
                  "         loNumero_Serie, " +
                  "         loMovimentou_Stock, " +
                  "         loIntegrado, " +
                  "         loComprado, " +
                  "        loGenerico, " +
                  "        nuLargura, " +
                  "        nuAltura, " +
                  "         moPreco_Unitario_Bruto, " +
                  "         moPreco_Unitario_Liquido, " +
                  "        moPreco_Unitario_Descontado, " +
                  "        moIva_Unitario_Valor, " +
                  "        moIva_Total_Valor, " +
                  "         moPreco_Total_Bruto, " +
                  "         moPreco_Total_Descontado, " +
                  "         moPreco_Total_Liquido, " +
                  "        moPreco_Medio ," +
                  "        nuDesconto_Linha_Primeiro_Percentagem ,      " +
                  "       nuDesconto_Linha_Segundo_Percentagem ,       " +
                  "       nuDesconto_Linha_Terceiro_Percentagem ,       " +
                  "       nuDesconto_Linha_Quarto_Percentagem ,       " +
                  "       nuDesconto_Linha_Quinto_Percentagem ,       " +
                  "       nuDesconto_Linha_Percentagem ,       " +
                  "       moDesconto_Linha_Unitario_Valor ,       " +
                  "       moDesconto_Linha_Total_Valor ,       " +
                  "       nuDesconto_Comercial_Percentagem ,       " +
                  "       moDesconto_Comercial_Unitario_Valor ,       " +
                  "       moDesconto_Comercial_Total_Valor ,       " +
                  "       moDesconto_Unitario_Valor ,       " +
                  "       moDesconto_Total_Valor ,       " +
                  "       nuDesconto_Percentagem ,        " +
                  "        inMotivo_Isencao ,        " +
                  "        loAlterado   " +
                  "  )     VALUES" +
                  "   (        " +

                  "        @inCodigo," +
                  "       @inEntidade,    " +
                  "      @dhData, " +
                  "       @inNumero_Linha," +
                  "       @teDocumento_Tipo," +
                  "      @inDocumento_Numero," +
                  "     @inArtigo," +
                  "      @teArtigo_Codigo," +
                  "       @teReferencia," +
                  "      @teDescricao," +
                  "       @byArmazem," +
                  "     @teUnidade," +
                  "     @nuQuantidade," +
                  "      @nuIva_Taxa," +
                  "       @teComplementar_Referencia," +
                  "     @teComplementar_Marca," +
                  "     @loStock," +
                  "       @byOperador, " +
                  "      @dhData_Hora," +
                  "       @teProcesso," +
                  "      @byFilial," +
                  "     @teReferencia_Fornecedor," +
                  "      @dhData_Execucao," +
                  "      @loGuia_Entrada," +
                  "       @loGuia_Saida," +
                  "      @loDocumento_Entrada," +
                  "       @loDocumento_Saida," +
                  "       @loEncomenda_Entrada," +
                  "       @loEncomenda_Saida," +
                  "       @loServico_Interno," +
                  "       @loServico_Externo," +
                  "       @loSeparados," +
                  "       @loNumero_Serie," +
                  "       @loMovimentou_Stock," +
                  "       @loIntegrado," +
                  "       @loComprado," +
                  "     @loGenerico," +
                  "     @nuLargura," +
                  "     @nuAltura," +
                  "       @moPreco_Unitario_Bruto," +
                  "       @moPreco_Unitario_Liquido," +
                  "      @moPreco_Unitario_Descontado," +
                  "      @moIva_Unitario_Valor," +
                  "      @moIva_Total_Valor," +
                  "       @moPreco_Total_Bruto," +
                  "       @moPreco_Total_Descontado," +
                  "       @moPreco_Total_Liquido," +
                  "      @moPreco_Medio ," +
                  "	  @nuDesconto_Linha_Primeiro_Percentagem ,       " +
                  "       @nuDesconto_Linha_Segundo_Percentagem ,       " +
                  "       @nuDesconto_Linha_Terceiro_Percentagem ,       " +
                  "       @nuDesconto_Linha_Quarto_Percentagem ,       " +
                  "       @nuDesconto_Linha_Quinto_Percentagem ,       " +
                  "       @nuDesconto_Linha_Percentagem ,       " +
                  "       @moDesconto_Linha_Unitario_Valor ,       " +
                  "       @moDesconto_Linha_Total_Valor ,       " +
                  "       @nuDesconto_Comercial_Percentagem ,       " +
                  "       @moDesconto_Comercial_Unitario_Valor ,       " +
                  "       @moDesconto_Comercial_Total_Valor ,       " +
                  "       @moDesconto_Unitario_Valor ,       " +
                  "       @moDesconto_Total_Valor ,       " +
                  "       @nuDesconto_Percentagem ,        " +
                  "       @inMotivo_Isencao ,       @loAlterado   " +
                  "  )";
                #endregion
                // A fresh parameter list for each model, so no parameter from an earlier iteration
                // is sent again.
                List<Connection.ParametrosSql> lstP = new List<Connection.ParametrosSql>();

                // The stored code is the computed one; this method ignores any inCodigo already on
                // the model.
                lstP.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                // Entity, warehouse, operator, branch and the lo flags below go straight from the
                // model to their columns, with no check or conversion.
                lstP.Add(new Connection.ParametrosSql("@inEntidade", itemM.inEntidade));
                // Dates are sent as text in year-month-day hour:minute:second form, so any
                // fractional seconds are lost before the value reaches the database.
                lstP.Add(new Connection.ParametrosSql("@dhData", itemM.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                // The line number comes from the per-document query above, not from the model.
                lstP.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha));
                // The model's document type is sent here as it is, while the line-number lookup
                // used an empty string in place of null.
                lstP.Add(new Connection.ParametrosSql("@teDocumento_Tipo", itemM.teDocumento_Tipo));
                lstP.Add(new Connection.ParametrosSql("@inDocumento_Numero", itemM.inDocumento_Numero));
                lstP.Add(new Connection.ParametrosSql("@inArtigo", itemM.inArtigo));
                lstP.Add(new Connection.ParametrosSql("@teArtigo_Codigo", itemM.teArtigo_Codigo));
                // Reference and description are the resolved values: either from the article
                // lookup or from the model, depending on inArtigo.
                lstP.Add(new Connection.ParametrosSql("@teReferencia", teReferencia));
                lstP.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                lstP.Add(new Connection.ParametrosSql("@byArmazem", itemM.byArmazem));
                // Unit and VAT rate come from tbArtigos when prices were computed, and from the
                // model otherwise.
                lstP.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                // Quantity is always the model's value, and in the computed branch it is the
                // multiplier behind every total.
                lstP.Add(new Connection.ParametrosSql("@nuQuantidade", itemM.nuQuantidade));
                lstP.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuIva_Taxa));
                lstP.Add(new Connection.ParametrosSql("@teComplementar_Referencia", itemM.teComplementar_Referencia));
                lstP.Add(new Connection.ParametrosSql("@teComplementar_Marca", itemM.teComplementar_Marca));
                lstP.Add(new Connection.ParametrosSql("@loStock", itemM.loStock));
                lstP.Add(new Connection.ParametrosSql("@byOperador", itemM.byOperador));
                lstP.Add(new Connection.ParametrosSql("@dhData_Hora", itemM.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lstP.Add(new Connection.ParametrosSql("@teProcesso", itemM.teProcesso));
                lstP.Add(new Connection.ParametrosSql("@byFilial", itemM.byFilial));
                lstP.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", itemM.teReferencia_Fornecedor));
                // The execution date uses the same text format as the other two dates, so all
                // three are stored with whole-second precision.
                lstP.Add(new Connection.ParametrosSql("@dhData_Execucao", itemM.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lstP.Add(new Connection.ParametrosSql("@loGuia_Entrada", itemM.loGuia_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loGuia_Saida", itemM.loGuia_Saida));
                lstP.Add(new Connection.ParametrosSql("@loDocumento_Entrada", itemM.loDocumento_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loDocumento_Saida", itemM.loDocumento_Saida));
                lstP.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", itemM.loEncomenda_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loEncomenda_Saida", itemM.loEncomenda_Saida));
                lstP.Add(new Connection.ParametrosSql("@loServico_Interno", itemM.loServico_Interno));
                lstP.Add(new Connection.ParametrosSql("@loServico_Externo", itemM.loServico_Externo));
                lstP.Add(new Connection.ParametrosSql("@loSeparados", itemM.loSeparados));
                lstP.Add(new Connection.ParametrosSql("@loNumero_Serie", itemM.loNumero_Serie));
                lstP.Add(new Connection.ParametrosSql("@loMovimentou_Stock", itemM.loMovimentou_Stock));
                lstP.Add(new Connection.ParametrosSql("@loIntegrado", itemM.loIntegrado));
                lstP.Add(new Connection.ParametrosSql("@loComprado", itemM.loComprado));
                lstP.Add(new Connection.ParametrosSql("@loGenerico", itemM.loGenerico));
                lstP.Add(new Connection.ParametrosSql("@nuLargura", itemM.nuLargura));
                lstP.Add(new Connection.ParametrosSql("@nuAltura", itemM.nuAltura));
                // The seven money values bound from local variables here and below are the ones
                // the price branch set. The unit discounted price, the average price and all
                // discount fields are always taken from the model.
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                // Not recalculated, even when prices are computed, so it keeps whatever the model
                // holds.
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", itemM.moPreco_Unitario_Descontado));
                lstP.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                // Average price is copied from the model in every case; it is one of the columns
                // this insert writes and AdicionaLinha_Diversos does not.
                lstP.Add(new Connection.ParametrosSql("@moPreco_Medio", itemM.moPreco_Medio));
                // Discount percentages and values are copied unchanged. The computed branch sets
                // the discounted total equal to the gross total and does not read them.
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", itemM.nuDesconto_Linha_Primeiro_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", itemM.nuDesconto_Linha_Segundo_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", itemM.nuDesconto_Linha_Terceiro_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", itemM.nuDesconto_Linha_Quarto_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", itemM.nuDesconto_Linha_Quinto_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", itemM.nuDesconto_Linha_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", itemM.moDesconto_Linha_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", itemM.moDesconto_Linha_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", itemM.nuDesconto_Comercial_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", itemM.moDesconto_Comercial_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", itemM.moDesconto_Comercial_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", itemM.moDesconto_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", itemM.moDesconto_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", itemM.nuDesconto_Percentagem));
                // Exemption reason and the alteration flag close the list in the same order as the
                // column list.
                lstP.Add(new Connection.ParametrosSql("@inMotivo_Isencao", itemM.inMotivo_Isencao));
                // loAlterado is written on insert, while AlteraLinha's UPDATE leaves that column
                // as stored.
                lstP.Add(new Connection.ParametrosSql("@loAlterado", itemM.loAlterado));

                // Only the insert itself is guarded. A failure is recorded as 0 in the result list
                // with its message kept, and the loop moves on to the next model.
                try
                {
                    coneccao.SetExecuta(sql, lstP);
                    // Added only after SetExecuta returns, so a code appears in the list only for
                    // rows whose insert did not throw.
                    inCodigoAfetado.Add(inCodigo);
                }
                catch (System.Exception ex)
                {
                    // Example: with a table maximum of 57 and three models where the second insert
                    // throws, the list is 58, 0, 59, because the failed row left the maximum at
                    // 58.
                    inCodigoAfetado.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            #region Executa Stored Procedure WebTrataCamposNulls
            // Runs once after all models, whatever their outcome, and even when the list was
            // empty. The table name is passed to WebTrataCamposNulls as a literal.
            if (trataNulos == true)
            {
                try
                {
                    // Uses the SetExecuta overload that takes the SQL text alone, since the table
                    // name is already inside the command.
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Linhas_Temp'");
                }
                catch (Exception ex)
                {
                    // A failure here overwrites any earlier insert message, but the list of codes
                    // is still returned. A caller that checks only the list will not see it.
                    saiMensagem = ex.Message;
                }
            }
            #endregion

            // The list always has exactly one entry per input model, because both the success and
            // the failure paths add to it on each pass.
            return inCodigoAfetado;

        }

        /// <summary>
        /// Metodo que recebe uma lista de modelos e altera um a um "em massa"
        /// Se a lista não tiver registos então nada é alterado
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="apagaSeQuantidadeZero">Boolean: Se True, apaga as linhas com quantidade zero</param>
        /// <param name="saiMensagem"></param>
        /// <returns></returns>
        public bool AlteraLinha(List<tbVendas_Linhas_Temp_Model> modelo, Boolean apagaSeQuantidadeZero, out string saiMensagem)
        {
            // Set to OK before the loop and again after each successful statement, so it reads OK
            // whenever the method returns true. An empty list returns true without touching the
            // database.
            saiMensagem = "OK";

            // Models are applied in list order, and the first failure ends the method. Statements
            // already executed for earlier models are not undone here.
            foreach (tbVendas_Linhas_Temp_Model itemM in modelo)
            {
                // The builder and parameter list are recreated for each model, so each statement
                // carries only its own parameters.
                StringBuilder sql = new StringBuilder();

                List<Connection.ParametrosSql> lstP = new List<Connection.ParametrosSql>();

                // With the flag set, a quantity of exactly zero deletes the row instead of
                // updating it. With the flag clear, a zero quantity is written like any other
                // value. Only inCodigo is bound in the delete branch.
                if (apagaSeQuantidadeZero && itemM.nuQuantidade == 0)
                {
                    #region apagar
                    // The other lines of the document keep their inNumero_Linha here, unlike in
                    // ApagaLinha, which renumbers after deleting.
                    sql.Append("DELETE FROM tbVendas_Linhas_Temp WHERE inCodigo = @inCodigo");

                    #endregion
                }
                else
                {
                    #region sql
                    // Each appended fragment starts with whitespace, so the pieces join into valid
                    // SQL without added separators; any new fragment must keep that leading space
                    // or tab. The SET list leaves out inCodigo, inNumero_Linha and loAlterado, so
                    // those columns keep their stored values.
                    sql.Append("UPDATE [tbVendas_Linhas_Temp]");
                    sql.Append("      SET");
                    sql.Append("		     [inEntidade] = @inEntidade");
                    sql.Append("		     ,[dhData] = @dhData");
                    sql.Append("		     ,[teDocumento_Tipo] = @teDocumento_Tipo");
                    sql.Append("		     ,[inDocumento_Numero] = @inDocumento_Numero");
                    sql.Append("		     ,[inArtigo] = @inArtigo");
                    sql.Append("		     ,[teArtigo_Codigo] = @teArtigo_Codigo");
                    sql.Append("		     ,[teReferencia] = @teReferencia");
                    sql.Append("		     ,[teDescricao] = @teDescricao");
                    sql.Append("		     ,[byArmazem] = @byArmazem");
                    sql.Append("		     ,[teUnidade] = @teUnidade");
                    sql.Append("		     ,[nuQuantidade] = @nuQuantidade");
                    sql.Append("		     ,[nuIva_Taxa] = @nuIva_Taxa");
                    sql.Append("		     ,[teComplementar_Referencia] = @teComplementar_Referencia");
                    sql.Append("		     ,[teComplementar_Marca] = @teComplementar_Marca");
                    sql.Append("		     ,[loStock] = @loStock");
                    sql.Append("		     ,[byOperador] = @byOperador");
                    sql.Append("		     ,[dhData_Hora] = @dhData_Hora");
                    sql.Append("		     ,[teProcesso] = @teProcesso");
                    sql.Append("		     ,[byFilial] = @byFilial");
                    sql.Append("		     ,[teReferencia_Fornecedor] = @teReferencia_Fornecedor");
                    sql.Append("		     ,[dhData_Execucao] = @dhData_Execucao");
                    sql.Append("		     ,[loGuia_Entrada] = @loGuia_Entrada");
                    sql.Append("		     ,[loGuia_Saida] = @loGuia_Saida");
                    sql.Append("		     ,[loDocumento_Entrada] = @loDocumento_Entrada");
                    sql.Append("		     ,[loDocumento_Saida] = @loDocumento_Saida");
                    sql.Append("		     ,[loEncomenda_Entrada] = @loEncomenda_Entrada");
                    sql.Append("		     ,[loEncomenda_Saida] = @loEncomenda_Saida");
                    sql.Append("		     ,[loServico_Interno] = @loServico_Interno");
                    sql.Append("		     ,[loServico_Externo] = @loServico_Externo");
                    sql.Append("		     ,[loSeparados] = @loSeparados");
                    sql.Append("		     ,[loNumero_Serie] = @loNumero_Serie");
                    sql.Append("		     ,[loMovimentou_Stock] = @loMovimentou_Stock");
                    sql.Append("		     ,[loIntegrado] = @loIntegrado");
                    sql.Append("		     ,[loComprado] = @loComprado");
                    sql.Append("		     ,[loGenerico] = @loGenerico");
                    sql.Append("		     ,[nuLargura] = @nuLargura");
                    sql.Append("		     ,[nuAltura] = @nuAltura");
                    sql.Append("		     ,[moPreco_Unitario_Bruto] = @moPreco_Unitario_Bruto");
                    sql.Append("		     ,[moPreco_Unitario_Liquido] = @moPreco_Unitario_Liquido");
                    sql.Append("		     ,[moPreco_Unitario_Descontado] = @moPreco_Unitario_Descontado");
                    sql.Append("		     ,[moIva_Unitario_Valor] = @moIva_Unitario_Valor");
                    sql.Append("		     ,[moIva_Total_Valor] = @moIva_Total_Valor");
                    sql.Append("		     ,[moPreco_Total_Bruto] = @moPreco_Total_Bruto");
                    sql.Append("		     ,[moPreco_Total_Descontado] = @moPreco_Total_Descontado");
                    sql.Append("		     ,[moPreco_Total_Liquido] = @moPreco_Total_Liquido");
                    sql.Append("		     ,[moPreco_Medio] = @moPreco_Medio");
                    sql.Append("		     ,[nuDesconto_Linha_Primeiro_Percentagem] = @nuDesconto_Linha_Primeiro_Percentagem");
                    sql.Append("		     ,[nuDesconto_Linha_Segundo_Percentagem] = @nuDesconto_Linha_Segundo_Percentagem");
                    sql.Append("		     ,[nuDesconto_Linha_Terceiro_Percentagem] = @nuDesconto_Linha_Terceiro_Percentagem");
                    sql.Append("		     ,[nuDesconto_Linha_Quarto_Percentagem] = @nuDesconto_Linha_Quarto_Percentagem");
                    sql.Append("		     ,[nuDesconto_Linha_Quinto_Percentagem] = @nuDesconto_Linha_Quinto_Percentagem");
                    sql.Append("		     ,[nuDesconto_Linha_Percentagem] = @nuDesconto_Linha_Percentagem");
                    sql.Append("		     ,[moDesconto_Linha_Unitario_Valor] = @moDesconto_Linha_Unitario_Valor");
                    sql.Append("		     ,[moDesconto_Linha_Total_Valor] = @moDesconto_Linha_Total_Valor");
                    sql.Append("		     ,[nuDesconto_Comercial_Percentagem] = @nuDesconto_Comercial_Percentagem");
                    sql.Append("		     ,[moDesconto_Comercial_Unitario_Valor] = @moDesconto_Comercial_Unitario_Valor");
                    sql.Append("		     ,[moDesconto_Comercial_Total_Valor] = @moDesconto_Comercial_Total_Valor");
                    sql.Append("		     ,[moDesconto_Unitario_Valor] = @moDesconto_Unitario_Valor");
                    sql.Append("		     ,[moDesconto_Total_Valor] = @moDesconto_Total_Valor");
                    sql.Append("		     ,[nuDesconto_Percentagem] = @nuDesconto_Percentagem");
                    sql.Append("		     ,[inMotivo_Isencao] = @inMotivo_Isencao");
                    // The row is matched only by inCodigo. A code that is not in the table makes
                    // the UPDATE change nothing, and the method still treats that as success as
                    // long as SetExecuta does not throw.
                    sql.Append("		WHERE inCodigo = @inCodigo");
                    #endregion



                    // Unlike the insert methods, every value here is taken from the model as is:
                    // nothing is looked up in tbArtigos and no price is recomputed, so the caller
                    // must supply totals that agree with each other.
                    lstP.Add(new Connection.ParametrosSql("@inEntidade", itemM.inEntidade));
                    // Dates use the same whole-second text format as the inserts, so updating a
                    // row keeps its date precision the same.
                    lstP.Add(new Connection.ParametrosSql("@dhData", itemM.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                    lstP.Add(new Connection.ParametrosSql("@teDocumento_Tipo", itemM.teDocumento_Tipo));
                    // Document number and type can be changed by the update, which moves the row
                    // to another document without renumbering its lines.
                    lstP.Add(new Connection.ParametrosSql("@inDocumento_Numero", itemM.inDocumento_Numero));
                    lstP.Add(new Connection.ParametrosSql("@inArtigo", itemM.inArtigo));
                    lstP.Add(new Connection.ParametrosSql("@teArtigo_Codigo", itemM.teArtigo_Codigo));
                    lstP.Add(new Connection.ParametrosSql("@teReferencia", itemM.teReferencia));
                    lstP.Add(new Connection.ParametrosSql("@teDescricao", itemM.teDescricao));
                    lstP.Add(new Connection.ParametrosSql("@byArmazem", itemM.byArmazem));
                    lstP.Add(new Connection.ParametrosSql("@teUnidade", itemM.teUnidade));
                    lstP.Add(new Connection.ParametrosSql("@nuQuantidade", itemM.nuQuantidade));
                    lstP.Add(new Connection.ParametrosSql("@nuIva_Taxa", itemM.nuIva_Taxa));
                    lstP.Add(new Connection.ParametrosSql("@teComplementar_Referencia", itemM.teComplementar_Referencia));
                    lstP.Add(new Connection.ParametrosSql("@teComplementar_Marca", itemM.teComplementar_Marca));
                    lstP.Add(new Connection.ParametrosSql("@loStock", itemM.loStock));
                    lstP.Add(new Connection.ParametrosSql("@byOperador", itemM.byOperador));
                    lstP.Add(new Connection.ParametrosSql("@dhData_Hora", itemM.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                    lstP.Add(new Connection.ParametrosSql("@teProcesso", itemM.teProcesso));
                    lstP.Add(new Connection.ParametrosSql("@byFilial", itemM.byFilial));
                    lstP.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", itemM.teReferencia_Fornecedor));
                    lstP.Add(new Connection.ParametrosSql("@dhData_Execucao", itemM.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                    lstP.Add(new Connection.ParametrosSql("@loGuia_Entrada", itemM.loGuia_Entrada));
                    lstP.Add(new Connection.ParametrosSql("@loGuia_Saida", itemM.loGuia_Saida));
                    lstP.Add(new Connection.ParametrosSql("@loDocumento_Entrada", itemM.loDocumento_Entrada));
                    lstP.Add(new Connection.ParametrosSql("@loDocumento_Saida", itemM.loDocumento_Saida));
                    lstP.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", itemM.loEncomenda_Entrada));
                    lstP.Add(new Connection.ParametrosSql("@loEncomenda_Saida", itemM.loEncomenda_Saida));
                    lstP.Add(new Connection.ParametrosSql("@loServico_Interno", itemM.loServico_Interno));
                    lstP.Add(new Connection.ParametrosSql("@loServico_Externo", itemM.loServico_Externo));
                    lstP.Add(new Connection.ParametrosSql("@loSeparados", itemM.loSeparados));
                    lstP.Add(new Connection.ParametrosSql("@loNumero_Serie", itemM.loNumero_Serie));
                    lstP.Add(new Connection.ParametrosSql("@loMovimentou_Stock", itemM.loMovimentou_Stock));
                    lstP.Add(new Connection.ParametrosSql("@loIntegrado", itemM.loIntegrado));
                    lstP.Add(new Connection.ParametrosSql("@loComprado", itemM.loComprado));
                    lstP.Add(new Connection.ParametrosSql("@loGenerico", itemM.loGenerico));
                    lstP.Add(new Connection.ParametrosSql("@nuLargura", itemM.nuLargura));
                    lstP.Add(new Connection.ParametrosSql("@nuAltura", itemM.nuAltura));
                    // Prices and VAT values are written exactly as the model holds them, including
                    // the unit net price, which the inserts also take from the model.
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", itemM.moPreco_Unitario_Bruto));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", itemM.moPreco_Unitario_Liquido));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", itemM.moPreco_Unitario_Descontado));
                    lstP.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", itemM.moIva_Unitario_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moIva_Total_Valor", itemM.moIva_Total_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", itemM.moPreco_Total_Bruto));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", itemM.moPreco_Total_Descontado));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", itemM.moPreco_Total_Liquido));
                    lstP.Add(new Connection.ParametrosSql("@moPreco_Medio", itemM.moPreco_Medio));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", itemM.nuDesconto_Linha_Primeiro_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", itemM.nuDesconto_Linha_Segundo_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", itemM.nuDesconto_Linha_Terceiro_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", itemM.nuDesconto_Linha_Quarto_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", itemM.nuDesconto_Linha_Quinto_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", itemM.nuDesconto_Linha_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", itemM.moDesconto_Linha_Unitario_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", itemM.moDesconto_Linha_Total_Valor));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", itemM.nuDesconto_Comercial_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", itemM.moDesconto_Comercial_Unitario_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", itemM.moDesconto_Comercial_Total_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", itemM.moDesconto_Unitario_Valor));
                    lstP.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", itemM.moDesconto_Total_Valor));
                    lstP.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", itemM.nuDesconto_Percentagem));
                    lstP.Add(new Connection.ParametrosSql("@inMotivo_Isencao", itemM.inMotivo_Isencao));
                }

                // Added after both branches because the DELETE and the UPDATE both filter on
                // @inCodigo; the code is sent as text.
                lstP.Add(new Connection.ParametrosSql("@inCodigo", itemM.inCodigo.ToString()));
                try
                {
                    coneccao.SetExecuta(sql.ToString(), lstP);
                    saiMensagem = "OK";
                }
                catch (System.Exception ex)
                {
                    saiMensagem = ex.Message;

                    // Returning here skips the remaining models, and saiMensagem carries that
                    // statement's exception message.
                    return false;
                }
            }

            // Reached only when every statement ran without throwing.
            return true;

        }

        /// <summary>
        /// Apaga uma linha e renumera as restantes linhas do documento
        /// </summary>
        /// <param name="modelo">Modelo da linha</param>
        /// <param name="saiMensagem">Mensagem de saída</param>
        /// <returns></returns>
        public bool ApagaLinha(tbVendas_Linhas_Temp_Model modelo, out string saiMensagem)
        {
            // Builds one batch with a DELETE followed by an UPDATE, sent in a single SetExecuta
            // call, so the renumbering runs right after the deletion.
            StringBuilder sql = new StringBuilder();

            List<Connection.ParametrosSql> lstP = new List<Connection.ParametrosSql>();

            // The trailing spaces keep the DELETE apart from the UPDATE text appended next.
            sql.Append("DELETE FROM tbVendas_Linhas_Temp WHERE inCodigo = @inCodigo   ");
            sql.Append("   UPDATE x SET x.inNumero_Linha = x.new_row_number" +
                "    FROM( SELECT ROW_NUMBER() OVER(Order by inCodigo) AS new_row_number, inNumero_Linha" +
                "          FROM tbVendas_Linhas_Temp" +
                "     where teDocumento_Tipo = @teDocumentoTipo AND inDocumento_Numero = @inDocumentoNumero ) x");

            // The code picks the row to delete, while the type and number used for renumbering
            // come from the model, not from the deleted row, so they must describe the same
            // document.
            lstP.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo.ToString()));
            // These parameter names have no underscore inside them and must match the placeholders
            // in this batch, not the names used by the other methods.
            lstP.Add(new Connection.ParametrosSql("@teDocumentoTipo", modelo.teDocumento_Tipo));
            lstP.Add(new Connection.ParametrosSql("@inDocumentoNumero", modelo.inDocumento_Numero.ToString()));

            //Executa o comando
            try
            {
                // On success the method returns true with OK; on any exception it returns false
                // with the exception message.
                coneccao.SetExecuta(sql.ToString(), lstP);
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
        /// Devolve uma lista de objectos do Modelo
        /// </summary>
        /// <param name="inDocumento_Numero"><0 para inserção manual; >0 para os registos do documento</param>
        /// <param name="teDocumento_Tipo">'' para inserção manual; tipo do documento("EC","VD","FA",etc)</param>
        /// <param name="ficheiro">string: Query</param>
        /// <returns></returns>
        public List<tbVendas_Linhas_Temp_Model> DevolveRegistos(int inDocumento_Numero, string teDocumento_Tipo, string ficheiro)
        {
            // Reused for both optional filters; each filter replaces its token in the file's SQL
            // with either an AND condition or nothing.
            string condicao = "";
            List<Connection.ParametrosSql> lstP = new List<Connection.ParametrosSql>();
            // Wherever the template contains the literal tokens @inDocumento_Numero and
            // @teDocumento_Tipo, a filter is inserted; a template without them runs unfiltered.
            // Because each inserted condition starts with AND, each token must follow an existing
            // condition in the file.
            string sql = QueryPrincipal(ficheiro);
            #region SQL WHERE

            // Only a positive document number filters. Zero or a negative number removes the token
            // and returns lines for every document number.
            if (inDocumento_Numero > 0)
            {
                condicao = " AND tbVendas_Linhas_Temp.inDocumento_Numero = @inDocumento_Numero";
                // The replacement text contains the same @inDocumento_Numero token, which now
                // works as a real SQL parameter in the inserted condition. String.Replace makes a
                // single pass, so the inserted token is not replaced again.
                sql = sql.Replace("@inDocumento_Numero", condicao);
                lstP.Add(new Connection.ParametrosSql("inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
            {
                // Removing the token leaves the template without that condition, so the remaining
                // text must still be valid SQL by itself.
                sql = sql.Replace("@inDocumento_Numero", "");
            }

            // A null or empty type turns the type filter off, leaving lines of every type.
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                condicao = " AND tbVendas_Linhas_Temp.teDocumento_Tipo = @teDocumento_Tipo ";
                // Runs after the number filter. The text inserted there contains no
                // @teDocumento_Tipo, so this replacement affects only the template's own tokens.
                sql = sql.Replace("@teDocumento_Tipo", condicao);
                lstP.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                sql = sql.Replace("@teDocumento_Tipo", "");
            }

            #endregion

            // Both filters may be absent, which leaves an empty parameter list and whatever rows
            // the template selects.
            DataTable tabela = coneccao.GetRegistos(sql, lstP).Tables[0];

            #region Converte DataTable para Lista de Model
            // Each DataRow becomes a model through the model's DataRow constructor, in the order
            // the query returns them; an empty result gives an empty list.
            return (from DataRow tabela_Registo in tabela.AsEnumerable()
                    select new tbVendas_Linhas_Temp_Model(tabela_Registo)).ToList();
            #endregion
        }

        /// <summary>
        /// Recebe uma lista de modelos e insere um a um na Base de Dados "em massa"
        /// usando o inCodigo do modelo quando este é maior que zero
        /// Se a lista não tiver registos nada é inserido
        /// </summary>
        /// <param name="modelo">List<tbVendas_Linhas_Temp_Model></param>
        /// <param name="trataNulos">boolean: Se True, executa a Stored Procedure WebTrataCamposNulls após o Insert da(s) linha(s)</param>
        /// <param name="saiMensagem">String</param>
        /// <returns></returns>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Linhas_Temp_Model> modelo, Boolean trataNulos, out string saiMensagem)
        {
            // One entry per model in input order: the code used when the insert succeeds, or 0
            // when it fails, as in AdicionaLinha.
            List<int> inCodigoAfetado = new List<int>();

            //Valores a serem inseridos

            string sql = string.Empty;
            // Working values are declared once and fully reassigned for each model, as in
            // AdicionaLinha, so nothing leaks from one model into the next.
            int inCodigo = 0;
            int inNumero_Linha = 0;
            decimal moPreco_Unitario_Bruto = 0;
            int nuIva_Taxa = 0;
            string teUnidade = "";
            string teReferencia = "";
            string teDescricao = "";
            decimal moIva_Unitario_Valor = 0;
            decimal moIva_Total_Valor = 0;
            decimal moPreco_Total_Bruto = 0;
            decimal moPreco_Total_Descontado = 0;
            decimal moPreco_Total_Liquido = 0;
            decimal moPreco_Unitario_Liquido = 0;

            // Follows the same rule as in AdicionaLinha: only failures overwrite it, so it ends as
            // the last failure's message or OK.
            saiMensagem = "OK";
            // Unlike AdicionaLinha, this loop never looks up article text and can keep a code
            // supplied by the model, but otherwise follows the same steps and error handling.
            foreach (tbVendas_Linhas_Temp_Model itemM in modelo)
            {
                // A positive inCodigo on the model is stored as is. Zero or a negative value falls
                // back to the table maximum plus one, computed as in AdicionaLinha. A supplied
                // code is not checked against existing rows here.
                if (itemM.inCodigo > 0)
                {
                    inCodigo = itemM.inCodigo;
                }
                else
                {
                    // Example: with a maximum of 40, a model with inCodigo 0 gets 41, and a later
                    // model with inCodigo 0 in the same call gets 42 once 41 is stored. A model
                    // that brings its own code above the maximum raises the base for the models
                    // after it.
                    inCodigo = Int32.Parse(coneccao.GetRegistos("SELECT ISNULL(MAX(inCodigo),1) FROM tbVendas_Linhas_Temp").Tables[0].Rows[0].ItemArray[0].ToString()) + 1;
                }
                // Own parameter list for the line-number lookup, built fresh for each model just
                // like the insert's list.
                List<Connection.ParametrosSql> lstL = new List<Connection.ParametrosSql>();
                lstL.Add(new Connection.ParametrosSql("@inDocumento_Numero", itemM.inDocumento_Numero.ToString()));
                lstL.Add(new Connection.ParametrosSql("@teDocumento_Tipo", itemM.teDocumento_Tipo ?? ""));
                // Line number per document, computed as in AdicionaLinha, even when the model
                // supplies its own inCodigo.
                inNumero_Linha = Convert.ToInt32(coneccao.GetRegistos("SELECT ISNULL(MAX(inNumero_Linha),0)+1 FROM tbVendas_Linhas_Temp WHERE inDocumento_Numero = @inDocumento_Numero"
                                                                    + " AND teDocumento_Tipo = @teDocumento_Tipo", lstL).Tables[0].Rows[0].ItemArray[0]);

                // Description and reference always come from the model here, whatever inArtigo
                // holds; no tbArtigos lookup is made for them.
                teDescricao = itemM.teDescricao;
                teReferencia = itemM.teReferencia;

                // calculo de preços
                if (itemM.nmCalculaPrecos && itemM.inArtigo != -2)
                {
                    //Vai buscar o preço de venda na tabela de artigos
                    moPreco_Unitario_Bruto = decimal.Parse(coneccao.GetRegistos("SELECT ISNULL(moPreco_Venda,0) FROM tbArtigos WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    //Vai buscar a taxa de iva correspondente ao artigo
                    nuIva_Taxa = Int32.Parse(coneccao.GetRegistos("SELECT nuTaxa FROM tbArtigos INNER JOIN tbIva ON byIva=byCodigo WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString());
                    //Vai buscar a unidade de stock do artigo
                    teUnidade = coneccao.GetRegistos("SELECT teUnidade FROM tbArtigos WHERE inNumero=" +
                        itemM.inArtigo.ToString()).Tables[0].Rows[0].ItemArray[0].ToString();

                    //Calcula o valor total do imposto
                    moIva_Total_Valor = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade) * ((decimal)nuIva_Taxa / 100);
                    //Calcula o preço unitário do imposto
                    moIva_Unitario_Valor = moPreco_Unitario_Bruto * ((decimal)nuIva_Taxa / 100);
                    //Calcula o preço total bruto
                    moPreco_Total_Bruto = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade);
                    //Calcula o preço total desconto (como a entidade não permite desconto fica igual ao preço total bruto)
                    moPreco_Total_Descontado = moPreco_Unitario_Bruto * (decimal)(itemM.nuQuantidade);
                    //Calcula o preço total liquido
                    moPreco_Total_Liquido = moPreco_Total_Descontado * (((decimal)nuIva_Taxa / 100) + 1);
                    //Preço unitário líquido do modelo
                    moPreco_Unitario_Liquido = itemM.moPreco_Unitario_Liquido;

                }
                else
                {
                    // Same choice as in AdicionaLinha: model values when nmCalculaPrecos is false
                    // or inArtigo is -2; otherwise price, rate and unit come from tbArtigos and
                    // the totals are derived from them with the same formulas.
                    moPreco_Unitario_Bruto = (decimal)itemM.moPreco_Unitario_Bruto;
                    nuIva_Taxa = (int)itemM.nuIva_Taxa;
                    teUnidade = itemM.teUnidade;
                    moIva_Total_Valor = itemM.moIva_Total_Valor;
                    moIva_Unitario_Valor = itemM.moIva_Unitario_Valor;
                    moPreco_Total_Bruto = itemM.moPreco_Total_Bruto;
                    moPreco_Total_Descontado = itemM.moPreco_Total_Descontado;
                    moPreco_Total_Liquido = itemM.moPreco_Total_Liquido;
                    // The unit net price is again the model's value in both branches.
                    moPreco_Unitario_Liquido = itemM.moPreco_Unitario_Liquido;
                }

                #region sql
                // This column list has no moPreco_Medio, so the code gives no value to that column
                // for rows inserted here, unlike AdicionaLinha. The VALUES list and lstP must stay
                // aligned with these columns.
                sql = " INSERT INTO tbVendas_Linhas_Temp " +
                  "  (        inCodigo, " +
                  "       inEntidade," +
                  "         dhData, " +
                  "         inNumero_Linha, " +
                  "         teDocumento_Tipo, " +
                  "        inDocumento_Numero, " +
                  "      inArtigo," +
                  "       teArtigo_Codigo, " +
                  "        teReferencia," +
                  "       teDescricao, " +
                  "        byArmazem," +
                  "      teUnidade," +
                  "      nuQuantidade," +
                  "       nuIva_Taxa, " +
                  "         teComplementar_Referencia," +
                  "      teComplementar_Marca," +
                  "      loStock," +
                  "        byOperador, " +
                  "         dhData_Hora, " +
                  "        teProcesso, " +
                  "         byFilial," +
                  "       teReferencia_Fornecedor, " +
                  "        dhData_Execucao, " +
                  "         loGuia_Entrada, " +
                  "         loGuia_Saida, " +
                  "        loDocumento_Entrada, " +
                  "         loDocumento_Saida, " +
                  "         loEncomenda_Entrada, " +
                  "         loEncomenda_Saida, " +
                  "         loServico_Interno, " +
                  "         loServico_Externo, " +
                  "         loSeparados, " +
                  "         loNumero_Serie, " +
                  "         loMovimentou_Stock, " +
                  "         loIntegrado, " +
                  "         loComprado, " +
                  "        loGenerico, " +
                  "        nuLargura, " +
                  "        nuAltura, " +
                  "         moPreco_Unitario_Bruto, " +
                  "         moPreco_Unitario_Liquido, " +
                  "        moPreco_Unitario_Descontado, " +
                  "        moIva_Unitario_Valor, " +
                  "        moIva_Total_Valor, " +
                  "         moPreco_Total_Bruto, " +
                  "         moPreco_Total_Descontado, " +
                  "         moPreco_Total_Liquido, " +
                  "        nuDesconto_Linha_Primeiro_Percentagem ,      " +
                  "       nuDesconto_Linha_Segundo_Percentagem ,      " +
                  "       nuDesconto_Linha_Terceiro_Percentagem ,      " +
                  "       nuDesconto_Linha_Quarto_Percentagem ,      " +
                  "       nuDesconto_Linha_Quinto_Percentagem ,      " +
                  "       nuDesconto_Linha_Percentagem ,      " +
                  "       moDesconto_Linha_Unitario_Valor ,      " +
                  "       moDesconto_Linha_Total_Valor ,      " +
                  "       nuDesconto_Comercial_Percentagem ,      " +
                  "       moDesconto_Comercial_Unitario_Valor ,      " +
                  "       moDesconto_Comercial_Total_Valor ,      " +
                  "       moDesconto_Unitario_Valor ,      " +
                  "       moDesconto_Total_Valor ,      " +
                  "       nuDesconto_Percentagem ,       " +
                  "       inMotivo_Isencao ,       " +
                  "       loAlterado   " +
                  "  )     VALUES" +
                  "   (        " +

                  "        @inCodigo," +
                  "       @inEntidade,    " +
                  "      @dhData, " +
                  "       @inNumero_Linha," +
                  "       @teDocumento_Tipo," +
                  "      @inDocumento_Numero," +
                  "     @inArtigo," +
                  "      @teArtigo_Codigo," +
                  "       @teReferencia," +
                  "      @teDescricao," +
                  "       @byArmazem," +
                  "     @teUnidade," +
                  "     @nuQuantidade," +
                  "      @nuIva_Taxa," +
                  "       @teComplementar_Referencia," +
                  "     @teComplementar_Marca," +
                  "     @loStock," +
                  "       @byOperador, " +
                  "      @dhData_Hora," +
                  "       @teProcesso," +
                  "      @byFilial," +
                  "     @teReferencia_Fornecedor," +
                  "      @dhData_Execucao," +
                  "      @loGuia_Entrada," +
                  "       @loGuia_Saida," +
                  "      @loDocumento_Entrada," +
                  "       @loDocumento_Saida," +
                  "       @loEncomenda_Entrada," +
                  "       @loEncomenda_Saida," +
                  "       @loServico_Interno," +
                  "       @loServico_Externo," +
                  "       @loSeparados," +
                  "       @loNumero_Serie," +
                  "       @loMovimentou_Stock," +
                  "       @loIntegrado," +
                  "       @loComprado," +
                  "     @loGenerico," +
                  "     @nuLargura," +
                  "     @nuAltura," +
                  "       @moPreco_Unitario_Bruto," +
                  "       @moPreco_Unitario_Liquido," +
                  "      @moPreco_Unitario_Descontado," +
                  "      @moIva_Unitario_Valor," +
                  "      @moIva_Total_Valor," +
                  "       @moPreco_Total_Bruto," +
                  "       @moPreco_Total_Descontado," +
                  "       @moPreco_Total_Liquido," +
                  "	  @nuDesconto_Linha_Primeiro_Percentagem ,       " +
                  "       @nuDesconto_Linha_Segundo_Percentagem ,       " +
                  "       @nuDesconto_Linha_Terceiro_Percentagem ,       " +
                  "       @nuDesconto_Linha_Quarto_Percentagem ,       " +
                  "       @nuDesconto_Linha_Quinto_Percentagem ,       " +
                  "       @nuDesconto_Linha_Percentagem ,       " +
                  "       @moDesconto_Linha_Unitario_Valor ,       " +
                  "       @moDesconto_Linha_Total_Valor ,       " +
                  "       @nuDesconto_Comercial_Percentagem ,       " +
                  "       @moDesconto_Comercial_Unitario_Valor ,       " +
                  "       @moDesconto_Comercial_Total_Valor ,       " +
                  "       @moDesconto_Unitario_Valor ,       " +
                  "       @moDesconto_Total_Valor ,       " +
                  "       @nuDesconto_Percentagem ,        " +
                  "       @inMotivo_Isencao  ," +
                  "       @loAlterado   " +
                  "  )";
                #endregion
                // A fresh parameter list for each model, matched name for name with the
                // placeholders of the insert above.
                List<Connection.ParametrosSql> lstP = new List<Connection.ParametrosSql>();

                // The stored code is either the model's own or the computed one, and it is the
                // value reported back in the result list.
                lstP.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
                lstP.Add(new Connection.ParametrosSql("@inEntidade", itemM.inEntidade));
                // Dates go as text in the same whole-second format as in the other methods.
                lstP.Add(new Connection.ParametrosSql("@dhData", itemM.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
                lstP.Add(new Connection.ParametrosSql("@inNumero_Linha", inNumero_Linha));
                lstP.Add(new Connection.ParametrosSql("@teDocumento_Tipo", itemM.teDocumento_Tipo));
                lstP.Add(new Connection.ParametrosSql("@inDocumento_Numero", itemM.inDocumento_Numero));
                lstP.Add(new Connection.ParametrosSql("@inArtigo", itemM.inArtigo));
                lstP.Add(new Connection.ParametrosSql("@teArtigo_Codigo", itemM.teArtigo_Codigo));
                // Reference and description are the model's values unchanged, null included.
                lstP.Add(new Connection.ParametrosSql("@teReferencia", teReferencia));
                lstP.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
                lstP.Add(new Connection.ParametrosSql("@byArmazem", itemM.byArmazem));
                // Unit and VAT rate come from tbArtigos when prices were computed, and from the
                // model otherwise.
                lstP.Add(new Connection.ParametrosSql("@teUnidade", teUnidade));
                lstP.Add(new Connection.ParametrosSql("@nuQuantidade", itemM.nuQuantidade));
                lstP.Add(new Connection.ParametrosSql("@nuIva_Taxa", nuIva_Taxa));
                lstP.Add(new Connection.ParametrosSql("@teComplementar_Referencia", itemM.teComplementar_Referencia));
                lstP.Add(new Connection.ParametrosSql("@teComplementar_Marca", itemM.teComplementar_Marca));
                lstP.Add(new Connection.ParametrosSql("@loStock", itemM.loStock));
                lstP.Add(new Connection.ParametrosSql("@byOperador", itemM.byOperador));
                lstP.Add(new Connection.ParametrosSql("@dhData_Hora", itemM.dhData_Hora.ToString("yyyy-MM-dd HH:mm:ss")));
                lstP.Add(new Connection.ParametrosSql("@teProcesso", itemM.teProcesso));
                lstP.Add(new Connection.ParametrosSql("@byFilial", itemM.byFilial));
                lstP.Add(new Connection.ParametrosSql("@teReferencia_Fornecedor", itemM.teReferencia_Fornecedor));
                lstP.Add(new Connection.ParametrosSql("@dhData_Execucao", itemM.dhData_Execucao.ToString("yyyy-MM-dd HH:mm:ss")));
                lstP.Add(new Connection.ParametrosSql("@loGuia_Entrada", itemM.loGuia_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loGuia_Saida", itemM.loGuia_Saida));
                lstP.Add(new Connection.ParametrosSql("@loDocumento_Entrada", itemM.loDocumento_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loDocumento_Saida", itemM.loDocumento_Saida));
                lstP.Add(new Connection.ParametrosSql("@loEncomenda_Entrada", itemM.loEncomenda_Entrada));
                lstP.Add(new Connection.ParametrosSql("@loEncomenda_Saida", itemM.loEncomenda_Saida));
                lstP.Add(new Connection.ParametrosSql("@loServico_Interno", itemM.loServico_Interno));
                lstP.Add(new Connection.ParametrosSql("@loServico_Externo", itemM.loServico_Externo));
                lstP.Add(new Connection.ParametrosSql("@loSeparados", itemM.loSeparados));
                lstP.Add(new Connection.ParametrosSql("@loNumero_Serie", itemM.loNumero_Serie));
                lstP.Add(new Connection.ParametrosSql("@loMovimentou_Stock", itemM.loMovimentou_Stock));
                lstP.Add(new Connection.ParametrosSql("@loIntegrado", itemM.loIntegrado));
                lstP.Add(new Connection.ParametrosSql("@loComprado", itemM.loComprado));
                lstP.Add(new Connection.ParametrosSql("@loGenerico", itemM.loGenerico));
                lstP.Add(new Connection.ParametrosSql("@nuLargura", itemM.nuLargura));
                lstP.Add(new Connection.ParametrosSql("@nuAltura", itemM.nuAltura));
                // Money values bound from local variables are the ones the price branch set; the
                // unit discounted price and all discount fields come straight from the model.
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Bruto", moPreco_Unitario_Bruto));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Liquido", moPreco_Unitario_Liquido));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Unitario_Descontado", itemM.moPreco_Unitario_Descontado));
                lstP.Add(new Connection.ParametrosSql("@moIva_Unitario_Valor", moIva_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moIva_Total_Valor", moIva_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Bruto", moPreco_Total_Bruto));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Descontado", moPreco_Total_Descontado));
                lstP.Add(new Connection.ParametrosSql("@moPreco_Total_Liquido", moPreco_Total_Liquido));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Primeiro_Percentagem", itemM.nuDesconto_Linha_Primeiro_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Segundo_Percentagem", itemM.nuDesconto_Linha_Segundo_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Terceiro_Percentagem", itemM.nuDesconto_Linha_Terceiro_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quarto_Percentagem", itemM.nuDesconto_Linha_Quarto_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Quinto_Percentagem", itemM.nuDesconto_Linha_Quinto_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Linha_Percentagem", itemM.nuDesconto_Linha_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Unitario_Valor", itemM.moDesconto_Linha_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Linha_Total_Valor", itemM.moDesconto_Linha_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Comercial_Percentagem", itemM.nuDesconto_Comercial_Percentagem));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Unitario_Valor", itemM.moDesconto_Comercial_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Comercial_Total_Valor", itemM.moDesconto_Comercial_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Unitario_Valor", itemM.moDesconto_Unitario_Valor));
                lstP.Add(new Connection.ParametrosSql("@moDesconto_Total_Valor", itemM.moDesconto_Total_Valor));
                lstP.Add(new Connection.ParametrosSql("@nuDesconto_Percentagem", itemM.nuDesconto_Percentagem));
                // Unlike AdicionaLinha, no average price is bound before these last values,
                // keeping the list in step with the shorter column list.
                lstP.Add(new Connection.ParametrosSql("@inMotivo_Isencao", itemM.inMotivo_Isencao));
                // The alteration flag is written on insert here too, while AlteraLinha's UPDATE
                // leaves it as stored.
                lstP.Add(new Connection.ParametrosSql("@loAlterado", itemM.loAlterado));

                // Only the insert is guarded. A failure records 0 with its message and the loop
                // continues, while exceptions from the lookups above leave the method.
                try
                {
                    coneccao.SetExecuta(sql, lstP);
                    inCodigoAfetado.Add(inCodigo);
                }
                catch (System.Exception ex)
                {
                    // A model that supplied its own code still yields 0 when its insert fails, so
                    // the list alone does not show which supplied code failed.
                    inCodigoAfetado.Add(0);
                    saiMensagem = ex.Message;
                }
            }

            #region Executa Stored Procedure WebTrataCamposNulls
            // Runs once after all models, whatever their outcome, and also for an empty list,
            // exactly as in AdicionaLinha.
            if (trataNulos == true)
            {
                try
                {
                    coneccao.SetExecuta(" EXEC WebTrataCamposNulls 'tbVendas_Linhas_Temp'");
                }
                catch (Exception ex)
                {
                    // A failure here replaces any earlier insert message, while the list of codes
                    // is still returned unchanged.
                    saiMensagem = ex.Message;
                }
            }
            #endregion

            // Always one entry per input model, since both the success and the failure paths add
            // to the list on each pass.
            return inCodigoAfetado;

        }
        #endregion

    }
}
