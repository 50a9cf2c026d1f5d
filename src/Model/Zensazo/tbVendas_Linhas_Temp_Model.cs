/*
 * Holds one working line of a sales or stock document with its quantities, prices, VAT, discounts,
 * dates and many boolean flags, all copied from same-named DataRow columns. The parameterless
 * constructor puts every field at 0, "", false or midnight of 1980-01-01. The DataRow constructor
 * runs it first and then overwrites each field independently, so the object accepts rows from
 * queries that select any subset of these columns. The class computes nothing: totals, unit values
 * and discount amounts are only what the row already carries.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    /// <summary>
    /// Every property is a public auto-property with no validation, so values set after loading are
    /// not checked against each other.
    /// </summary>
    public class tbVendas_Linhas_Temp_Model
    {
        #region Propriedades
        /// <summary>
        /// These two fields appear together on other records in this namespace, where they are read
        /// from the same column names.
        /// </summary>
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inArtigo { get; set; }
        public string teDescricao { get; set; }
        public string teReferencia { get; set; }
        /// <summary>
        /// Loaded by Convert.ToBoolean like the lo-prefixed fields; the name is used as it stands,
        /// and the column must hold a boolean, a number or the text "True"/"False".
        /// </summary>
        public bool nmCalculaPrecos { get; set; }
        /// <summary>
        /// The price, VAT and total fields below are each copied from their own column; nothing
        /// here recomputes a total from quantity times unit price, so for example a row with
        /// quantity 3 and unit price 10 keeps whatever moPreco_Total_Bruto the row holds.
        /// </summary>
        public decimal nuQuantidade { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public decimal nuIva_Taxa { get; set; }
        public string teUnidade { get; set; }
        public decimal moIva_Total_Valor { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        /// <summary>
        /// Loaded with Convert.ToInt32, so an integral column of any width that fits in an int is
        /// accepted and a value outside the int range throws OverflowException.
        /// </summary>
        public int inEntidade { get; set; }
        /// <summary>
        /// The three DateTime fields cannot be null, so an absent or DBNull date column leaves them
        /// at 1980-01-01 00:00 rather than at an empty value.
        /// </summary>
        public DateTime dhData { get; set; }
        public string teArtigo_Codigo { get; set; }
        /// <summary>
        /// Despite the prefix, this and the other by-prefixed fields are plain ints filled through
        /// Convert.ToInt32, so a byte 3 or a long 3 both become 3.
        /// </summary>
        public int byArmazem { get; set; }
        public string teComplementar_Referencia { get; set; }
        public string teComplementar_Marca { get; set; }
        public bool loStock { get; set; }
        public int byOperador { get; set; }
        public DateTime dhData_Hora { get; set; }
        public string teProcesso { get; set; }
        public int byFilial { get; set; }
        public string teReferencia_Fornecedor { get; set; }
        public DateTime dhData_Execucao { get; set; }
        /// <summary>
        /// Each of these flags is set on its own from its own column; nothing in this class keeps
        /// pairs such as entrada and saida exclusive, so both can be true if the row says so.
        /// </summary>
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        public bool loDocumento_Entrada { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
        public bool loServico_Interno { get; set; }
        public bool loServico_Externo { get; set; }
        public bool loSeparados { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loMovimentou_Stock { get; set; }
        public bool loIntegrado { get; set; }
        public bool loComprado { get; set; }
        public bool loGenerico { get; set; }
        /// <summary>
        /// Dimensions are kept as decimals with no range check, so zero or negative values pass
        /// through as read.
        /// </summary>
        public decimal nuLargura { get; set; }
        public decimal nuAltura { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public decimal moPreco_Medio { get; set; }
        /// <summary>
        /// The five numbered line percentages, the overall line percentage and the commercial
        /// percentage are separate columns; none of them is derived from the others here, and
        /// nuDesconto_Percentagem is not built from them either.
        /// </summary>
        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Segundo_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Terceiro_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quarto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quinto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Percentagem { get; set; }
        /// <summary>
        /// Unit and total discount amounts are read as given; the class does not multiply the unit
        /// value by nuQuantidade to check the total.
        /// </summary>
        public decimal moDesconto_Linha_Unitario_Valor { get; set; }
        public decimal moDesconto_Linha_Total_Valor { get; set; }
        public decimal nuDesconto_Comercial_Percentagem { get; set; }
        public decimal moDesconto_Comercial_Unitario_Valor { get; set; }
        public decimal moDesconto_Comercial_Total_Valor { get; set; }
        public decimal moDesconto_Unitario_Valor { get; set; }
        public decimal moDesconto_Total_Valor { get; set; }
        public decimal nuDesconto_Percentagem { get; set; }
        /// <summary>
        /// Read with Convert.ToInt32 like the other in-prefixed fields, so a DBNull leaves 0.
        /// </summary>
        public int inMotivo_Isencao { get; set; }
        /// <summary>
        /// Only loaded from the row like every other flag; nothing in this class sets it when
        /// another property changes.
        /// </summary>
        public bool loAlterado { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Setting every field explicitly means no string is left null, so callers can call methods
        /// on the text fields of a freshly built object without a null check.
        /// </summary>
        public tbVendas_Linhas_Temp_Model()
        {
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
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
            // DateTime.Parse reads this year-month-day text as midnight with
            // DateTimeKind.Unspecified; the same default is repeated for dhData_Hora and
            // dhData_Execucao.
            dhData = DateTime.Parse("1980-01-01");
            teArtigo_Codigo = "";
            byArmazem = 0;
            teComplementar_Referencia = "";
            teComplementar_Marca = "";
            loStock = false;
            byOperador = 0;
            dhData_Hora = DateTime.Parse("1980-01-01");
            teProcesso = "";
            byFilial = 0;
            teReferencia_Fornecedor = "";
            dhData_Execucao = DateTime.Parse("1980-01-01");
            loGuia_Entrada = false;
            loGuia_Saida = false;
            loDocumento_Entrada = false;
            loDocumento_Saida = false;
            loEncomenda_Entrada = false;
            loEncomenda_Saida = false;
            loServico_Interno = false;
            loServico_Externo = false;
            loSeparados = false;
            loNumero_Serie = false;
            loMovimentou_Stock = false;
            loIntegrado = false;
            loComprado = false;
            loGenerico = false;
            nuLargura = 0;
            nuAltura = 0;
            moPreco_Unitario_Descontado = 0;
            moPreco_Medio = 0;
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
            inMotivo_Isencao = 0;
            loAlterado = false;
            inCodigo = 0;
        }

        /// <summary>
        /// Chaining to this() is what makes the partial load work: each line below only assigns
        /// when both checks pass, so any skipped column keeps its default. A null row throws
        /// NullReferenceException at the first check, and a conversion that throws on any column
        /// aborts the whole constructor, so no partly filled object is returned.
        /// </summary>
        public tbVendas_Linhas_Temp_Model(DataRow linha) : this()
        {
            // The Contains test comes before the indexer because reading a column that is not in
            // the table throws, and the DBNull test comes before Convert because converting DBNull
            // to an int or decimal throws InvalidCastException.
            if (linha.Table.Columns.Contains("inDocumento_Numero") && linha["inDocumento_Numero"] != DBNull.Value) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inArtigo") && linha["inArtigo"] != DBNull.Value) inArtigo = Convert.ToInt32(linha["inArtigo"]);
            // Text fields use ToString rather than Convert, so a non-string column still loads,
            // for example a numeric 7 becomes "7".
            if (linha.Table.Columns.Contains("teDescricao") && linha["teDescricao"] != DBNull.Value) teDescricao = linha["teDescricao"].ToString();
            if (linha.Table.Columns.Contains("teReferencia") && linha["teReferencia"] != DBNull.Value) teReferencia = linha["teReferencia"].ToString();
            // Convert.ToBoolean maps a numeric 0 to false and any other number to true, and
            // accepts the strings "True" and "False" in any case, while "1" or "yes" throw
            // FormatException.
            if (linha.Table.Columns.Contains("nmCalculaPrecos") && linha["nmCalculaPrecos"] != DBNull.Value) nmCalculaPrecos = Convert.ToBoolean(linha["nmCalculaPrecos"]);
            // A decimal column is copied exactly; a double column is converted with at most 15
            // significant digits, and a string is parsed using the current culture, so "1,5" and
            // "1.5" may read differently between machines.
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
            // A DateTime column is copied as is; a string column is parsed with the current
            // culture, so the same text can give different dates or throw depending on the machine
            // settings.
            if (linha.Table.Columns.Contains("dhData") && linha["dhData"] != DBNull.Value) dhData = Convert.ToDateTime(linha["dhData"]);
            if (linha.Table.Columns.Contains("teArtigo_Codigo") && linha["teArtigo_Codigo"] != DBNull.Value) teArtigo_Codigo = linha["teArtigo_Codigo"].ToString();
            // An integer column wider than int, or a decimal with a fraction, is still converted:
            // 2.5 rounds half to even to 2, and a value beyond the int range throws
            // OverflowException.
            if (linha.Table.Columns.Contains("byArmazem") && linha["byArmazem"] != DBNull.Value) byArmazem = Convert.ToInt32(linha["byArmazem"]);
            if (linha.Table.Columns.Contains("teComplementar_Referencia") && linha["teComplementar_Referencia"] != DBNull.Value) teComplementar_Referencia = linha["teComplementar_Referencia"].ToString();
            if (linha.Table.Columns.Contains("teComplementar_Marca") && linha["teComplementar_Marca"] != DBNull.Value) teComplementar_Marca = linha["teComplementar_Marca"].ToString();
            if (linha.Table.Columns.Contains("loStock") && linha["loStock"] != DBNull.Value) loStock = Convert.ToBoolean(linha["loStock"]);
            if (linha.Table.Columns.Contains("byOperador") && linha["byOperador"] != DBNull.Value) byOperador = Convert.ToInt32(linha["byOperador"]);
            if (linha.Table.Columns.Contains("dhData_Hora") && linha["dhData_Hora"] != DBNull.Value) dhData_Hora = Convert.ToDateTime(linha["dhData_Hora"]);
            if (linha.Table.Columns.Contains("teProcesso") && linha["teProcesso"] != DBNull.Value) teProcesso = linha["teProcesso"].ToString();
            if (linha.Table.Columns.Contains("byFilial") && linha["byFilial"] != DBNull.Value) byFilial = Convert.ToInt32(linha["byFilial"]);
            if (linha.Table.Columns.Contains("teReferencia_Fornecedor") && linha["teReferencia_Fornecedor"] != DBNull.Value) teReferencia_Fornecedor = linha["teReferencia_Fornecedor"].ToString();
            if (linha.Table.Columns.Contains("dhData_Execucao") && linha["dhData_Execucao"] != DBNull.Value) dhData_Execucao = Convert.ToDateTime(linha["dhData_Execucao"]);
            // These boolean columns are read in the same order as the properties are declared; the
            // order has no effect on the result because each assignment touches only its own
            // field.
            if (linha.Table.Columns.Contains("loGuia_Entrada") && linha["loGuia_Entrada"] != DBNull.Value) loGuia_Entrada = Convert.ToBoolean(linha["loGuia_Entrada"]);
            if (linha.Table.Columns.Contains("loGuia_Saida") && linha["loGuia_Saida"] != DBNull.Value) loGuia_Saida = Convert.ToBoolean(linha["loGuia_Saida"]);
            if (linha.Table.Columns.Contains("loDocumento_Entrada") && linha["loDocumento_Entrada"] != DBNull.Value) loDocumento_Entrada = Convert.ToBoolean(linha["loDocumento_Entrada"]);
            if (linha.Table.Columns.Contains("loDocumento_Saida") && linha["loDocumento_Saida"] != DBNull.Value) loDocumento_Saida = Convert.ToBoolean(linha["loDocumento_Saida"]);
            if (linha.Table.Columns.Contains("loEncomenda_Entrada") && linha["loEncomenda_Entrada"] != DBNull.Value) loEncomenda_Entrada = Convert.ToBoolean(linha["loEncomenda_Entrada"]);
            if (linha.Table.Columns.Contains("loEncomenda_Saida") && linha["loEncomenda_Saida"] != DBNull.Value) loEncomenda_Saida = Convert.ToBoolean(linha["loEncomenda_Saida"]);
            if (linha.Table.Columns.Contains("loServico_Interno") && linha["loServico_Interno"] != DBNull.Value) loServico_Interno = Convert.ToBoolean(linha["loServico_Interno"]);
            if (linha.Table.Columns.Contains("loServico_Externo") && linha["loServico_Externo"] != DBNull.Value) loServico_Externo = Convert.ToBoolean(linha["loServico_Externo"]);
            if (linha.Table.Columns.Contains("loSeparados") && linha["loSeparados"] != DBNull.Value) loSeparados = Convert.ToBoolean(linha["loSeparados"]);
            if (linha.Table.Columns.Contains("loNumero_Serie") && linha["loNumero_Serie"] != DBNull.Value) loNumero_Serie = Convert.ToBoolean(linha["loNumero_Serie"]);
            if (linha.Table.Columns.Contains("loMovimentou_Stock") && linha["loMovimentou_Stock"] != DBNull.Value) loMovimentou_Stock = Convert.ToBoolean(linha["loMovimentou_Stock"]);
            if (linha.Table.Columns.Contains("loIntegrado") && linha["loIntegrado"] != DBNull.Value) loIntegrado = Convert.ToBoolean(linha["loIntegrado"]);
            if (linha.Table.Columns.Contains("loComprado") && linha["loComprado"] != DBNull.Value) loComprado = Convert.ToBoolean(linha["loComprado"]);
            if (linha.Table.Columns.Contains("loGenerico") && linha["loGenerico"] != DBNull.Value) loGenerico = Convert.ToBoolean(linha["loGenerico"]);
            if (linha.Table.Columns.Contains("nuLargura") && linha["nuLargura"] != DBNull.Value) nuLargura = Convert.ToDecimal(linha["nuLargura"]);
            if (linha.Table.Columns.Contains("nuAltura") && linha["nuAltura"] != DBNull.Value) nuAltura = Convert.ToDecimal(linha["nuAltura"]);
            if (linha.Table.Columns.Contains("moPreco_Unitario_Descontado") && linha["moPreco_Unitario_Descontado"] != DBNull.Value) moPreco_Unitario_Descontado = Convert.ToDecimal(linha["moPreco_Unitario_Descontado"]);
            if (linha.Table.Columns.Contains("moPreco_Medio") && linha["moPreco_Medio"] != DBNull.Value) moPreco_Medio = Convert.ToDecimal(linha["moPreco_Medio"]);
            // Percentages are copied as numbers with no scaling, so a column holding 10 stays 10
            // and is not turned into 0.10.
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
            // Left at 0 when the column is missing or DBNull, which a caller cannot tell apart
            // from a stored 0.
            if (linha.Table.Columns.Contains("inMotivo_Isencao") && linha["inMotivo_Isencao"] != DBNull.Value) inMotivo_Isencao = Convert.ToInt32(linha["inMotivo_Isencao"]);
            if (linha.Table.Columns.Contains("loAlterado") && linha["loAlterado"] != DBNull.Value) loAlterado = Convert.ToBoolean(linha["loAlterado"]);
            // The last assignment; an exception here still discards every field already loaded
            // above, because the constructor never returns.
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
