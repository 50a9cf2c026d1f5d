/*
 * A plain data holder for one row whose columns are named exactly like its public properties, with
 * two ways to build it. The parameterless constructor sets a known starting value on each
 * property: zero, false, empty string, or the date 1980-01-01. The DataRow constructor runs that
 * one first, then overwrites only the properties whose same-named column exists in the row's table
 * and holds a non-null value. The class computes nothing and checks nothing. Prices, totals,
 * discounts and VAT amounts are stored side by side, and callers keep them consistent with each
 * other.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVendas_Encomendas_Linhas_Model
    {
        #region Propriedades
        /// <summary>
        /// Every member is an auto-property with a public getter and setter and no validation.
        /// Setting one never changes another: raising nuQuantidade leaves every total below it as
        /// it was.
        /// </summary>
        public int inEncomenda_Numero { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public int inArtigo { get; set; }
        public string teDescricao { get; set; }
        public string teReferencia { get; set; }
        /// <summary>
        /// A bool like the lo-prefixed properties. The DataRow constructor fills it through
        /// Convert.ToBoolean from a column of the same name.
        /// </summary>
        public bool nmCalculaPrecos { get; set; }
        public decimal nuQuantidade { get; set; }
        /// <summary>
        /// The unit prices, totals, VAT amounts and discount amounts from here on are independent
        /// decimals. This class does not hold moPreco_Total_Bruto equal to nuQuantidade times
        /// moPreco_Unitario_Bruto, nor derive any total from any rate. Whoever changes a quantity
        /// or a rate must also recompute the dependent amounts.
        /// </summary>
        public decimal moPreco_Unitario_Liquido { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        /// <summary>
        /// The rate is a plain decimal with no range check. The class does not decide whether 23 or
        /// 0.23 is stored; that is set by whatever fills the column or the property.
        /// </summary>
        public decimal nuIva_Taxa { get; set; }
        public string teUnidade { get; set; }
        public decimal moIva_Total_Valor { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        public int inEntidade { get; set; }
        public string teArtigo_Codigo { get; set; }
        public string teComplementar_Referencia { get; set; }
        public string teComplementar_Marca { get; set; }
        public string teReferencia_Fornecedor { get; set; }
        public string teProcesso { get; set; }
        /// <summary>
        /// Read from the row with Convert.ToDecimal. A double column value of 1.5 arrives as 1.5m;
        /// a non-numeric string column throws FormatException inside the DataRow constructor.
        /// </summary>
        public decimal nuAltura { get; set; }
        public decimal nuLargura { get; set; }
        /// <summary>
        /// Typed int, and filled through Convert.ToInt32. A narrower integer column value, such as
        /// a byte, widens without loss. A value outside the int range throws OverflowException.
        /// </summary>
        public int byArmazem { get; set; }
        public int byOperador { get; set; }
        public int byFilial { get; set; }
        /// <summary>
        /// The three DateTime properties start at 1980-01-01 rather than DateTime.MinValue. Code
        /// that tests for "no date" must compare against that value, not against default(DateTime).
        /// </summary>
        public DateTime dhData_Hora { get; set; }
        public DateTime dhData { get; set; }
        public DateTime dhData_Execucao { get; set; }
        /// <summary>
        /// Flags default to false. A row with the column present but DBNull also leaves them false,
        /// so false cannot tell "unset" from "explicitly false".
        /// </summary>
        public bool loEncomenda_Entrada { get; set; }
        public bool loStock { get; set; }
        public bool loEncomenda_Saida { get; set; }
        public bool loDocumento_Entrada { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loServico_Interno { get; set; }
        public bool loServico_Externo { get; set; }
        public bool loSeparados { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loMovimentou_Stock { get; set; }
        public bool loIntegrado { get; set; }
        public bool loComprado { get; set; }
        public bool loGenerico { get; set; }
        /// <summary>
        /// Five numbered line-discount percentages plus a combined nuDesconto_Linha_Percentagem are
        /// all stored separately. Nothing here derives the combined value from the five, so the
        /// combined one must be set on its own.
        /// </summary>
        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Segundo_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Terceiro_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quarto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quinto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Percentagem { get; set; }
        public decimal moDesconto_Linha_Unitario_Valor { get; set; }
        public decimal moDesconto_Linha_Total_Valor { get; set; }
        public decimal nuDesconto_Comercial_Percentagem { get; set; }
        public decimal moDesconto_Comercial_Unitario_Valor { get; set; }
        public decimal moDesconto_Comercial_Total_Valor { get; set; }
        public decimal moDesconto_Unitario_Valor { get; set; }
        public decimal moDesconto_Total_Valor { get; set; }
        public decimal nuDesconto_Percentagem { get; set; }
        public decimal moPreco_Medio { get; set; }
        public int inCentro { get; set; }
        /// <summary>
        /// The document, guia and compra groups each pair a string type with integer number/code
        /// fields. Each starts at "" and 0 when no row value is given.
        /// </summary>
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inDocumento_Codigo { get; set; }
        public string teGuia_Tipo { get; set; }
        public int inGuia_Numero { get; set; }
        public int inGuia_Codigo { get; set; }
        public int inMotivo_Isencao { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public string teRequisicao { get; set; }
        public string tePosicao { get; set; }
        public decimal nuSeparados_Quantidade { get; set; }
        public string teCompra_Tipo { get; set; }
        public int inCompra_Numero { get; set; }
        public int byCompras_Tipo { get; set; }
        public int byIntegracao_Tipo { get; set; }
        /// <summary>
        /// Integer status and code fields start at 0. A row that lacks these columns, or has them
        /// null, leaves 0, which callers see the same as a stored 0.
        /// </summary>
        public int inEstado { get; set; }
        public int inCodigo { get; set; }
        public int inNumero_Linha { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        public int inViatura { get; set; }
        public string teComplementar_Serie { get; set; }
        public int byPosto_Integrador { get; set; }
        public decimal moCompra_Preco { get; set; }
        public decimal nuCompra_Desconto { get; set; }
        public int inCompra_Fornecedor { get; set; }
        public int inCompras_Codigo { get; set; }
        public int byVendedor { get; set; }
        public bool loRequisitar { get; set; }
        public int inProduzido { get; set; }
        public bool loProducao { get; set; }
        public int inEquivalencia_Externa { get; set; }
        public bool loAcumulacao { get; set; }
        /// <summary>
        /// A retention amount and its rate are stored separately with no link between them.
        /// </summary>
        public decimal moRetencao { get; set; }
        public decimal nuRetencao_Taxa { get; set; }
        public int inFuncionario { get; set; }
        public string teTempos { get; set; }
        public decimal nuTempo { get; set; }
        /// <summary>
        /// The VAT-inclusive and extra unit-price variants are further independent decimals. They
        /// start at 0 and are only changed by callers or by the DataRow constructor.
        /// </summary>
        public decimal moPreco_Unitario_Bruto_Com_Iva { get; set; }
        public decimal moPreco_Total_Descontado_Com_Iva { get; set; }
        public decimal moPreco_Unitario_Bruto_Real { get; set; }
        public decimal moPreco_Unitario_Bruto_Unico { get; set; }
        public bool loEnviado { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Assigns each property in declaration order. For numbers and bools this only repeats the
        /// CLR default. It matters for strings, which become "" instead of null, and for dates,
        /// which become 1980-01-01 instead of DateTime.MinValue. So callers can call string methods
        /// on any text property of a fresh object without a null check.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model()
        {
            inEncomenda_Numero = 0;
            // Empty string, not null, so concatenation, Length and Trim are safe on a new
            // instance. The DataRow constructor keeps this when the column is missing or DBNull.
            teEncomenda_Tipo = "";
            inArtigo = 0;
            teDescricao = "";
            teReferencia = "";
            nmCalculaPrecos = false;
            nuQuantidade = 0;
            moPreco_Unitario_Liquido = 0;
            moPreco_Unitario_Bruto = 0;
            nuIva_Taxa = 0;
            teUnidade = "";
            moIva_Total_Valor = 0;
            moIva_Unitario_Valor = 0;
            moPreco_Total_Bruto = 0;
            moPreco_Total_Descontado = 0;
            moPreco_Total_Liquido = 0;
            inEntidade = 0;
            teArtigo_Codigo = "";
            teComplementar_Referencia = "";
            teComplementar_Marca = "";
            teReferencia_Fornecedor = "";
            teProcesso = "";
            nuAltura = 0;
            nuLargura = 0;
            byArmazem = 0;
            byOperador = 0;
            byFilial = 0;
            // DateTime.Parse of a date-only ISO string gives midnight with
            // DateTimeKind.Unspecified. The parse runs again for each of the three fields on every
            // construction.
            dhData_Hora = DateTime.Parse("1980-01-01");
            dhData = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            loEncomenda_Entrada = false;
            loStock = false;
            loEncomenda_Saida = false;
            loDocumento_Entrada = false;
            loDocumento_Saida = false;
            loServico_Interno = false;
            loServico_Externo = false;
            loSeparados = false;
            loNumero_Serie = false;
            loMovimentou_Stock = false;
            loIntegrado = false;
            loComprado = false;
            loGenerico = false;
            nuDesconto_Linha_Primeiro_Percentagem = 0;
            nuDesconto_Linha_Segundo_Percentagem = 0;
            nuDesconto_Linha_Terceiro_Percentagem = 0;
            nuDesconto_Linha_Quarto_Percentagem = 0;
            nuDesconto_Linha_Quinto_Percentagem = 0;
            nuDesconto_Linha_Percentagem = 0;
            moDesconto_Linha_Unitario_Valor = 0;
            moDesconto_Linha_Total_Valor = 0;
            nuDesconto_Comercial_Percentagem = 0;
            moDesconto_Comercial_Unitario_Valor = 0;
            moDesconto_Comercial_Total_Valor = 0;
            moDesconto_Unitario_Valor = 0;
            moDesconto_Total_Valor = 0;
            nuDesconto_Percentagem = 0;
            moPreco_Medio = 0;
            inCentro = 0;
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            inDocumento_Codigo = 0;
            teGuia_Tipo = "";
            inGuia_Numero = 0;
            inGuia_Codigo = 0;
            inMotivo_Isencao = 0;
            moPreco_Unitario_Descontado = 0;
            teRequisicao = "";
            tePosicao = "";
            nuSeparados_Quantidade = 0;
            teCompra_Tipo = "";
            inCompra_Numero = 0;
            byCompras_Tipo = 0;
            byIntegracao_Tipo = 0;
            inEstado = 0;
            inCodigo = 0;
            inNumero_Linha = 0;
            loGuia_Entrada = false;
            loGuia_Saida = false;
            inViatura = 0;
            teComplementar_Serie = "";
            byPosto_Integrador = 0;
            moCompra_Preco = 0;
            nuCompra_Desconto = 0;
            inCompra_Fornecedor = 0;
            inCompras_Codigo = 0;
            byVendedor = 0;
            loRequisitar = false;
            inProduzido = 0;
            loProducao = false;
            inEquivalencia_Externa = 0;
            loAcumulacao = false;
            moRetencao = 0;
            nuRetencao_Taxa = 0;
            inFuncionario = 0;
            teTempos = "";
            nuTempo = 0;
            moPreco_Unitario_Bruto_Com_Iva = 0;
            moPreco_Total_Descontado_Com_Iva = 0;
            moPreco_Unitario_Bruto_Real = 0;
            moPreco_Unitario_Bruto_Unico = 0;
            loEnviado = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so every property already has its default.
        /// Each line below then replaces a value only when the row supplies one. Without the
        /// chaining, skipped columns would be left as null strings and DateTime.MinValue. A null
        /// linha throws NullReferenceException on the first access. A conversion failure on any
        /// column throws out of the constructor, so no partly filled object is returned.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model(DataRow linha) : this()
        {
            // Each line follows one pattern: check the column name exists in the row's table,
            // check the value is not DBNull, then convert and assign. Comparing with != against
            // DBNull.Value works because DBNull.Value is a single shared instance. Either check
            // failing keeps the default. For example, a table without inEncomenda_Numero leaves it
            // 0, and a DBNull there also leaves 0.
            if (linha.Table.Columns.Contains("inEncomenda_Numero") && linha["inEncomenda_Numero"] != DBNull.Value) inEncomenda_Numero = Convert.ToInt32(linha["inEncomenda_Numero"]);
            // String columns use ToString on the stored object, so a non-string column still
            // works: an integer 42 becomes "42". Numbers and dates are formatted with the current
            // culture.
            if (linha.Table.Columns.Contains("teEncomenda_Tipo") && linha["teEncomenda_Tipo"] != DBNull.Value) teEncomenda_Tipo = linha["teEncomenda_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inArtigo") && linha["inArtigo"] != DBNull.Value) inArtigo = Convert.ToInt32(linha["inArtigo"]);
            if (linha.Table.Columns.Contains("teDescricao") && linha["teDescricao"] != DBNull.Value) teDescricao = linha["teDescricao"].ToString();
            if (linha.Table.Columns.Contains("teReferencia") && linha["teReferencia"] != DBNull.Value) teReferencia = linha["teReferencia"].ToString();
            // Convert.ToBoolean accepts a bool column, and a numeric column where 0 gives false
            // and any other value gives true. A string column must read "True" or "False",
            // ignoring case; "1" throws FormatException.
            if (linha.Table.Columns.Contains("nmCalculaPrecos") && linha["nmCalculaPrecos"] != DBNull.Value) nmCalculaPrecos = Convert.ToBoolean(linha["nmCalculaPrecos"]);
            // Convert.ToDecimal takes decimal, integer or floating-point column values. A double
            // 0.1 converts to 0.1m. A floating-point value beyond the decimal range throws
            // OverflowException.
            if (linha.Table.Columns.Contains("nuQuantidade") && linha["nuQuantidade"] != DBNull.Value) nuQuantidade = Convert.ToDecimal(linha["nuQuantidade"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Liquido") && linha["moPreco_Unitario_Liquido"] != DBNull.Value) moPreco_Unitario_Liquido = Convert.ToDecimal(linha["moPreco_Unitario_Liquido"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Bruto") && linha["moPreco_Unitario_Bruto"] != DBNull.Value) moPreco_Unitario_Bruto = Convert.ToDecimal(linha["moPreco_Unitario_Bruto"]);
            if (linha.Table.Columns.Contains("nuIva_Taxa") && linha["nuIva_Taxa"] != DBNull.Value) nuIva_Taxa = Convert.ToDecimal(linha["nuIva_Taxa"]);
            if (linha.Table.Columns.Contains("teUnidade") && linha["teUnidade"] != DBNull.Value) teUnidade = linha["teUnidade"].ToString();
            if (linha.Table.Columns.Contains("moIva_Total_Valor") && linha["moIva_Total_Valor"] != DBNull.Value) moIva_Total_Valor = Convert.ToDecimal(linha["moIva_Total_Valor"]);
            if (linha.Table.Columns.Contains("moIva_Unitario_Valor") && linha["moIva_Unitario_Valor"] != DBNull.Value) moIva_Unitario_Valor = Convert.ToDecimal(linha["moIva_Unitario_Valor"]);
            if (linha.Table.Columns.Contains("moPreco_Total_Bruto") && linha["moPreco_Total_Bruto"] != DBNull.Value) moPreco_Total_Bruto = Convert.ToDecimal(linha["moPreco_Total_Bruto"]);
            if (linha.Table.Columns.Contains("moPreco_Total_Descontado") && linha["moPreco_Total_Descontado"] != DBNull.Value) moPreco_Total_Descontado = Convert.ToDecimal(linha["moPreco_Total_Descontado"]);
            if (linha.Table.Columns.Contains("moPreco_Total_Liquido") && linha["moPreco_Total_Liquido"] != DBNull.Value) moPreco_Total_Liquido = Convert.ToDecimal(linha["moPreco_Total_Liquido"]);
            if (linha.Table.Columns.Contains("inEntidade") && linha["inEntidade"] != DBNull.Value) inEntidade = Convert.ToInt32(linha["inEntidade"]);
            if (linha.Table.Columns.Contains("teArtigo_Codigo") && linha["teArtigo_Codigo"] != DBNull.Value) teArtigo_Codigo = linha["teArtigo_Codigo"].ToString();
            if (linha.Table.Columns.Contains("teComplementar_Referencia") && linha["teComplementar_Referencia"] != DBNull.Value) teComplementar_Referencia = linha["teComplementar_Referencia"].ToString();
            if (linha.Table.Columns.Contains("teComplementar_Marca") && linha["teComplementar_Marca"] != DBNull.Value) teComplementar_Marca = linha["teComplementar_Marca"].ToString();
            if (linha.Table.Columns.Contains("teReferencia_Fornecedor") && linha["teReferencia_Fornecedor"] != DBNull.Value) teReferencia_Fornecedor = linha["teReferencia_Fornecedor"].ToString();
            if (linha.Table.Columns.Contains("teProcesso") && linha["teProcesso"] != DBNull.Value) teProcesso = linha["teProcesso"].ToString();
            if (linha.Table.Columns.Contains("nuAltura") && linha["nuAltura"] != DBNull.Value) nuAltura = Convert.ToDecimal(linha["nuAltura"]);
            if (linha.Table.Columns.Contains("nuLargura") && linha["nuLargura"] != DBNull.Value) nuLargura = Convert.ToDecimal(linha["nuLargura"]);
            // Convert.ToInt32 rounds a floating-point or decimal column value to the nearest
            // integer, with halves going to the even neighbour. So 2.5 becomes 2 and 3.5 becomes
            // 4. A string column must hold digits in the current culture's format, or it throws.
            if (linha.Table.Columns.Contains("byArmazem") && linha["byArmazem"] != DBNull.Value) byArmazem = Convert.ToInt32(linha["byArmazem"]);
            if (linha.Table.Columns.Contains("byOperador") && linha["byOperador"] != DBNull.Value) byOperador = Convert.ToInt32(linha["byOperador"]);
            if (linha.Table.Columns.Contains("byFilial") && linha["byFilial"] != DBNull.Value) byFilial = Convert.ToInt32(linha["byFilial"]);
            // Convert.ToDateTime passes a DateTime column value through unchanged. A string value
            // is parsed with the current culture, so text like "03/04/2020" can map to different
            // days on differently configured machines.
            if (linha.Table.Columns.Contains("dhData_Hora") && linha["dhData_Hora"] != DBNull.Value) dhData_Hora = Convert.ToDateTime(linha["dhData_Hora"]);
            if (linha.Table.Columns.Contains("dhData") && linha["dhData"] != DBNull.Value) dhData = Convert.ToDateTime(linha["dhData"]);
            if (linha.Table.Columns.Contains("dhData_Execucao") && linha["dhData_Execucao"] != DBNull.Value) dhData_Execucao = Convert.ToDateTime(linha["dhData_Execucao"]);
            // Like the other flags, reached only when the column exists and is not DBNull.
            // Otherwise the false set by the chained constructor stays.
            if (linha.Table.Columns.Contains("loEncomenda_Entrada") && linha["loEncomenda_Entrada"] != DBNull.Value) loEncomenda_Entrada = Convert.ToBoolean(linha["loEncomenda_Entrada"]);
            if (linha.Table.Columns.Contains("loStock") && linha["loStock"] != DBNull.Value) loStock = Convert.ToBoolean(linha["loStock"]);
            if (linha.Table.Columns.Contains("loEncomenda_Saida") && linha["loEncomenda_Saida"] != DBNull.Value) loEncomenda_Saida = Convert.ToBoolean(linha["loEncomenda_Saida"]);
            if (linha.Table.Columns.Contains("loDocumento_Entrada") && linha["loDocumento_Entrada"] != DBNull.Value) loDocumento_Entrada = Convert.ToBoolean(linha["loDocumento_Entrada"]);
            if (linha.Table.Columns.Contains("loDocumento_Saida") && linha["loDocumento_Saida"] != DBNull.Value) loDocumento_Saida = Convert.ToBoolean(linha["loDocumento_Saida"]);
            if (linha.Table.Columns.Contains("loServico_Interno") && linha["loServico_Interno"] != DBNull.Value) loServico_Interno = Convert.ToBoolean(linha["loServico_Interno"]);
            if (linha.Table.Columns.Contains("loServico_Externo") && linha["loServico_Externo"] != DBNull.Value) loServico_Externo = Convert.ToBoolean(linha["loServico_Externo"]);
            if (linha.Table.Columns.Contains("loSeparados") && linha["loSeparados"] != DBNull.Value) loSeparados = Convert.ToBoolean(linha["loSeparados"]);
            if (linha.Table.Columns.Contains("loNumero_Serie") && linha["loNumero_Serie"] != DBNull.Value) loNumero_Serie = Convert.ToBoolean(linha["loNumero_Serie"]);
            if (linha.Table.Columns.Contains("loMovimentou_Stock") && linha["loMovimentou_Stock"] != DBNull.Value) loMovimentou_Stock = Convert.ToBoolean(linha["loMovimentou_Stock"]);
            if (linha.Table.Columns.Contains("loIntegrado") && linha["loIntegrado"] != DBNull.Value) loIntegrado = Convert.ToBoolean(linha["loIntegrado"]);
            if (linha.Table.Columns.Contains("loComprado") && linha["loComprado"] != DBNull.Value) loComprado = Convert.ToBoolean(linha["loComprado"]);
            if (linha.Table.Columns.Contains("loGenerico") && linha["loGenerico"] != DBNull.Value) loGenerico = Convert.ToBoolean(linha["loGenerico"]);
            // The five numbered discount percentages are read one after another with no
            // cross-check. A row may supply any subset, and the rest stay 0.
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Primeiro_Percentagem") && linha["nuDesconto_Linha_Primeiro_Percentagem"] != DBNull.Value) nuDesconto_Linha_Primeiro_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Primeiro_Percentagem"]);
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Segundo_Percentagem") && linha["nuDesconto_Linha_Segundo_Percentagem"] != DBNull.Value) nuDesconto_Linha_Segundo_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Segundo_Percentagem"]);
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Terceiro_Percentagem") && linha["nuDesconto_Linha_Terceiro_Percentagem"] != DBNull.Value) nuDesconto_Linha_Terceiro_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Terceiro_Percentagem"]);
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Quarto_Percentagem") && linha["nuDesconto_Linha_Quarto_Percentagem"] != DBNull.Value) nuDesconto_Linha_Quarto_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Quarto_Percentagem"]);
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Quinto_Percentagem") && linha["nuDesconto_Linha_Quinto_Percentagem"] != DBNull.Value) nuDesconto_Linha_Quinto_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Quinto_Percentagem"]);
            if (linha.Table.Columns.Contains("nuDesconto_Linha_Percentagem") && linha["nuDesconto_Linha_Percentagem"] != DBNull.Value) nuDesconto_Linha_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Percentagem"]);
            if (linha.Table.Columns.Contains("moDesconto_Linha_Unitario_Valor") && linha["moDesconto_Linha_Unitario_Valor"] != DBNull.Value) moDesconto_Linha_Unitario_Valor = Convert.ToDecimal(linha["moDesconto_Linha_Unitario_Valor"]);
            if (linha.Table.Columns.Contains("moDesconto_Linha_Total_Valor") && linha["moDesconto_Linha_Total_Valor"] != DBNull.Value) moDesconto_Linha_Total_Valor = Convert.ToDecimal(linha["moDesconto_Linha_Total_Valor"]);
            if (linha.Table.Columns.Contains("nuDesconto_Comercial_Percentagem") && linha["nuDesconto_Comercial_Percentagem"] != DBNull.Value) nuDesconto_Comercial_Percentagem = Convert.ToDecimal(linha["nuDesconto_Comercial_Percentagem"]);
            if (linha.Table.Columns.Contains("moDesconto_Comercial_Unitario_Valor") && linha["moDesconto_Comercial_Unitario_Valor"] != DBNull.Value) moDesconto_Comercial_Unitario_Valor = Convert.ToDecimal(linha["moDesconto_Comercial_Unitario_Valor"]);
            if (linha.Table.Columns.Contains("moDesconto_Comercial_Total_Valor") && linha["moDesconto_Comercial_Total_Valor"] != DBNull.Value) moDesconto_Comercial_Total_Valor = Convert.ToDecimal(linha["moDesconto_Comercial_Total_Valor"]);
            if (linha.Table.Columns.Contains("moDesconto_Unitario_Valor") && linha["moDesconto_Unitario_Valor"] != DBNull.Value) moDesconto_Unitario_Valor = Convert.ToDecimal(linha["moDesconto_Unitario_Valor"]);
            if (linha.Table.Columns.Contains("moDesconto_Total_Valor") && linha["moDesconto_Total_Valor"] != DBNull.Value) moDesconto_Total_Valor = Convert.ToDecimal(linha["moDesconto_Total_Valor"]);
            if (linha.Table.Columns.Contains("nuDesconto_Percentagem") && linha["nuDesconto_Percentagem"] != DBNull.Value) nuDesconto_Percentagem = Convert.ToDecimal(linha["nuDesconto_Percentagem"]);
            // Read as given. This constructor never fills any price field from another field, even
            // when its own column is absent.
            if (linha.Table.Columns.Contains("moPreco_Medio") && linha["moPreco_Medio"] != DBNull.Value) moPreco_Medio = Convert.ToDecimal(linha["moPreco_Medio"]);
            if (linha.Table.Columns.Contains("inCentro") && linha["inCentro"] != DBNull.Value) inCentro = Convert.ToInt32(linha["inCentro"]);
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            // Integer document references are converted independently of their teDocumento_Tipo
            // string. A row can set the number without the type, leaving the type "".
            if (linha.Table.Columns.Contains("inDocumento_Numero") && linha["inDocumento_Numero"] != DBNull.Value) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            if (linha.Table.Columns.Contains("inDocumento_Codigo") && linha["inDocumento_Codigo"] != DBNull.Value) inDocumento_Codigo = Convert.ToInt32(linha["inDocumento_Codigo"]);
            if (linha.Table.Columns.Contains("teGuia_Tipo") && linha["teGuia_Tipo"] != DBNull.Value) teGuia_Tipo = linha["teGuia_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inGuia_Numero") && linha["inGuia_Numero"] != DBNull.Value) inGuia_Numero = Convert.ToInt32(linha["inGuia_Numero"]);
            if (linha.Table.Columns.Contains("inGuia_Codigo") && linha["inGuia_Codigo"] != DBNull.Value) inGuia_Codigo = Convert.ToInt32(linha["inGuia_Codigo"]);
            if (linha.Table.Columns.Contains("inMotivo_Isencao") && linha["inMotivo_Isencao"] != DBNull.Value) inMotivo_Isencao = Convert.ToInt32(linha["inMotivo_Isencao"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Descontado") && linha["moPreco_Unitario_Descontado"] != DBNull.Value) moPreco_Unitario_Descontado = Convert.ToDecimal(linha["moPreco_Unitario_Descontado"]);
            if (linha.Table.Columns.Contains("teRequisicao") && linha["teRequisicao"] != DBNull.Value) teRequisicao = linha["teRequisicao"].ToString();
            if (linha.Table.Columns.Contains("tePosicao") && linha["tePosicao"] != DBNull.Value) tePosicao = linha["tePosicao"].ToString();
            if (linha.Table.Columns.Contains("nuSeparados_Quantidade") && linha["nuSeparados_Quantidade"] != DBNull.Value) nuSeparados_Quantidade = Convert.ToDecimal(linha["nuSeparados_Quantidade"]);
            if (linha.Table.Columns.Contains("teCompra_Tipo") && linha["teCompra_Tipo"] != DBNull.Value) teCompra_Tipo = linha["teCompra_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inCompra_Numero") && linha["inCompra_Numero"] != DBNull.Value) inCompra_Numero = Convert.ToInt32(linha["inCompra_Numero"]);
            if (linha.Table.Columns.Contains("byCompras_Tipo") && linha["byCompras_Tipo"] != DBNull.Value) byCompras_Tipo = Convert.ToInt32(linha["byCompras_Tipo"]);
            if (linha.Table.Columns.Contains("byIntegracao_Tipo") && linha["byIntegracao_Tipo"] != DBNull.Value) byIntegracao_Tipo = Convert.ToInt32(linha["byIntegracao_Tipo"]);
            // A state value of 0 after construction can mean the column was absent, was DBNull, or
            // really held 0.
            if (linha.Table.Columns.Contains("inEstado") && linha["inEstado"] != DBNull.Value) inEstado = Convert.ToInt32(linha["inEstado"]);
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
            // Taken from the row as is. The constructor does not number lines or check for
            // duplicates across several rows.
            if (linha.Table.Columns.Contains("inNumero_Linha") && linha["inNumero_Linha"] != DBNull.Value) inNumero_Linha = Convert.ToInt32(linha["inNumero_Linha"]);
            if (linha.Table.Columns.Contains("loGuia_Entrada") && linha["loGuia_Entrada"] != DBNull.Value) loGuia_Entrada = Convert.ToBoolean(linha["loGuia_Entrada"]);
            if (linha.Table.Columns.Contains("loGuia_Saida") && linha["loGuia_Saida"] != DBNull.Value) loGuia_Saida = Convert.ToBoolean(linha["loGuia_Saida"]);
            if (linha.Table.Columns.Contains("inViatura") && linha["inViatura"] != DBNull.Value) inViatura = Convert.ToInt32(linha["inViatura"]);
            if (linha.Table.Columns.Contains("teComplementar_Serie") && linha["teComplementar_Serie"] != DBNull.Value) teComplementar_Serie = linha["teComplementar_Serie"].ToString();
            if (linha.Table.Columns.Contains("byPosto_Integrador") && linha["byPosto_Integrador"] != DBNull.Value) byPosto_Integrador = Convert.ToInt32(linha["byPosto_Integrador"]);
            if (linha.Table.Columns.Contains("moCompra_Preco") && linha["moCompra_Preco"] != DBNull.Value) moCompra_Preco = Convert.ToDecimal(linha["moCompra_Preco"]);
            if (linha.Table.Columns.Contains("nuCompra_Desconto") && linha["nuCompra_Desconto"] != DBNull.Value) nuCompra_Desconto = Convert.ToDecimal(linha["nuCompra_Desconto"]);
            if (linha.Table.Columns.Contains("inCompra_Fornecedor") && linha["inCompra_Fornecedor"] != DBNull.Value) inCompra_Fornecedor = Convert.ToInt32(linha["inCompra_Fornecedor"]);
            if (linha.Table.Columns.Contains("inCompras_Codigo") && linha["inCompras_Codigo"] != DBNull.Value) inCompras_Codigo = Convert.ToInt32(linha["inCompras_Codigo"]);
            if (linha.Table.Columns.Contains("byVendedor") && linha["byVendedor"] != DBNull.Value) byVendedor = Convert.ToInt32(linha["byVendedor"]);
            if (linha.Table.Columns.Contains("loRequisitar") && linha["loRequisitar"] != DBNull.Value) loRequisitar = Convert.ToBoolean(linha["loRequisitar"]);
            if (linha.Table.Columns.Contains("inProduzido") && linha["inProduzido"] != DBNull.Value) inProduzido = Convert.ToInt32(linha["inProduzido"]);
            if (linha.Table.Columns.Contains("loProducao") && linha["loProducao"] != DBNull.Value) loProducao = Convert.ToBoolean(linha["loProducao"]);
            if (linha.Table.Columns.Contains("inEquivalencia_Externa") && linha["inEquivalencia_Externa"] != DBNull.Value) inEquivalencia_Externa = Convert.ToInt32(linha["inEquivalencia_Externa"]);
            if (linha.Table.Columns.Contains("loAcumulacao") && linha["loAcumulacao"] != DBNull.Value) loAcumulacao = Convert.ToBoolean(linha["loAcumulacao"]);
            // The retention amount and its rate are read separately. Neither is derived from the
            // other or from any total.
            if (linha.Table.Columns.Contains("moRetencao") && linha["moRetencao"] != DBNull.Value) moRetencao = Convert.ToDecimal(linha["moRetencao"]);
            if (linha.Table.Columns.Contains("nuRetencao_Taxa") && linha["nuRetencao_Taxa"] != DBNull.Value) nuRetencao_Taxa = Convert.ToDecimal(linha["nuRetencao_Taxa"]);
            if (linha.Table.Columns.Contains("inFuncionario") && linha["inFuncionario"] != DBNull.Value) inFuncionario = Convert.ToInt32(linha["inFuncionario"]);
            if (linha.Table.Columns.Contains("teTempos") && linha["teTempos"] != DBNull.Value) teTempos = linha["teTempos"].ToString();
            if (linha.Table.Columns.Contains("nuTempo") && linha["nuTempo"] != DBNull.Value) nuTempo = Convert.ToDecimal(linha["nuTempo"]);
            // The VAT-inclusive price columns, when present, overwrite their defaults. They are
            // not checked against moPreco_Unitario_Bruto or nuIva_Taxa.
            if (linha.Table.Columns.Contains("moPreco_Unitario_Bruto_Com_Iva") && linha["moPreco_Unitario_Bruto_Com_Iva"] != DBNull.Value) moPreco_Unitario_Bruto_Com_Iva = Convert.ToDecimal(linha["moPreco_Unitario_Bruto_Com_Iva"]);
            if (linha.Table.Columns.Contains("moPreco_Total_Descontado_Com_Iva") && linha["moPreco_Total_Descontado_Com_Iva"] != DBNull.Value) moPreco_Total_Descontado_Com_Iva = Convert.ToDecimal(linha["moPreco_Total_Descontado_Com_Iva"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Bruto_Real") && linha["moPreco_Unitario_Bruto_Real"] != DBNull.Value) moPreco_Unitario_Bruto_Real = Convert.ToDecimal(linha["moPreco_Unitario_Bruto_Real"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Bruto_Unico") && linha["moPreco_Unitario_Bruto_Unico"] != DBNull.Value) moPreco_Unitario_Bruto_Unico = Convert.ToDecimal(linha["moPreco_Unitario_Bruto_Unico"]);
            // The last mapped column. A column added to the table but not mapped in a line like
            // these is silently ignored. A property added to the class without a matching line
            // here always keeps its constructor default.
            if (linha.Table.Columns.Contains("loEnviado") && linha["loEnviado"] != DBNull.Value) loEnviado = Convert.ToBoolean(linha["loEnviado"]);
        }
        #endregion
    }
}
