/*
 * Carries all 64 columns of one record as typed properties: text, ints, decimal amounts, flags and
 * dates. The parameterless constructor gives each property a fallback, and the DataRow constructor
 * reads the same properties by column name, so the two must be kept in step when a property is
 * added. Null handling depends on the type: numeric, flag and date columns are tested against
 * DBNull.Value before conversion, while text columns rely on ToString, which yields an empty
 * string for a database null. Dates fall back to 1 January 1900, not the 1980 value used by
 * tbCCForPendentes_Model.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbConMovimentos_Model
    {
        #region Propriedades
        public string teMovTipo { get; set; }
        public int inMovNumero { get; set; }
        public string teMovNumExterno { get; set; }
        public string teDescricao { get; set; }
        public string teConta { get; set; }
        public string teConDescricao { get; set; }
        public int bySeccao { get; set; }
        public string teSecDescricao { get; set; }
        public int byRubrica { get; set; }
        public string teRubDescricao { get; set; }
        public int byGrupo { get; set; }
        public string teGruDescricao { get; set; }
        public string teEntTipo { get; set; }
        public int inEntNumero { get; set; }
        public string teEntNome { get; set; }
        public string teComplementares { get; set; }
        /// <summary>
        /// moDebito, moCredito and moSaldo are three separate columns; moSaldo is loaded as stored
        /// and is not derived here from the other two.
        /// </summary>
        public decimal moDebito { get; set; }
        public decimal moCredito { get; set; }
        public decimal moSaldo { get; set; }
        public decimal moNumerario { get; set; }
        public bool loEfectivo { get; set; }
        /// <summary>
        /// Like every DateTime in this class, this holds midnight on 1 January 1900 when it is
        /// unset or the column is null.
        /// </summary>
        public DateTime dhDatEfectivacao { get; set; }
        public int inAleDias { get; set; }
        public bool loReconciliado { get; set; }
        public int inDocReconciliacao { get; set; }
        public bool loDebitar { get; set; }
        public bool loCaixa { get; set; }
        public bool loBancos { get; set; }
        public bool loTransferencia { get; set; }
        public bool loTransferido { get; set; }
        public bool loPagamento { get; set; }
        public bool loDocumentado { get; set; }
        public bool loDevolvido { get; set; }
        public DateTime dhData { get; set; }
        /// <summary>
        /// dhHora is a full DateTime. When loaded, it keeps whatever date part the column carries,
        /// and its fallback is midnight on 1 January 1900.
        /// </summary>
        public DateTime dhHora { get; set; }
        public DateTime dhDatDocumento { get; set; }
        public DateTime dhDatMovimento { get; set; }
        public DateTime dhDatValor { get; set; }
        public string teCabTipo { get; set; }
        public int inCabNumero { get; set; }
        public string teDocTipo { get; set; }
        public int inDocNumero { get; set; }
        public string teDevTipo { get; set; }
        public int inDevNumero { get; set; }
        public int byOperador { get; set; }
        public int byPerfil { get; set; }
        public bool loLetra { get; set; }
        public string teLetTipo { get; set; }
        public int inLetNumero { get; set; }
        public int inViatura { get; set; }
        public int byFuncionario { get; set; }
        public int inCatDias { get; set; }
        public string teCCTipo { get; set; }
        public int inCCNumero { get; set; }
        public int byFilial { get; set; }
        public int inDocDocumentacao { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public string teTransferencia_Tipo { get; set; }
        public int inTransferencia_Numero { get; set; }
        public int inExportacao { get; set; }
        public bool loInapto { get; set; }
        public int inMoeda { get; set; }
        /// <summary>
        /// nuCambio and nuCambio_Actual are decimals loaded with Convert.ToDecimal, unlike the
        /// double nuCambio of tbCCForPendentes_Model.
        /// </summary>
        public decimal nuCambio { get; set; }
        public decimal nuCambio_Actual { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every property gets a value, so on a new object no string is null and no date is
        /// DateTime.MinValue. These fallbacks are the same ones the DataRow constructor uses for
        /// nulls.
        /// </summary>
        public tbConMovimentos_Model()
        {
            teMovTipo = "";
            inMovNumero = 0;
            teMovNumExterno = "";
            teDescricao = "";
            teConta = "";
            teConDescricao = "";
            bySeccao = 0;
            teSecDescricao = "";
            byRubrica = 0;
            teRubDescricao = "";
            byGrupo = 0;
            teGruDescricao = "";
            teEntTipo = "";
            inEntNumero = 0;
            teEntNome = "";
            teComplementares = "";
            moDebito = 0;
            moCredito = 0;
            moSaldo = 0;
            moNumerario = 0;
            loEfectivo = false;
            // The fallback date is built with the DateTime constructor rather than parsed, so it
            // does not depend on culture, and a check for "no date" has to compare with this exact
            // midnight value.
            dhDatEfectivacao = new DateTime(1900, 1, 1);
            inAleDias = 0;
            loReconciliado = false;
            inDocReconciliacao = 0;
            loDebitar = false;
            loCaixa = false;
            loBancos = false;
            loTransferencia = false;
            loTransferido = false;
            loPagamento = false;
            loDocumentado = false;
            loDevolvido = false;
            dhData = new DateTime(1900, 1, 1);
            dhHora = new DateTime(1900, 1, 1);
            dhDatDocumento = new DateTime(1900, 1, 1);
            dhDatMovimento = new DateTime(1900, 1, 1);
            dhDatValor = new DateTime(1900, 1, 1);
            teCabTipo = "";
            inCabNumero = 0;
            teDocTipo = "";
            inDocNumero = 0;
            teDevTipo = "";
            inDevNumero = 0;
            byOperador = 0;
            byPerfil = 0;
            loLetra = false;
            teLetTipo = "";
            inLetNumero = 0;
            inViatura = 0;
            byFuncionario = 0;
            inCatDias = 0;
            teCCTipo = "";
            inCCNumero = 0;
            byFilial = 0;
            inDocDocumentacao = 0;
            dhData_Execucao = new DateTime(1900, 1, 1);
            teTransferencia_Tipo = "";
            inTransferencia_Numero = 0;
            inExportacao = 0;
            loInapto = false;
            inMoeda = 0;
            nuCambio = 0;
            nuCambio_Actual = 0;
        }

        /// <summary>
        /// Reads each of the 64 columns by name, so the row's table must contain all of them; a
        /// missing one throws ArgumentException and no object is returned. Any conversion failure,
        /// such as non-numeric text in an int column, throws out of the constructor the same way.
        /// </summary>
        public tbConMovimentos_Model(DataRow linha)
        {
            // Text columns skip the DBNull test because DBNull.ToString returns an empty string. A
            // null therefore still becomes empty text, and any other value is kept in its default
            // string form; for example, the number 42 becomes "42".
            teMovTipo = linha["teMovTipo"].ToString();
            // The DBNull test comes first because Convert.ToInt32 throws InvalidCastException on
            // DBNull.Value. A fractional value rounds half to even, so 2.5 gives 2 and 3.5 gives
            // 4, and a value outside the int range throws OverflowException.
            inMovNumero = linha["inMovNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMovNumero"]);
            teMovNumExterno = linha["teMovNumExterno"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            teConta = linha["teConta"].ToString();
            teConDescricao = linha["teConDescricao"].ToString();
            bySeccao = linha["bySeccao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["bySeccao"]);
            teSecDescricao = linha["teSecDescricao"].ToString();
            byRubrica = linha["byRubrica"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byRubrica"]);
            teRubDescricao = linha["teRubDescricao"].ToString();
            byGrupo = linha["byGrupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byGrupo"]);
            teGruDescricao = linha["teGruDescricao"].ToString();
            teEntTipo = linha["teEntTipo"].ToString();
            inEntNumero = linha["inEntNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntNumero"]);
            teEntNome = linha["teEntNome"].ToString();
            teComplementares = linha["teComplementares"].ToString();
            // Amounts are read as decimal, so a database decimal keeps its value and scale, and a
            // null amount becomes 0, the same as a stored zero.
            moDebito = linha["moDebito"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDebito"]);
            moCredito = linha["moCredito"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moCredito"]);
            moSaldo = linha["moSaldo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moSaldo"]);
            moNumerario = linha["moNumerario"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moNumerario"]);
            // Flags use Convert.ToBoolean: a nonzero number reads as true and zero as false, while
            // text must be True or False, in any case, or a FormatException is thrown.
            loEfectivo = linha["loEfectivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEfectivo"]);
            // A null date becomes midnight on 1 January 1900. A string value is parsed by
            // Convert.ToDateTime using the current culture, so the same text can read differently
            // under another culture.
            dhDatEfectivacao = linha["dhDatEfectivacao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDatEfectivacao"]);
            inAleDias = linha["inAleDias"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAleDias"]);
            loReconciliado = linha["loReconciliado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loReconciliado"]);
            inDocReconciliacao = linha["inDocReconciliacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocReconciliacao"]);
            loDebitar = linha["loDebitar"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDebitar"]);
            loCaixa = linha["loCaixa"] == DBNull.Value ? false : Convert.ToBoolean(linha["loCaixa"]);
            loBancos = linha["loBancos"] == DBNull.Value ? false : Convert.ToBoolean(linha["loBancos"]);
            loTransferencia = linha["loTransferencia"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTransferencia"]);
            loTransferido = linha["loTransferido"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTransferido"]);
            loPagamento = linha["loPagamento"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPagamento"]);
            loDocumentado = linha["loDocumentado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDocumentado"]);
            loDevolvido = linha["loDevolvido"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDevolvido"]);
            dhData = linha["dhData"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData"]);
            // dhHora is converted the same way as the dates. A TimeSpan value makes
            // Convert.ToDateTime throw InvalidCastException, so the column must supply a DateTime
            // or parseable text.
            dhHora = linha["dhHora"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhHora"]);
            dhDatDocumento = linha["dhDatDocumento"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDatDocumento"]);
            dhDatMovimento = linha["dhDatMovimento"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDatMovimento"]);
            dhDatValor = linha["dhDatValor"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDatValor"]);
            teCabTipo = linha["teCabTipo"].ToString();
            inCabNumero = linha["inCabNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCabNumero"]);
            teDocTipo = linha["teDocTipo"].ToString();
            inDocNumero = linha["inDocNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocNumero"]);
            teDevTipo = linha["teDevTipo"].ToString();
            inDevNumero = linha["inDevNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDevNumero"]);
            byOperador = linha["byOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador"]);
            byPerfil = linha["byPerfil"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byPerfil"]);
            loLetra = linha["loLetra"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLetra"]);
            teLetTipo = linha["teLetTipo"].ToString();
            inLetNumero = linha["inLetNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLetNumero"]);
            inViatura = linha["inViatura"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inViatura"]);
            byFuncionario = linha["byFuncionario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFuncionario"]);
            inCatDias = linha["inCatDias"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCatDias"]);
            teCCTipo = linha["teCCTipo"].ToString();
            inCCNumero = linha["inCCNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCCNumero"]);
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            inDocDocumentacao = linha["inDocDocumentacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocDocumentacao"]);
            dhData_Execucao = linha["dhData_Execucao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Execucao"]);
            teTransferencia_Tipo = linha["teTransferencia_Tipo"].ToString();
            inTransferencia_Numero = linha["inTransferencia_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inTransferencia_Numero"]);
            inExportacao = linha["inExportacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inExportacao"]);
            loInapto = linha["loInapto"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInapto"]);
            inMoeda = linha["inMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMoeda"]);
            // A null leaves 0 in nuCambio and nuCambio_Actual, which callers cannot tell apart
            // from a stored zero.
            nuCambio = linha["nuCambio"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuCambio"]);
            nuCambio_Actual = linha["nuCambio_Actual"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuCambio_Actual"]);
        }
        #endregion
    }
}
