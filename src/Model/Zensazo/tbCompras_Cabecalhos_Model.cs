/*
 * Maps one DataRow onto a flat set of typed properties, or builds the same object with every
 * property at its empty fallback. Both constructors share one set of fallbacks: 0 for numbers,
 * false for flags, an empty string for text and midnight on 1980-01-01 for dates. The DataRow
 * constructor reads each column under the same name as its property. It uses the fallback when the
 * cell is DBNull and otherwise converts the value with the Convert class. No property is worked
 * out from another, so the totals here are only as consistent as the row that supplied them.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    /// <summary>
    /// A mutable property bag with no validation or methods. Any value can be assigned after
    /// construction, and nothing recomputes one total when another changes.
    /// </summary>
    public class tbCompras_Cabecalhos_Model
    {
        #region Propriedades
        /// <summary>
        /// Integer properties end up as 0 both in a fresh object and when their column is DBNull.
        /// Once built, a stored 0 can't be told apart from a NULL cell.
        /// </summary>
        public int byArmazem { get; set; }
        public int byCondicao_Pagamento { get; set; }
        public int byExpedicao { get; set; }
        public int byFilial { get; set; }
        public int byMoeda { get; set; }
        public int byOperador { get; set; }
        public int byRubrica { get; set; }
        public int byTipo { get; set; }
        /// <summary>
        /// Every DateTime here falls back to midnight on 1980-01-01, both in the parameterless
        /// constructor and for a DBNull cell. Code that checks for "no date" must compare against
        /// that value, not DateTime.MinValue. The linhas model uses 1900-01-01 instead, so the two
        /// sentinels differ between models.
        /// </summary>
        public DateTime dhData_Carga { get; set; }
        public DateTime dhData_Descarga { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Liquidacao { get; set; }
        public DateTime dhData_Prevista_Entrega { get; set; }
        public DateTime dhData_Vencimento { get; set; }
        public DateTime dhHora_Carga { get; set; }
        public DateTime dhHora_Descarga { get; set; }
        public int inAutorizador { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inEstado { get; set; }
        public int inExportacao { get; set; }
        public int inFecho_Numero { get; set; }
        public int inFornecedor { get; set; }
        public int inMotivo { get; set; }
        public int inMotivo_Isencao { get; set; }
        public int inPrecos_Imprimiu { get; set; }
        public int inRota { get; set; }
        public int inTesouraria_Numero { get; set; }
        public int inVersao { get; set; }
        /// <summary>
        /// Flags fall back to false in both constructors, so a NULL cell and a stored false look
        /// the same after loading.
        /// </summary>
        public bool loImprime { get; set; }
        public bool loLiquidado { get; set; }
        public bool loTransporte_Imprime { get; set; }
        /// <summary>
        /// Text properties are set to an empty string rather than null by both constructors.
        /// Callers can still assign null later through the setter.
        /// </summary>
        public string meGarantia { get; set; }
        public string meMensagem { get; set; }
        public string meObservacoes { get; set; }
        public string meRosto { get; set; }
        /// <summary>
        /// Money values are decimal, so amounts such as 0.10 are held exactly. A DBNull cell gives
        /// 0m.
        /// </summary>
        public decimal moAcerto { get; set; }
        public decimal moAdiantamento { get; set; }
        public decimal moTotal_Descontado { get; set; }
        public decimal moTotal_Desconto { get; set; }
        public decimal moTotal_Iva { get; set; }
        public decimal moTotal_Iva_Portes { get; set; }
        public decimal moTotal_Liquido { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Portes { get; set; }
        public decimal moTotal_Servicos_Externos { get; set; }
        public decimal moTotal_Servicos_Internos { get; set; }
        /// <summary>
        /// Unlike the money fields, these two are double. Decimal column values are converted to
        /// binary floating point, so a figure like 0.1 is stored only approximately.
        /// </summary>
        public double nuCambio { get; set; }
        public double nuDesconto_Comercial { get; set; }
        public string teAlteracoes { get; set; }
        public string teAssinatura { get; set; }
        public string teAssinatura_Dados { get; set; }
        public string teCodigo_Identificacao_AT { get; set; }
        public string teCodigo_Postal { get; set; }
        public string teCodigo_Unico { get; set; }
        public string teContribuinte { get; set; }
        public string teDocumento_Fornecedor { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teExpedicao_Descricao { get; set; }
        public string teFecho_Tipo { get; set; }
        public string teLocal_Carga { get; set; }
        public string teLocal_Descarga { get; set; }
        public string teLocalidade { get; set; }
        public string teMorada { get; set; }
        public string teNome { get; set; }
        public string teSerie { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Assigns the same fallbacks the DataRow constructor uses for DBNull. A fresh object
        /// therefore matches one loaded from a row whose cells are all NULL. A property added to
        /// the class needs a line in both constructors to keep that true.
        /// </summary>
        public tbCompras_Cabecalhos_Model()
        {
            byArmazem = 0;
            byCondicao_Pagamento = 0;
            byExpedicao = 0;
            byFilial = 0;
            byMoeda = 0;
            byOperador = 0;
            byRubrica = 0;
            byTipo = 0;
            // DateTime.Parse runs once per date field. Every call yields the same midnight value,
            // with DateTimeKind.Unspecified.
            dhData_Carga = DateTime.Parse("1980-01-01");
            dhData_Descarga = DateTime.Parse("1980-01-01");
            dhData_Emissao = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            dhData_Liquidacao = DateTime.Parse("1980-01-01");
            dhData_Prevista_Entrega = DateTime.Parse("1980-01-01");
            dhData_Vencimento = DateTime.Parse("1980-01-01");
            dhHora_Carga = DateTime.Parse("1980-01-01");
            dhHora_Descarga = DateTime.Parse("1980-01-01");
            inAutorizador = 0;
            inDocumento_Numero = 0;
            inEstado = 0;
            inExportacao = 0;
            inFecho_Numero = 0;
            inFornecedor = 0;
            inMotivo = 0;
            inMotivo_Isencao = 0;
            inPrecos_Imprimiu = 0;
            inRota = 0;
            inTesouraria_Numero = 0;
            inVersao = 0;
            loImprime = false;
            loLiquidado = false;
            loTransporte_Imprime = false;
            meGarantia = "";
            meMensagem = "";
            meObservacoes = "";
            meRosto = "";
            moAcerto = 0;
            moAdiantamento = 0;
            moTotal_Descontado = 0;
            moTotal_Desconto = 0;
            moTotal_Iva = 0;
            moTotal_Iva_Portes = 0;
            moTotal_Liquido = 0;
            moTotal_Mercadoria = 0;
            moTotal_Portes = 0;
            moTotal_Servicos_Externos = 0;
            moTotal_Servicos_Internos = 0;
            nuCambio = 0;
            nuDesconto_Comercial = 0;
            teAlteracoes = "";
            teAssinatura = "";
            teAssinatura_Dados = "";
            teCodigo_Identificacao_AT = "";
            teCodigo_Postal = "";
            teCodigo_Unico = "";
            teContribuinte = "";
            teDocumento_Fornecedor = "";
            teDocumento_Tipo = "";
            teExpedicao_Descricao = "";
            teFecho_Tipo = "";
            teLocal_Carga = "";
            teLocal_Descarga = "";
            teLocalidade = "";
            teMorada = "";
            teNome = "";
            teSerie = "";
        }

        /// <summary>
        /// Every column name read below must exist in the row's table, or the DataRow indexer
        /// throws ArgumentException. A value that can't be converted throws from Convert. Either
        /// way the constructor aborts and no object is returned. Columns are read in declaration
        /// order, and each one is looked up twice: once for the DBNull test and once for the
        /// conversion.
        /// </summary>
        public tbCompras_Cabecalhos_Model(DataRow linha)
        {
            // The test compares the cell against the DBNull.Value singleton by reference, which
            // works because every NULL cell holds that same instance. Convert.ToInt32 accepts the
            // usual integer column types. A fractional value rounds to the nearest even number, so
            // 2.5 gives 2 and 3.5 gives 4. A value outside the int range throws OverflowException.
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            byCondicao_Pagamento = linha["byCondicao_Pagamento"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Pagamento"]);
            byExpedicao = linha["byExpedicao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byExpedicao"]);
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            byMoeda = linha["byMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byMoeda"]);
            byOperador = linha["byOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador"]);
            byRubrica = linha["byRubrica"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byRubrica"]);
            byTipo = linha["byTipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byTipo"]);
            // A DateTime cell passes through Convert.ToDateTime unchanged. A string cell is parsed
            // with the current culture, so its format must match that culture or FormatException
            // is thrown.
            dhData_Carga = linha["dhData_Carga"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Carga"]);
            dhData_Descarga = linha["dhData_Descarga"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Descarga"]);
            dhData_Emissao = linha["dhData_Emissao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Emissao"]);
            dhData_Execucao = linha["dhData_Execucao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Execucao"]);
            dhData_Liquidacao = linha["dhData_Liquidacao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Liquidacao"]);
            dhData_Prevista_Entrega = linha["dhData_Prevista_Entrega"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Prevista_Entrega"]);
            dhData_Vencimento = linha["dhData_Vencimento"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Vencimento"]);
            dhHora_Carga = linha["dhHora_Carga"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhHora_Carga"]);
            dhHora_Descarga = linha["dhHora_Descarga"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhHora_Descarga"]);
            inAutorizador = linha["inAutorizador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAutorizador"]);
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            inEstado = linha["inEstado"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEstado"]);
            inExportacao = linha["inExportacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inExportacao"]);
            inFecho_Numero = linha["inFecho_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFecho_Numero"]);
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            inMotivo = linha["inMotivo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo"]);
            inMotivo_Isencao = linha["inMotivo_Isencao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo_Isencao"]);
            inPrecos_Imprimiu = linha["inPrecos_Imprimiu"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPrecos_Imprimiu"]);
            inRota = linha["inRota"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inRota"]);
            inTesouraria_Numero = linha["inTesouraria_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inTesouraria_Numero"]);
            inVersao = linha["inVersao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inVersao"]);
            // For numeric cells Convert.ToBoolean gives true for any non-zero value (1 or -1) and
            // false for 0. A string cell must read "True" or "False", ignoring case, or
            // FormatException is thrown.
            loImprime = linha["loImprime"] == DBNull.Value ? false : Convert.ToBoolean(linha["loImprime"]);
            loLiquidado = linha["loLiquidado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLiquidado"]);
            loTransporte_Imprime = linha["loTransporte_Imprime"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTransporte_Imprime"]);
            // ToString on a string cell returns the text as it is. A cell of another type is
            // turned into its text form with the current culture.
            meGarantia = linha["meGarantia"] == DBNull.Value ? "" : linha["meGarantia"].ToString();
            meMensagem = linha["meMensagem"] == DBNull.Value ? "" : linha["meMensagem"].ToString();
            meObservacoes = linha["meObservacoes"] == DBNull.Value ? "" : linha["meObservacoes"].ToString();
            meRosto = linha["meRosto"] == DBNull.Value ? "" : linha["meRosto"].ToString();
            // A decimal cell keeps all its digits. A double cell such as 12.5 becomes 12.5m, and a
            // NaN or infinite double throws OverflowException.
            moAcerto = linha["moAcerto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moAcerto"]);
            moAdiantamento = linha["moAdiantamento"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moAdiantamento"]);
            moTotal_Descontado = linha["moTotal_Descontado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Descontado"]);
            moTotal_Desconto = linha["moTotal_Desconto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Desconto"]);
            moTotal_Iva = linha["moTotal_Iva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Iva"]);
            moTotal_Iva_Portes = linha["moTotal_Iva_Portes"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Iva_Portes"]);
            moTotal_Liquido = linha["moTotal_Liquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Liquido"]);
            moTotal_Mercadoria = linha["moTotal_Mercadoria"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Mercadoria"]);
            moTotal_Portes = linha["moTotal_Portes"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Portes"]);
            moTotal_Servicos_Externos = linha["moTotal_Servicos_Externos"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Servicos_Externos"]);
            moTotal_Servicos_Internos = linha["moTotal_Servicos_Internos"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moTotal_Servicos_Internos"]);
            nuCambio = linha["nuCambio"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuCambio"]);
            nuDesconto_Comercial = linha["nuDesconto_Comercial"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Comercial"]);
            teAlteracoes = linha["teAlteracoes"] == DBNull.Value ? "" : linha["teAlteracoes"].ToString();
            teAssinatura = linha["teAssinatura"] == DBNull.Value ? "" : linha["teAssinatura"].ToString();
            teAssinatura_Dados = linha["teAssinatura_Dados"] == DBNull.Value ? "" : linha["teAssinatura_Dados"].ToString();
            teCodigo_Identificacao_AT = linha["teCodigo_Identificacao_AT"] == DBNull.Value ? "" : linha["teCodigo_Identificacao_AT"].ToString();
            teCodigo_Postal = linha["teCodigo_Postal"] == DBNull.Value ? "" : linha["teCodigo_Postal"].ToString();
            teCodigo_Unico = linha["teCodigo_Unico"] == DBNull.Value ? "" : linha["teCodigo_Unico"].ToString();
            teContribuinte = linha["teContribuinte"] == DBNull.Value ? "" : linha["teContribuinte"].ToString();
            teDocumento_Fornecedor = linha["teDocumento_Fornecedor"] == DBNull.Value ? "" : linha["teDocumento_Fornecedor"].ToString();
            teDocumento_Tipo = linha["teDocumento_Tipo"] == DBNull.Value ? "" : linha["teDocumento_Tipo"].ToString();
            teExpedicao_Descricao = linha["teExpedicao_Descricao"] == DBNull.Value ? "" : linha["teExpedicao_Descricao"].ToString();
            teFecho_Tipo = linha["teFecho_Tipo"] == DBNull.Value ? "" : linha["teFecho_Tipo"].ToString();
            teLocal_Carga = linha["teLocal_Carga"] == DBNull.Value ? "" : linha["teLocal_Carga"].ToString();
            teLocal_Descarga = linha["teLocal_Descarga"] == DBNull.Value ? "" : linha["teLocal_Descarga"].ToString();
            teLocalidade = linha["teLocalidade"] == DBNull.Value ? "" : linha["teLocalidade"].ToString();
            teMorada = linha["teMorada"] == DBNull.Value ? "" : linha["teMorada"].ToString();
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teSerie = linha["teSerie"] == DBNull.Value ? "" : linha["teSerie"].ToString();
        }
        #endregion
    }
}
