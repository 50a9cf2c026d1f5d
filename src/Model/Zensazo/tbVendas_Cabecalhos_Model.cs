using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVendas_Cabecalhos_Model
    {
        #region Propriedades
        /// <summary>
        /// teDocumento_Tipo with inDocumento_Numero is the same pair of names carried by the task
        /// and drawer movement models. Both parts are needed to identify a header.
        /// </summary>
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        /// <summary>
        /// The by-prefixed properties are plain int and are read through Convert.ToInt32. A
        /// narrower integer column widens without loss, while a value above the int range throws
        /// OverflowException.
        /// </summary>
        public int byTipo { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public DateTime dhData_Vencimento { get; set; }
        public int inEntidade { get; set; }
        /// <summary>
        /// The customer name, street, locality, postal code and tax number are held here as plain
        /// text, next to the separate inEntidade and inCliente numbers. The header keeps its own
        /// copy of these texts.
        /// </summary>
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teLocalidade { get; set; }
        public string teCodigo_Postal { get; set; }
        public string teContribuinte { get; set; }
        public int inCliente { get; set; }
        public int byVendedor { get; set; }
        public int byCondicao_Pagamento { get; set; }
        public int byOperador { get; set; }
        public int byMoeda { get; set; }
        public string teEncomenda { get; set; }
        public string teRequisicao { get; set; }
        /// <summary>
        /// Each total is a separate stored decimal. This class never recomputes one from the
        /// others, so if moTotal_Mercadoria, moTotal_Desconto and moTotal_Liquido do not add up in
        /// the row, they stay that way.
        /// </summary>
        public decimal nuDesconto_Comercial { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Desconto { get; set; }
        public decimal moTotal_Descontado { get; set; }
        public decimal moTotal_Iva { get; set; }
        public decimal moTotal_Liquido { get; set; }
        public decimal moTotal_Portes { get; set; }
        public decimal moTotal_Iva_Portes { get; set; }
        public decimal moTotal_Servicos_Internos { get; set; }
        public decimal moTotal_Servicos_Externos { get; set; }
        /// <summary>
        /// The me-prefixed properties are text just like te ones. They are read through ToString
        /// and default to "".
        /// </summary>
        public string meObservacoes { get; set; }
        public int byExpedicao { get; set; }
        public string teLocal_Carga { get; set; }
        /// <summary>
        /// Loading and unloading times are split into dhData_ and dhHora_ pairs, each a full
        /// DateTime. The class never combines them, so an hour property still carries whatever date
        /// part the row holds.
        /// </summary>
        public DateTime dhData_Carga { get; set; }
        public DateTime dhHora_Carga { get; set; }
        public string teLocal_Descarga { get; set; }
        public DateTime dhData_Descarga { get; set; }
        public DateTime dhHora_Descarga { get; set; }
        public string meMensagem { get; set; }
        public bool loImprime { get; set; }
        public string meRosto { get; set; }
        public string meGarantia { get; set; }
        public int byRubrica { get; set; }
        public bool loLiquidado { get; set; }
        /// <summary>
        /// dhData_Liquidacao is independent of loLiquidado. A header can be loaded with loLiquidado
        /// true and the default date, if only the flag column is present.
        /// </summary>
        public DateTime dhData_Liquidacao { get; set; }
        public int inTesouraria_Numero { get; set; }
        public string teAlteracoes { get; set; }
        public int byFilial { get; set; }
        public string meTrabalhos_Efectuar { get; set; }
        public string teProcesso { get; set; }
        public string teQuilometros { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public string teContacto { get; set; }
        public string teFecho_Tipo { get; set; }
        public int inFecho_Numero { get; set; }
        public int byArmazem { get; set; }
        public string teExpedicao_Descricao { get; set; }
        public bool loStock_Confirmado { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public int inProduzido { get; set; }
        public bool loProducao_Terminada { get; set; }
        public bool loTransporte_Imprime { get; set; }
        public decimal moRetencao { get; set; }
        public decimal moAcerto { get; set; }
        public int inEstado { get; set; }
        public int inExportacao { get; set; }
        /// <summary>
        /// The claim fields (parameters, date, time, cause, place, description) are filled only
        /// when their columns appear in the row. Otherwise they keep "" and the default date.
        /// </summary>
        public string teParametros_Sinistro { get; set; }
        public DateTime dhData_Sinistro { get; set; }
        public DateTime dhHora_Sinistro { get; set; }
        public string teCausa_Sinistro { get; set; }
        public string meLocal_Sinistro { get; set; }
        public string meDescricao_Sinistro { get; set; }
        public string teLocal_Reparacao { get; set; }
        public DateTime dhData_Prevista_Reparacao { get; set; }
        public DateTime dhHora_Prevista_Reparacao { get; set; }
        public string teReferencia_Vidro { get; set; }
        public decimal moReferencia_Vidro_Valor { get; set; }
        public decimal moMontagem_Friso_Valor { get; set; }
        public decimal moVidro_Origem_Valor { get; set; }
        public decimal moAdiantamento { get; set; }
        public int inCentro { get; set; }
        public string teResumo { get; set; }
        public DateTime dhComissoes { get; set; }
        public string teTelefone { get; set; }
        public string teTelemovel { get; set; }
        public string teMail { get; set; }
        public string teAssinatura { get; set; }
        public int inVersao { get; set; }
        public string teEntidade_Facturacao { get; set; }
        /// <summary>
        /// nuCambio defaults to 0, not 1, whenever the row lacks the column or the parameterless
        /// constructor is used on its own.
        /// </summary>
        public decimal nuCambio { get; set; }
        public bool loMostrar_Mensagem_Outras_Isencoes { get; set; }
        public string teAssinatura_Dados { get; set; }
        /// <summary>
        /// teAssinatura, teAssinatura_Dados and teCodigo_Identificacao_AT are stored as plain text.
        /// No signing or validation happens in this class.
        /// </summary>
        public string teCodigo_Identificacao_AT { get; set; }
        public int inPrecos_Imprimiu { get; set; }
        public int inAutorizador { get; set; }
        public string teFuncionarios { get; set; }
        public string teExportacao_Pagamentos { get; set; }
        public bool loRecepcao { get; set; }
        public bool loEnviado { get; set; }
        public int inTipo_Servico { get; set; }
        public int inCanal_Venda { get; set; }
        public string teReboque_Matricula { get; set; }
        public string teReboque_Quilometros_Inicial { get; set; }
        public string teReboque_Quilometros_Final { get; set; }
        public int inMotivo_Isencao { get; set; }
        public string teCodigo_Unico { get; set; }
        public int inEquipamento { get; set; }
        public DateTime dhData_Prevista_Entrega { get; set; }
        public int inRota { get; set; }
        public int inMotivo { get; set; }
        public string teSerie { get; set; }
        public string teQuilometros_Finais { get; set; }
        /// <summary>
        /// teQrCode and imQrCode are separate properties. Nothing here builds the image bytes from
        /// the text or the reverse.
        /// </summary>
        public string teQrCode { get; set; }
        /// <summary>
        /// imQrCode is the only array property. Both constructors leave it as a non-null array,
        /// which is empty when no data was loaded.
        /// </summary>
        public byte[] imQrCode { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every string property starts as "" and imQrCode as an empty array, so a fresh header
        /// holds no null references. The row constructor relies on this through this().
        /// </summary>
        public tbVendas_Cabecalhos_Model()
        {
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            byTipo = 0;
            // DateTime.Parse returns midnight with DateTimeKind.Unspecified. Each date and hour
            // property gets its own parse of the same text, so all defaults compare equal to one
            // another.
            dhData_Emissao = DateTime.Parse("1980-01-01");
            dhData_Vencimento = DateTime.Parse("1980-01-01");
            inEntidade = 0;
            teNome = "";
            teMorada = "";
            teLocalidade = "";
            teCodigo_Postal = "";
            teContribuinte = "";
            inCliente = 0;
            byVendedor = 0;
            byCondicao_Pagamento = 0;
            byOperador = 0;
            byMoeda = 0;
            teEncomenda = "";
            teRequisicao = "";
            nuDesconto_Comercial = 0;
            moTotal_Mercadoria = 0;
            moTotal_Desconto = 0;
            moTotal_Descontado = 0;
            moTotal_Iva = 0;
            moTotal_Liquido = 0;
            moTotal_Portes = 0;
            moTotal_Iva_Portes = 0;
            moTotal_Servicos_Internos = 0;
            moTotal_Servicos_Externos = 0;
            meObservacoes = "";
            byExpedicao = 0;
            teLocal_Carga = "";
            dhData_Carga = DateTime.Parse("1980-01-01");
            dhHora_Carga = DateTime.Parse("1980-01-01");
            teLocal_Descarga = "";
            dhData_Descarga = DateTime.Parse("1980-01-01");
            dhHora_Descarga = DateTime.Parse("1980-01-01");
            meMensagem = "";
            loImprime = false;
            meRosto = "";
            meGarantia = "";
            byRubrica = 0;
            loLiquidado = false;
            dhData_Liquidacao = DateTime.Parse("1980-01-01");
            inTesouraria_Numero = 0;
            teAlteracoes = "";
            byFilial = 0;
            meTrabalhos_Efectuar = "";
            teProcesso = "";
            teQuilometros = "";
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Fim = DateTime.Parse("1980-01-01");
            teContacto = "";
            teFecho_Tipo = "";
            inFecho_Numero = 0;
            byArmazem = 0;
            teExpedicao_Descricao = "";
            loStock_Confirmado = false;
            dhData_Execucao = DateTime.Parse("1980-01-01");
            inProduzido = 0;
            loProducao_Terminada = false;
            loTransporte_Imprime = false;
            moRetencao = 0;
            moAcerto = 0;
            inEstado = 0;
            inExportacao = 0;
            teParametros_Sinistro = "";
            dhData_Sinistro = DateTime.Parse("1980-01-01");
            dhHora_Sinistro = DateTime.Parse("1980-01-01");
            teCausa_Sinistro = "";
            meLocal_Sinistro = "";
            meDescricao_Sinistro = "";
            teLocal_Reparacao = "";
            dhData_Prevista_Reparacao = DateTime.Parse("1980-01-01");
            dhHora_Prevista_Reparacao = DateTime.Parse("1980-01-01");
            teReferencia_Vidro = "";
            moReferencia_Vidro_Valor = 0;
            moMontagem_Friso_Valor = 0;
            moVidro_Origem_Valor = 0;
            moAdiantamento = 0;
            inCentro = 0;
            teResumo = "";
            dhComissoes = DateTime.Parse("1980-01-01");
            teTelefone = "";
            teTelemovel = "";
            teMail = "";
            teAssinatura = "";
            inVersao = 0;
            teEntidade_Facturacao = "";
            nuCambio = 0;
            loMostrar_Mensagem_Outras_Isencoes = false;
            teAssinatura_Dados = "";
            teCodigo_Identificacao_AT = "";
            inPrecos_Imprimiu = 0;
            inAutorizador = 0;
            teFuncionarios = "";
            teExportacao_Pagamentos = "";
            loRecepcao = false;
            loEnviado = false;
            inTipo_Servico = 0;
            inCanal_Venda = 0;
            teReboque_Matricula = "";
            teReboque_Quilometros_Inicial = "";
            teReboque_Quilometros_Final = "";
            inMotivo_Isencao = 0;
            teCodigo_Unico = "";
            inEquipamento = 0;
            dhData_Prevista_Entrega = DateTime.Parse("1980-01-01");
            inRota = 0;
            inMotivo = 0;
            teSerie = "";
            teQuilometros_Finais = "";
            teQrCode = "";
            // A new zero-length array is made per instance, so two headers never share the same
            // default array object.
            imQrCode = new byte[0];
        }

        /// <summary>
        /// The this() call sets every default before the column checks run. Without it, a skipped
        /// column would leave strings and imQrCode null and dates at DateTime.MinValue rather than
        /// the fixed default. A null linha throws NullReferenceException at linha.Table.
        /// </summary>
        public tbVendas_Cabecalhos_Model(DataRow linha) : this()
        {
            // Each property is set only if the column name exists in the row's table. For example,
            // a row from a table holding just teDocumento_Tipo, inDocumento_Numero and teNome
            // gives an object with those three filled and every other property at its default. The
            // assignments are independent, so their order does not matter, but the first
            // conversion error aborts construction and no object is returned.
            if (linha.Table.Columns.Contains("teDocumento_Tipo")) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            // The Contains test guards only against absence. A present column holding DBNull makes
            // Convert.ToInt32 throw InvalidCastException. A decimal value is rounded to even, so
            // 7.5 becomes 8 and 6.5 becomes 6.
            if (linha.Table.Columns.Contains("inDocumento_Numero")) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            if (linha.Table.Columns.Contains("byTipo")) byTipo = Convert.ToInt32(linha["byTipo"]);
            // Convert.ToDateTime throws on DBNull. If the column arrives as text, it is parsed
            // with the current culture, so the same string can read differently on machines with
            // different settings.
            if (linha.Table.Columns.Contains("dhData_Emissao")) dhData_Emissao = Convert.ToDateTime(linha["dhData_Emissao"]);
            if (linha.Table.Columns.Contains("dhData_Vencimento")) dhData_Vencimento = Convert.ToDateTime(linha["dhData_Vencimento"]);
            if (linha.Table.Columns.Contains("inEntidade")) inEntidade = Convert.ToInt32(linha["inEntidade"]);
            // ToString on DBNull returns "", so every text property loads a null column as an
            // empty string instead of failing.
            if (linha.Table.Columns.Contains("teNome")) teNome = linha["teNome"].ToString();
            if (linha.Table.Columns.Contains("teMorada")) teMorada = linha["teMorada"].ToString();
            if (linha.Table.Columns.Contains("teLocalidade")) teLocalidade = linha["teLocalidade"].ToString();
            if (linha.Table.Columns.Contains("teCodigo_Postal")) teCodigo_Postal = linha["teCodigo_Postal"].ToString();
            if (linha.Table.Columns.Contains("teContribuinte")) teContribuinte = linha["teContribuinte"].ToString();
            if (linha.Table.Columns.Contains("inCliente")) inCliente = Convert.ToInt32(linha["inCliente"]);
            if (linha.Table.Columns.Contains("byVendedor")) byVendedor = Convert.ToInt32(linha["byVendedor"]);
            if (linha.Table.Columns.Contains("byCondicao_Pagamento")) byCondicao_Pagamento = Convert.ToInt32(linha["byCondicao_Pagamento"]);
            if (linha.Table.Columns.Contains("byOperador")) byOperador = Convert.ToInt32(linha["byOperador"]);
            if (linha.Table.Columns.Contains("byMoeda")) byMoeda = Convert.ToInt32(linha["byMoeda"]);
            if (linha.Table.Columns.Contains("teEncomenda")) teEncomenda = linha["teEncomenda"].ToString();
            if (linha.Table.Columns.Contains("teRequisicao")) teRequisicao = linha["teRequisicao"].ToString();
            // Convert.ToDecimal throws on DBNull. A double column is converted to the nearest
            // decimal, carrying at most 15 significant digits.
            if (linha.Table.Columns.Contains("nuDesconto_Comercial")) nuDesconto_Comercial = Convert.ToDecimal(linha["nuDesconto_Comercial"]);
            if (linha.Table.Columns.Contains("moTotal_Mercadoria")) moTotal_Mercadoria = Convert.ToDecimal(linha["moTotal_Mercadoria"]);
            if (linha.Table.Columns.Contains("moTotal_Desconto")) moTotal_Desconto = Convert.ToDecimal(linha["moTotal_Desconto"]);
            if (linha.Table.Columns.Contains("moTotal_Descontado")) moTotal_Descontado = Convert.ToDecimal(linha["moTotal_Descontado"]);
            if (linha.Table.Columns.Contains("moTotal_Iva")) moTotal_Iva = Convert.ToDecimal(linha["moTotal_Iva"]);
            if (linha.Table.Columns.Contains("moTotal_Liquido")) moTotal_Liquido = Convert.ToDecimal(linha["moTotal_Liquido"]);
            if (linha.Table.Columns.Contains("moTotal_Portes")) moTotal_Portes = Convert.ToDecimal(linha["moTotal_Portes"]);
            if (linha.Table.Columns.Contains("moTotal_Iva_Portes")) moTotal_Iva_Portes = Convert.ToDecimal(linha["moTotal_Iva_Portes"]);
            if (linha.Table.Columns.Contains("moTotal_Servicos_Internos")) moTotal_Servicos_Internos = Convert.ToDecimal(linha["moTotal_Servicos_Internos"]);
            if (linha.Table.Columns.Contains("moTotal_Servicos_Externos")) moTotal_Servicos_Externos = Convert.ToDecimal(linha["moTotal_Servicos_Externos"]);
            if (linha.Table.Columns.Contains("meObservacoes")) meObservacoes = linha["meObservacoes"].ToString();
            if (linha.Table.Columns.Contains("byExpedicao")) byExpedicao = Convert.ToInt32(linha["byExpedicao"]);
            if (linha.Table.Columns.Contains("teLocal_Carga")) teLocal_Carga = linha["teLocal_Carga"].ToString();
            if (linha.Table.Columns.Contains("dhData_Carga")) dhData_Carga = Convert.ToDateTime(linha["dhData_Carga"]);
            if (linha.Table.Columns.Contains("dhHora_Carga")) dhHora_Carga = Convert.ToDateTime(linha["dhHora_Carga"]);
            if (linha.Table.Columns.Contains("teLocal_Descarga")) teLocal_Descarga = linha["teLocal_Descarga"].ToString();
            if (linha.Table.Columns.Contains("dhData_Descarga")) dhData_Descarga = Convert.ToDateTime(linha["dhData_Descarga"]);
            if (linha.Table.Columns.Contains("dhHora_Descarga")) dhHora_Descarga = Convert.ToDateTime(linha["dhHora_Descarga"]);
            if (linha.Table.Columns.Contains("meMensagem")) meMensagem = linha["meMensagem"].ToString();
            // Convert.ToBoolean turns a numeric value into true when nonzero, so 1 gives true and
            // 0 gives false. It parses "True" and "False" text, but "1" as text throws
            // FormatException, and DBNull throws InvalidCastException.
            if (linha.Table.Columns.Contains("loImprime")) loImprime = Convert.ToBoolean(linha["loImprime"]);
            if (linha.Table.Columns.Contains("meRosto")) meRosto = linha["meRosto"].ToString();
            if (linha.Table.Columns.Contains("meGarantia")) meGarantia = linha["meGarantia"].ToString();
            if (linha.Table.Columns.Contains("byRubrica")) byRubrica = Convert.ToInt32(linha["byRubrica"]);
            if (linha.Table.Columns.Contains("loLiquidado")) loLiquidado = Convert.ToBoolean(linha["loLiquidado"]);
            if (linha.Table.Columns.Contains("dhData_Liquidacao")) dhData_Liquidacao = Convert.ToDateTime(linha["dhData_Liquidacao"]);
            if (linha.Table.Columns.Contains("inTesouraria_Numero")) inTesouraria_Numero = Convert.ToInt32(linha["inTesouraria_Numero"]);
            if (linha.Table.Columns.Contains("teAlteracoes")) teAlteracoes = linha["teAlteracoes"].ToString();
            if (linha.Table.Columns.Contains("byFilial")) byFilial = Convert.ToInt32(linha["byFilial"]);
            if (linha.Table.Columns.Contains("meTrabalhos_Efectuar")) meTrabalhos_Efectuar = linha["meTrabalhos_Efectuar"].ToString();
            if (linha.Table.Columns.Contains("teProcesso")) teProcesso = linha["teProcesso"].ToString();
            if (linha.Table.Columns.Contains("teQuilometros")) teQuilometros = linha["teQuilometros"].ToString();
            if (linha.Table.Columns.Contains("dhData_Inicio")) dhData_Inicio = Convert.ToDateTime(linha["dhData_Inicio"]);
            if (linha.Table.Columns.Contains("dhData_Fim")) dhData_Fim = Convert.ToDateTime(linha["dhData_Fim"]);
            if (linha.Table.Columns.Contains("teContacto")) teContacto = linha["teContacto"].ToString();
            if (linha.Table.Columns.Contains("teFecho_Tipo")) teFecho_Tipo = linha["teFecho_Tipo"].ToString();
            if (linha.Table.Columns.Contains("inFecho_Numero")) inFecho_Numero = Convert.ToInt32(linha["inFecho_Numero"]);
            if (linha.Table.Columns.Contains("byArmazem")) byArmazem = Convert.ToInt32(linha["byArmazem"]);
            if (linha.Table.Columns.Contains("teExpedicao_Descricao")) teExpedicao_Descricao = linha["teExpedicao_Descricao"].ToString();
            if (linha.Table.Columns.Contains("loStock_Confirmado")) loStock_Confirmado = Convert.ToBoolean(linha["loStock_Confirmado"]);
            if (linha.Table.Columns.Contains("dhData_Execucao")) dhData_Execucao = Convert.ToDateTime(linha["dhData_Execucao"]);
            if (linha.Table.Columns.Contains("inProduzido")) inProduzido = Convert.ToInt32(linha["inProduzido"]);
            if (linha.Table.Columns.Contains("loProducao_Terminada")) loProducao_Terminada = Convert.ToBoolean(linha["loProducao_Terminada"]);
            if (linha.Table.Columns.Contains("loTransporte_Imprime")) loTransporte_Imprime = Convert.ToBoolean(linha["loTransporte_Imprime"]);
            if (linha.Table.Columns.Contains("moRetencao")) moRetencao = Convert.ToDecimal(linha["moRetencao"]);
            if (linha.Table.Columns.Contains("moAcerto")) moAcerto = Convert.ToDecimal(linha["moAcerto"]);
            if (linha.Table.Columns.Contains("inEstado")) inEstado = Convert.ToInt32(linha["inEstado"]);
            if (linha.Table.Columns.Contains("inExportacao")) inExportacao = Convert.ToInt32(linha["inExportacao"]);
            if (linha.Table.Columns.Contains("teParametros_Sinistro")) teParametros_Sinistro = linha["teParametros_Sinistro"].ToString();
            if (linha.Table.Columns.Contains("dhData_Sinistro")) dhData_Sinistro = Convert.ToDateTime(linha["dhData_Sinistro"]);
            if (linha.Table.Columns.Contains("dhHora_Sinistro")) dhHora_Sinistro = Convert.ToDateTime(linha["dhHora_Sinistro"]);
            if (linha.Table.Columns.Contains("teCausa_Sinistro")) teCausa_Sinistro = linha["teCausa_Sinistro"].ToString();
            if (linha.Table.Columns.Contains("meLocal_Sinistro")) meLocal_Sinistro = linha["meLocal_Sinistro"].ToString();
            if (linha.Table.Columns.Contains("meDescricao_Sinistro")) meDescricao_Sinistro = linha["meDescricao_Sinistro"].ToString();
            if (linha.Table.Columns.Contains("teLocal_Reparacao")) teLocal_Reparacao = linha["teLocal_Reparacao"].ToString();
            if (linha.Table.Columns.Contains("dhData_Prevista_Reparacao")) dhData_Prevista_Reparacao = Convert.ToDateTime(linha["dhData_Prevista_Reparacao"]);
            if (linha.Table.Columns.Contains("dhHora_Prevista_Reparacao")) dhHora_Prevista_Reparacao = Convert.ToDateTime(linha["dhHora_Prevista_Reparacao"]);
            if (linha.Table.Columns.Contains("teReferencia_Vidro")) teReferencia_Vidro = linha["teReferencia_Vidro"].ToString();
            if (linha.Table.Columns.Contains("moReferencia_Vidro_Valor")) moReferencia_Vidro_Valor = Convert.ToDecimal(linha["moReferencia_Vidro_Valor"]);
            if (linha.Table.Columns.Contains("moMontagem_Friso_Valor")) moMontagem_Friso_Valor = Convert.ToDecimal(linha["moMontagem_Friso_Valor"]);
            if (linha.Table.Columns.Contains("moVidro_Origem_Valor")) moVidro_Origem_Valor = Convert.ToDecimal(linha["moVidro_Origem_Valor"]);
            if (linha.Table.Columns.Contains("moAdiantamento")) moAdiantamento = Convert.ToDecimal(linha["moAdiantamento"]);
            if (linha.Table.Columns.Contains("inCentro")) inCentro = Convert.ToInt32(linha["inCentro"]);
            if (linha.Table.Columns.Contains("teResumo")) teResumo = linha["teResumo"].ToString();
            if (linha.Table.Columns.Contains("dhComissoes")) dhComissoes = Convert.ToDateTime(linha["dhComissoes"]);
            if (linha.Table.Columns.Contains("teTelefone")) teTelefone = linha["teTelefone"].ToString();
            if (linha.Table.Columns.Contains("teTelemovel")) teTelemovel = linha["teTelemovel"].ToString();
            if (linha.Table.Columns.Contains("teMail")) teMail = linha["teMail"].ToString();
            if (linha.Table.Columns.Contains("teAssinatura")) teAssinatura = linha["teAssinatura"].ToString();
            if (linha.Table.Columns.Contains("inVersao")) inVersao = Convert.ToInt32(linha["inVersao"]);
            if (linha.Table.Columns.Contains("teEntidade_Facturacao")) teEntidade_Facturacao = linha["teEntidade_Facturacao"].ToString();
            // If the column is absent, nuCambio keeps its default of 0. If it is present, it must
            // hold a number, because DBNull throws.
            if (linha.Table.Columns.Contains("nuCambio")) nuCambio = Convert.ToDecimal(linha["nuCambio"]);
            if (linha.Table.Columns.Contains("loMostrar_Mensagem_Outras_Isencoes")) loMostrar_Mensagem_Outras_Isencoes = Convert.ToBoolean(linha["loMostrar_Mensagem_Outras_Isencoes"]);
            if (linha.Table.Columns.Contains("teAssinatura_Dados")) teAssinatura_Dados = linha["teAssinatura_Dados"].ToString();
            if (linha.Table.Columns.Contains("teCodigo_Identificacao_AT")) teCodigo_Identificacao_AT = linha["teCodigo_Identificacao_AT"].ToString();
            if (linha.Table.Columns.Contains("inPrecos_Imprimiu")) inPrecos_Imprimiu = Convert.ToInt32(linha["inPrecos_Imprimiu"]);
            if (linha.Table.Columns.Contains("inAutorizador")) inAutorizador = Convert.ToInt32(linha["inAutorizador"]);
            if (linha.Table.Columns.Contains("teFuncionarios")) teFuncionarios = linha["teFuncionarios"].ToString();
            if (linha.Table.Columns.Contains("teExportacao_Pagamentos")) teExportacao_Pagamentos = linha["teExportacao_Pagamentos"].ToString();
            if (linha.Table.Columns.Contains("loRecepcao")) loRecepcao = Convert.ToBoolean(linha["loRecepcao"]);
            if (linha.Table.Columns.Contains("loEnviado")) loEnviado = Convert.ToBoolean(linha["loEnviado"]);
            if (linha.Table.Columns.Contains("inTipo_Servico")) inTipo_Servico = Convert.ToInt32(linha["inTipo_Servico"]);
            if (linha.Table.Columns.Contains("inCanal_Venda")) inCanal_Venda = Convert.ToInt32(linha["inCanal_Venda"]);
            if (linha.Table.Columns.Contains("teReboque_Matricula")) teReboque_Matricula = linha["teReboque_Matricula"].ToString();
            if (linha.Table.Columns.Contains("teReboque_Quilometros_Inicial")) teReboque_Quilometros_Inicial = linha["teReboque_Quilometros_Inicial"].ToString();
            if (linha.Table.Columns.Contains("teReboque_Quilometros_Final")) teReboque_Quilometros_Final = linha["teReboque_Quilometros_Final"].ToString();
            if (linha.Table.Columns.Contains("inMotivo_Isencao")) inMotivo_Isencao = Convert.ToInt32(linha["inMotivo_Isencao"]);
            if (linha.Table.Columns.Contains("teCodigo_Unico")) teCodigo_Unico = linha["teCodigo_Unico"].ToString();
            if (linha.Table.Columns.Contains("inEquipamento")) inEquipamento = Convert.ToInt32(linha["inEquipamento"]);
            if (linha.Table.Columns.Contains("dhData_Prevista_Entrega")) dhData_Prevista_Entrega = Convert.ToDateTime(linha["dhData_Prevista_Entrega"]);
            if (linha.Table.Columns.Contains("inRota")) inRota = Convert.ToInt32(linha["inRota"]);
            if (linha.Table.Columns.Contains("inMotivo")) inMotivo = Convert.ToInt32(linha["inMotivo"]);
            if (linha.Table.Columns.Contains("teSerie")) teSerie = linha["teSerie"].ToString();
            if (linha.Table.Columns.Contains("teQuilometros_Finais")) teQuilometros_Finais = linha["teQuilometros_Finais"].ToString();
            if (linha.Table.Columns.Contains("teQrCode")) teQrCode = linha["teQrCode"].ToString();
            // The as-cast yields null for DBNull and for any value that is not a byte array, such
            // as a string column, and ?? then puts an empty array in its place. This makes
            // imQrCode the only non-text property here that loads a null column without throwing.
            if (linha.Table.Columns.Contains("imQrCode")) imQrCode = (linha["imQrCode"] as byte[]) ?? new byte[0];
        }
        #endregion
    }
}
