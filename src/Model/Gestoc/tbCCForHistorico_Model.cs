/*
 * Mirrors one history row in 52 properties of types int, DateTime, bool, decimal, double and
 * string. The parameterless constructor and the DataRow constructor agree on every empty value (0,
 * false, an empty string or 1980-01-01), so an object built either way can be tested for a missing
 * value in the same way. The DataRow constructor reads each column by name, maps DBNull to those
 * defaults and converts everything else with Convert, so the row must carry all 52 columns, Total
 * included.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCCForHistorico_Model
    {
        #region Propriedades
        /// <summary>
        /// The by-prefixed values are stored as int, so Convert.ToInt32 takes them from any
        /// integral column type; a whole value such as 200 arrives unchanged.
        /// </summary>
        public int byConPagamento { get; set; }
        public int byFilial { get; set; }
        public int byFuncionario { get; set; }
        public int byLetSeccao { get; set; }
        public int byOperador_Numero { get; set; }
        public int byRubrica { get; set; }
        public int byTipo { get; set; }
        /// <summary>
        /// The five dates carry no time zone set by this class; midnight of 1980-01-01 stands for
        /// an absent date on both construction paths.
        /// </summary>
        public DateTime dhDatEmissao { get; set; }
        public DateTime dhDatVencimento { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Liquidacao { get; set; }
        public DateTime dhData_Transferencia { get; set; }
        public int inComplementar_Numero { get; set; }
        public int inContrapartida_Numero { get; set; }
        public int inDocNumero { get; set; }
        public int inExportacao { get; set; }
        public int inFornecedor { get; set; }
        public int inLetNumero { get; set; }
        public int inMoeda { get; set; }
        public int inOrdem { get; set; }
        public int inTesouraria_Numero { get; set; }
        public int inViatura { get; set; }
        public bool loDesLiquido { get; set; }
        public bool loInapto { get; set; }
        public bool loLetras { get; set; }
        public bool loLiquidacao { get; set; }
        public bool loLiquidado { get; set; }
        public bool loMensagem_Imprime { get; set; }
        public bool loPredatados { get; set; }
        public string meImprimir { get; set; }
        /// <summary>
        /// The mo-prefixed amounts are decimal, so a value such as 19.99 is held exactly and adding
        /// several of them picks up no binary rounding.
        /// </summary>
        public decimal moBruto { get; set; }
        public decimal moCredito { get; set; }
        public decimal moDebito { get; set; }
        public decimal moDesValor { get; set; }
        public decimal moLiquido { get; set; }
        public decimal moTotal { get; set; }
        public decimal moValPago { get; set; }
        public decimal moValor_Letras { get; set; }
        /// <summary>
        /// nuCambio and nuDesPercentagem are double, so a stored 0.1 is held as the nearest binary
        /// value rather than exactly.
        /// </summary>
        public double nuCambio { get; set; }
        public double nuDesPercentagem { get; set; }
        public string teComplementar_Tipo { get; set; }
        public string teContrapartida_Tipo { get; set; }
        public string teDescricao { get; set; }
        public string teDocNumExterno { get; set; }
        public string teDocTipo { get; set; }
        public string teDocumento_Fornecedor { get; set; }
        public string teLetConta { get; set; }
        public string teLetTipo { get; set; }
        public string teOperador_Chave { get; set; }
        public string teOperador_Nome { get; set; }
        public string teValor_Extenso { get; set; }
        /// <summary>
        /// Total is copied like any other int column; nothing in this class derives it from the
        /// other properties.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Each property gets the same value the DataRow constructor uses for DBNull, so an empty
        /// object and one read from an all-DBNull row match field for field.
        /// </summary>
        public tbCCForHistorico_Model()
        {
            byConPagamento = 0;
            byFilial = 0;
            byFuncionario = 0;
            byLetSeccao = 0;
            byOperador_Numero = 0;
            byRubrica = 0;
            byTipo = 0;
            // DateTime.Parse reads the year-first text 1980-01-01 the same way under any culture,
            // giving midnight of that day.
            dhDatEmissao = DateTime.Parse("1980-01-01");
            dhDatVencimento = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            dhData_Liquidacao = DateTime.Parse("1980-01-01");
            dhData_Transferencia = DateTime.Parse("1980-01-01");
            inComplementar_Numero = 0;
            inContrapartida_Numero = 0;
            inDocNumero = 0;
            inExportacao = 0;
            inFornecedor = 0;
            inLetNumero = 0;
            inMoeda = 0;
            inOrdem = 0;
            inTesouraria_Numero = 0;
            inViatura = 0;
            loDesLiquido = false;
            loInapto = false;
            loLetras = false;
            loLiquidacao = false;
            loLiquidado = false;
            loMensagem_Imprime = false;
            loPredatados = false;
            meImprimir = "";
            moBruto = 0;
            moCredito = 0;
            moDebito = 0;
            moDesValor = 0;
            moLiquido = 0;
            moTotal = 0;
            moValPago = 0;
            moValor_Letras = 0;
            nuCambio = 0;
            nuDesPercentagem = 0;
            teComplementar_Tipo = "";
            teContrapartida_Tipo = "";
            teDescricao = "";
            teDocNumExterno = "";
            teDocTipo = "";
            teDocumento_Fornecedor = "";
            teLetConta = "";
            teLetTipo = "";
            teOperador_Chave = "";
            teOperador_Nome = "";
            teValor_Extenso = "";
            Total = 0;
        }

        /// <summary>
        /// Each column is looked up twice by name, once for the DBNull test and once for
        /// conversion. A column the table lacks throws ArgumentException, and a value of the wrong
        /// kind, such as text in a numeric column, throws FormatException or InvalidCastException
        /// from Convert.
        /// </summary>
        public tbCCForHistorico_Model(DataRow linha)
        {
            // Convert.ToInt32 rounds a fractional value half to even, so 2.5 gives 2 and 3.5 gives
            // 4, and a value such as 3000000000 throws OverflowException.
            byConPagamento = linha["byConPagamento"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byConPagamento"]);
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            byFuncionario = linha["byFuncionario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFuncionario"]);
            byLetSeccao = linha["byLetSeccao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byLetSeccao"]);
            byOperador_Numero = linha["byOperador_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador_Numero"]);
            byRubrica = linha["byRubrica"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byRubrica"]);
            byTipo = linha["byTipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byTipo"]);
            // A DBNull date becomes 1980-01-01 to match the parameterless constructor, whereas the
            // Devolucoes models use DateTime.MinValue for the same case.
            dhDatEmissao = linha["dhDatEmissao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhDatEmissao"]);
            dhDatVencimento = linha["dhDatVencimento"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhDatVencimento"]);
            dhData_Execucao = linha["dhData_Execucao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Execucao"]);
            dhData_Liquidacao = linha["dhData_Liquidacao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Liquidacao"]);
            dhData_Transferencia = linha["dhData_Transferencia"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Transferencia"]);
            inComplementar_Numero = linha["inComplementar_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inComplementar_Numero"]);
            inContrapartida_Numero = linha["inContrapartida_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inContrapartida_Numero"]);
            inDocNumero = linha["inDocNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocNumero"]);
            inExportacao = linha["inExportacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inExportacao"]);
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            inLetNumero = linha["inLetNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLetNumero"]);
            inMoeda = linha["inMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMoeda"]);
            inOrdem = linha["inOrdem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inOrdem"]);
            inTesouraria_Numero = linha["inTesouraria_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inTesouraria_Numero"]);
            inViatura = linha["inViatura"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inViatura"]);
            // Convert.ToBoolean gives true for a bit or any nonzero number and false for 0; text
            // must read True or False.
            loDesLiquido = linha["loDesLiquido"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDesLiquido"]);
            loInapto = linha["loInapto"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInapto"]);
            loLetras = linha["loLetras"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLetras"]);
            loLiquidacao = linha["loLiquidacao"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLiquidacao"]);
            loLiquidado = linha["loLiquidado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLiquidado"]);
            loMensagem_Imprime = linha["loMensagem_Imprime"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMensagem_Imprime"]);
            loPredatados = linha["loPredatados"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPredatados"]);
            meImprimir = linha["meImprimir"] == DBNull.Value ? "" : linha["meImprimir"].ToString();
            // Convert.ToDecimal keeps every digit of a decimal column, but from a double column it
            // keeps at most 15 significant digits.
            moBruto = linha["moBruto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moBruto"]);
            moCredito = linha["moCredito"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moCredito"]);
            moDebito = linha["moDebito"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDebito"]);
            moDesValor = linha["moDesValor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesValor"]);
            moLiquido = linha["moLiquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moLiquido"]);
            moTotal = linha["moTotal"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal"]);
            moValPago = linha["moValPago"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValPago"]);
            moValor_Letras = linha["moValor_Letras"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor_Letras"]);
            nuCambio = linha["nuCambio"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuCambio"]);
            nuDesPercentagem = linha["nuDesPercentagem"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesPercentagem"]);
            // The strings test for DBNull explicitly even though DBNull.ToString() already returns
            // an empty string, so the result matches the unchecked ToString calls in the
            // Devolucoes models.
            teComplementar_Tipo = linha["teComplementar_Tipo"] == DBNull.Value ? "" : linha["teComplementar_Tipo"].ToString();
            teContrapartida_Tipo = linha["teContrapartida_Tipo"] == DBNull.Value ? "" : linha["teContrapartida_Tipo"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            teDocNumExterno = linha["teDocNumExterno"] == DBNull.Value ? "" : linha["teDocNumExterno"].ToString();
            teDocTipo = linha["teDocTipo"] == DBNull.Value ? "" : linha["teDocTipo"].ToString();
            teDocumento_Fornecedor = linha["teDocumento_Fornecedor"] == DBNull.Value ? "" : linha["teDocumento_Fornecedor"].ToString();
            teLetConta = linha["teLetConta"] == DBNull.Value ? "" : linha["teLetConta"].ToString();
            teLetTipo = linha["teLetTipo"] == DBNull.Value ? "" : linha["teLetTipo"].ToString();
            teOperador_Chave = linha["teOperador_Chave"] == DBNull.Value ? "" : linha["teOperador_Chave"].ToString();
            teOperador_Nome = linha["teOperador_Nome"] == DBNull.Value ? "" : linha["teOperador_Nome"].ToString();
            teValor_Extenso = linha["teValor_Extenso"] == DBNull.Value ? "" : linha["teValor_Extenso"].ToString();
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
