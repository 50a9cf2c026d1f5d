/*
 * Carries one historical sales document header as a flat bag of settable properties, with no
 * logic, validation or database access of its own. Only the parameterless constructor exists, and
 * it assigns a starting value to every property, so no string is null and no date is left at
 * DateTime.MinValue. Callers fill the instance field by field. Nothing ties one property to
 * another, so totals, dates and flags stay consistent only if the caller keeps them so.
 */
using System;
using System.Data;

namespace Model.GestocHistorico
{
    public class tbVendas_CabecalhoHistorico_Model
    {
        #region Propriedades
        /// <summary>
        /// All by-prefixed members are declared int, and no setter checks the range of what is
        /// stored.
        /// </summary>
        public int byArmazem { get; set; }
        public int byCondicao_Pagamento { get; set; }
        public int byExpedicao { get; set; }
        public int byFilial { get; set; }
        public int byMoeda { get; set; }
        public int byOperador { get; set; }
        public int byOperador_Alteracao { get; set; }
        public int byRubrica { get; set; }
        public int byTipo { get; set; }
        public int byVendedor { get; set; }
        /// <summary>
        /// Each dh member is a DateTime. The Hora members such as dhHora_Carga are full DateTime
        /// values separate from their matching dhData members, so joining a date from one with a
        /// time from the other is up to the caller.
        /// </summary>
        public DateTime dhComissoes { get; set; }
        public DateTime dhData_Alteracao { get; set; }
        public DateTime dhData_Carga { get; set; }
        public DateTime dhData_Descarga { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Fim { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Liquidacao { get; set; }
        public DateTime dhData_Prevista_Entrega { get; set; }
        public DateTime dhData_Prevista_Reparacao { get; set; }
        public DateTime dhData_Sinistro { get; set; }
        public DateTime dhData_Vencimento { get; set; }
        public DateTime dhHora_Carga { get; set; }
        public DateTime dhHora_Descarga { get; set; }
        public DateTime dhHora_Prevista_Reparacao { get; set; }
        public DateTime dhHora_Sinistro { get; set; }
        /// <summary>
        /// The in members are plain ints with no enum or check behind them here, so any integer can
        /// be stored, including negatives.
        /// </summary>
        public int inAutorizador { get; set; }
        public int inCanal_Venda { get; set; }
        public int inCentro { get; set; }
        public int inCliente { get; set; }
        public int inCodigo_Alteracao { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inEntidade { get; set; }
        public int inEquipamento { get; set; }
        public int inEstado { get; set; }
        public int inExportacao { get; set; }
        public int inFecho_Numero { get; set; }
        public int inMotivo_Isencao { get; set; }
        public int inPrecos_Imprimiu { get; set; }
        public int inProduzido { get; set; }
        public int inRota { get; set; }
        public int inTesouraria_Numero { get; set; }
        public int inTipo_Servico { get; set; }
        public int inVersao { get; set; }
        /// <summary>
        /// The lo members are independent bools; setting one never changes another.
        /// </summary>
        public bool loEnviado { get; set; }
        public bool loImprime { get; set; }
        public bool loLiquidado { get; set; }
        public bool loMostrar_Mensagem_Outras_Isencoes { get; set; }
        public bool loProducao_Terminada { get; set; }
        public bool loRecepcao { get; set; }
        public bool loStock_Confirmado { get; set; }
        public bool loTransporte_Imprime { get; set; }
        /// <summary>
        /// The me and te members are both plain strings; the class treats them the same and sets no
        /// maximum length.
        /// </summary>
        public string meDescricao_Sinistro { get; set; }
        public string meGarantia { get; set; }
        public string meLocal_Sinistro { get; set; }
        public string meMensagem { get; set; }
        public string meObservacoes { get; set; }
        public string meRosto { get; set; }
        public string meTrabalhos_Efectuar { get; set; }
        /// <summary>
        /// Money fields are decimal, so sums keep exact base-10 fractions: 0.10m + 0.20m is exactly
        /// 0.30m, which double does not give.
        /// </summary>
        public decimal moAcerto { get; set; }
        public decimal moAdiantamento { get; set; }
        public decimal moMontagem_Friso_Valor { get; set; }
        public decimal moReferencia_Vidro_Valor { get; set; }
        public decimal moRetencao { get; set; }
        /// <summary>
        /// moTotal_Descontado, moTotal_Desconto, moTotal_Iva and moTotal_Liquido are stored side by
        /// side and none is computed from the others, so setting moTotal_Mercadoria leaves
        /// moTotal_Liquido unchanged.
        /// </summary>
        public decimal moTotal_Descontado { get; set; }
        public decimal moTotal_Desconto { get; set; }
        public decimal moTotal_Iva { get; set; }
        public decimal moTotal_Iva_Portes { get; set; }
        public decimal moTotal_Liquido { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Portes { get; set; }
        public decimal moTotal_Servicos_Externos { get; set; }
        public decimal moTotal_Servicos_Internos { get; set; }
        public decimal moVidro_Origem_Valor { get; set; }
        /// <summary>
        /// nuCambio and nuDesconto_Comercial are decimal like the money fields, so they keep exact
        /// values.
        /// </summary>
        public decimal nuCambio { get; set; }
        public decimal nuDesconto_Comercial { get; set; }
        public string teAlteracoes { get; set; }
        public string teAssinatura { get; set; }
        public string teAssinatura_Dados { get; set; }
        public string teCausa_Sinistro { get; set; }
        public string teCodigo_Identificacao_AT { get; set; }
        public string teCodigo_Postal { get; set; }
        public string teCodigo_Unico { get; set; }
        public string teContacto { get; set; }
        public string teContribuinte { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teEncomenda { get; set; }
        public string teEntidade_Facturacao { get; set; }
        public string teExpedicao_Descricao { get; set; }
        public string teExportacao_Pagamentos { get; set; }
        public string teFecho_Tipo { get; set; }
        public string teFuncionarios { get; set; }
        public string teLocal_Carga { get; set; }
        public string teLocal_Descarga { get; set; }
        public string teLocal_Reparacao { get; set; }
        public string teLocalidade { get; set; }
        public string teMail { get; set; }
        public string teMorada { get; set; }
        public string teMotivo_Anulacao { get; set; }
        public string teNome { get; set; }
        public string teParametros_Sinistro { get; set; }
        public string teProcesso { get; set; }
        public string teQuilometros { get; set; }
        public string teReboque_Matricula { get; set; }
        public string teReboque_Quilometros_Final { get; set; }
        public string teReboque_Quilometros_Inicial { get; set; }
        public string teReferencia_Vidro { get; set; }
        public string teRequisicao { get; set; }
        public string teResumo { get; set; }
        public string teTelefone { get; set; }
        public string teTelemovel { get; set; }
        public string teTipo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The only constructor, which takes no arguments; every property gets an explicit starting
        /// value so a new header is fully populated before anything is read from it.
        /// </summary>
        public tbVendas_CabecalhoHistorico_Model()
        {
            // The int assignments repeat the int default of 0, but they list the starting value
            // explicitly for each member.
            byArmazem = 0;
            byCondicao_Pagamento = 0;
            byExpedicao = 0;
            byFilial = 0;
            byMoeda = 0;
            byOperador = 0;
            byOperador_Alteracao = 0;
            byRubrica = 0;
            byTipo = 0;
            byVendedor = 0;
            // DateTime.Parse on a date-only string yields midnight of that date with
            // DateTimeKind.Unspecified, so all seventeen date members start equal.
            dhComissoes = DateTime.Parse("1980-01-01");
            dhData_Alteracao = DateTime.Parse("1980-01-01");
            dhData_Carga = DateTime.Parse("1980-01-01");
            dhData_Descarga = DateTime.Parse("1980-01-01");
            dhData_Emissao = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            dhData_Fim = DateTime.Parse("1980-01-01");
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Liquidacao = DateTime.Parse("1980-01-01");
            dhData_Prevista_Entrega = DateTime.Parse("1980-01-01");
            dhData_Prevista_Reparacao = DateTime.Parse("1980-01-01");
            dhData_Sinistro = DateTime.Parse("1980-01-01");
            dhData_Vencimento = DateTime.Parse("1980-01-01");
            // The Hora members get the same date, so their time-of-day part starts at 00:00 and
            // the time must be set before it means anything.
            dhHora_Carga = DateTime.Parse("1980-01-01");
            dhHora_Descarga = DateTime.Parse("1980-01-01");
            dhHora_Prevista_Reparacao = DateTime.Parse("1980-01-01");
            dhHora_Sinistro = DateTime.Parse("1980-01-01");
            inAutorizador = 0;
            inCanal_Venda = 0;
            inCentro = 0;
            inCliente = 0;
            inCodigo_Alteracao = 0;
            inDocumento_Numero = 0;
            inEntidade = 0;
            inEquipamento = 0;
            inEstado = 0;
            inExportacao = 0;
            inFecho_Numero = 0;
            inMotivo_Isencao = 0;
            inPrecos_Imprimiu = 0;
            inProduzido = 0;
            inRota = 0;
            inTesouraria_Numero = 0;
            inTipo_Servico = 0;
            inVersao = 0;
            // Every lo flag begins false, the same as the bool default, so these lines change
            // nothing but state the starting value.
            loEnviado = false;
            loImprime = false;
            loLiquidado = false;
            loMostrar_Mensagem_Outras_Isencoes = false;
            loProducao_Terminada = false;
            loRecepcao = false;
            loStock_Confirmado = false;
            loTransporte_Imprime = false;
            // Strings start empty rather than null, so calls such as teNome.Length or
            // meObservacoes.Trim() on a new instance do not throw.
            meDescricao_Sinistro = "";
            meGarantia = "";
            meLocal_Sinistro = "";
            meMensagem = "";
            meObservacoes = "";
            meRosto = "";
            meTrabalhos_Efectuar = "";
            // Every money total starts at 0m, so summing over a new header adds nothing until the
            // caller assigns real amounts.
            moAcerto = 0;
            moAdiantamento = 0;
            moMontagem_Friso_Valor = 0;
            moReferencia_Vidro_Valor = 0;
            moRetencao = 0;
            moTotal_Descontado = 0;
            moTotal_Desconto = 0;
            moTotal_Iva = 0;
            moTotal_Iva_Portes = 0;
            moTotal_Liquido = 0;
            moTotal_Mercadoria = 0;
            moTotal_Portes = 0;
            moTotal_Servicos_Externos = 0;
            moTotal_Servicos_Internos = 0;
            moVidro_Origem_Valor = 0;
            // nuCambio starts at 0 rather than 1, so any amount multiplied by it stays 0 until a
            // value is assigned.
            nuCambio = 0;
            nuDesconto_Comercial = 0;
            // The te strings all start empty as well, so comparing them with "" is how an unset
            // field looks on a fresh instance.
            teAlteracoes = "";
            teAssinatura = "";
            teAssinatura_Dados = "";
            teCausa_Sinistro = "";
            teCodigo_Identificacao_AT = "";
            teCodigo_Postal = "";
            teCodigo_Unico = "";
            teContacto = "";
            teContribuinte = "";
            teDocumento_Tipo = "";
            teEncomenda = "";
            teEntidade_Facturacao = "";
            teExpedicao_Descricao = "";
            teExportacao_Pagamentos = "";
            teFecho_Tipo = "";
            teFuncionarios = "";
            teLocal_Carga = "";
            teLocal_Descarga = "";
            teLocal_Reparacao = "";
            teLocalidade = "";
            teMail = "";
            teMorada = "";
            teMotivo_Anulacao = "";
            teNome = "";
            teParametros_Sinistro = "";
            teProcesso = "";
            teQuilometros = "";
            teReboque_Matricula = "";
            teReboque_Quilometros_Final = "";
            teReboque_Quilometros_Inicial = "";
            teReferencia_Vidro = "";
            teRequisicao = "";
            teResumo = "";
            teTelefone = "";
            teTelemovel = "";
            // teTipo is separate from byTipo and teDocumento_Tipo; each gets its own starting
            // value and nothing keeps them in step.
            teTipo = "";
        }
        #endregion
    }
}
