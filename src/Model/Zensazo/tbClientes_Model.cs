/*
 * Holds one client record as typed properties and fills them either with fixed defaults or from a
 * DataRow. The prefix sets the type: by and in are int, dh is DateTime, lo is bool, mo is decimal,
 * nu is double, and me and te are string, plus an int Total. Both constructors assign every
 * property. The empty constructor's defaults match the fallbacks the DataRow constructor uses for
 * NULL columns, so a blank instance equals one loaded from an all-NULL row.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    /// <summary>
    /// The class has no methods or validation: callers read and write the properties directly, and
    /// nothing here writes back to the database.
    /// </summary>
    public class tbClientes_Model
    {
        #region Propriedades
        /// <summary>
        /// The by properties are int, so Convert.ToInt32 in the row constructor takes a byte value
        /// as readily as an int, and any value up to Int32.MaxValue fits.
        /// </summary>
        public int byAlteracao_Operador { get; set; }
        public int byAmbito { get; set; }
        public int byContacto_Preferencial { get; set; }
        public int byControla_Precos { get; set; }
        public int byDesconto_Artigo { get; set; }
        public int byExpedicao { get; set; }
        public int byGestor { get; set; }
        public int byMoeda { get; set; }
        public int byPreco { get; set; }
        public int bySubZona { get; set; }
        public int byVendedor { get; set; }
        public int byZona { get; set; }
        /// <summary>
        /// The three dh dates fall back to 1980-01-01 instead of DateTime.MinValue, so a stored
        /// date of that day cannot be told apart from NULL once loaded.
        /// </summary>
        public DateTime dhData_Nascimento { get; set; }
        public DateTime dhData_Ultima_Saida { get; set; }
        public DateTime dhNumero_Identificacao_Data_Validade { get; set; }
        public int inActividade { get; set; }
        public int inCliente_Conta_Corrente { get; set; }
        /// <summary>
        /// inCodigo is 0 both for a fresh instance and for a row whose inCodigo is NULL, so 0 alone
        /// does not show whether the object came from the database.
        /// </summary>
        public int inCodigo { get; set; }
        public int inCodigo_Postal { get; set; }
        public int inGarantia { get; set; }
        public int inGrupo { get; set; }
        public int inLocalidade { get; set; }
        public int inMotivo_Isencao { get; set; }
        public int inSeguro { get; set; }
        public int inWeb_Codigo { get; set; }
        /// <summary>
        /// Each lo flag is a non-nullable bool, so a NULL column and a stored false both end up as
        /// false here.
        /// </summary>
        public bool loAlterado { get; set; }
        public bool loAutorizo_Transmissao_Dados { get; set; }
        public bool loExtractos { get; set; }
        public bool loGuia { get; set; }
        public bool loInactivo { get; set; }
        public bool loIva_Isento { get; set; }
        public bool loLivre { get; set; }
        public bool loMercado_ExtraComunitario { get; set; }
        public bool loMercado_IntraComunitario { get; set; }
        public bool loMercado_Nacional { get; set; }
        public bool loOutras_Isencoes { get; set; }
        public bool loProtocolo_SSL_Mail_Franchisado { get; set; }
        public bool loRetencao { get; set; }
        public bool loTecDoc { get; set; }
        public bool loWeb { get; set; }
        /// <summary>
        /// meObservacoes is plain text like the te fields; the me prefix changes only which column
        /// is read, not how it is read.
        /// </summary>
        public string meObservacoes { get; set; }
        /// <summary>
        /// The mo amounts are decimal, so a value from a decimal column keeps its exact digits;
        /// NULL becomes 0.
        /// </summary>
        public decimal moContrato_Previsto_Continuidade { get; set; }
        public decimal moContrato_Previsto_HelpDesk { get; set; }
        public decimal moContrato_Previsto_Interventivas { get; set; }
        public decimal moContrato_Previsto_Programadas { get; set; }
        public decimal moContrato_Proposto_Continuidade { get; set; }
        public decimal moContrato_Proposto_HelpDesk { get; set; }
        public decimal moContrato_Proposto_Interventivas { get; set; }
        public decimal moContrato_Proposto_Programadas { get; set; }
        /// <summary>
        /// moPortes_Valor and nuPortes_Percentagem have different types, decimal and double, and
        /// each is read from its own column with its own NULL fallback of 0.
        /// </summary>
        public decimal moPortes_Valor { get; set; }
        public decimal moValor_Contrato { get; set; }
        public decimal moValor_Contrato_Proposta { get; set; }
        /// <summary>
        /// The nu properties are double while the mo properties are decimal, so any C# arithmetic
        /// that mixes the two needs an explicit cast.
        /// </summary>
        public double nuDesconto { get; set; }
        public double nuDesconto_Liquidacao { get; set; }
        public double nuMargem_Recebimentos { get; set; }
        public double nuPortes_Percentagem { get; set; }
        /// <summary>
        /// Every te property is a string read through ToString, so a te column arrives as text
        /// whatever its type in the table.
        /// </summary>
        public string teCaminho_Imagem { get; set; }
        public string teCarta_Conducao { get; set; }
        public string teCategoria { get; set; }
        public string teChave_Mail_Franchisado { get; set; }
        public string teCodigo_QIV { get; set; }
        public string teConcelho { get; set; }
        public string teContacto { get; set; }
        public string teContribuinte { get; set; }
        public string teDistrito { get; set; }
        public string teFax { get; set; }
        public string teImportacao { get; set; }
        public string teMail { get; set; }
        public string teMorada { get; set; }
        public string teNIB { get; set; }
        public string teNome { get; set; }
        public string teNumero_Conta_Fornecedor { get; set; }
        public string teNumero_Identificacao { get; set; }
        public string tePais { get; set; }
        public string teSMS { get; set; }
        public string teSegundo_Nome { get; set; }
        public string teServidor_Mail_Franchisado { get; set; }
        public string teSexo { get; set; }
        public string teSite { get; set; }
        public string teTelefone { get; set; }
        public string teWeb_Email { get; set; }
        public string teWeb_Senha { get; set; }
        /// <summary>
        /// Total is read from a column named Total like every other property, so any DataRow passed
        /// in must carry that column or the constructor throws.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Sets every property to the value a NULL column would give in the DataRow constructor;
        /// both constructors must change together when a property is added.
        /// </summary>
        public tbClientes_Model()
        {
            byAlteracao_Operador = 0;
            byAmbito = 0;
            byContacto_Preferencial = 0;
            byControla_Precos = 0;
            byDesconto_Artigo = 0;
            byExpedicao = 0;
            byGestor = 0;
            byMoeda = 0;
            byPreco = 0;
            bySubZona = 0;
            byVendedor = 0;
            byZona = 0;
            // DateTime.Parse of this string yields a DateTime whose Kind is Unspecified, the same
            // for all three date fields.
            dhData_Nascimento = DateTime.Parse("1980-01-01");
            dhData_Ultima_Saida = DateTime.Parse("1980-01-01");
            dhNumero_Identificacao_Data_Validade = DateTime.Parse("1980-01-01");
            inActividade = 0;
            inCliente_Conta_Corrente = 0;
            inCodigo = 0;
            inCodigo_Postal = 0;
            inGarantia = 0;
            inGrupo = 0;
            inLocalidade = 0;
            inMotivo_Isencao = 0;
            inSeguro = 0;
            inWeb_Codigo = 0;
            loAlterado = false;
            loAutorizo_Transmissao_Dados = false;
            loExtractos = false;
            loGuia = false;
            loInactivo = false;
            loIva_Isento = false;
            loLivre = false;
            loMercado_ExtraComunitario = false;
            loMercado_IntraComunitario = false;
            loMercado_Nacional = false;
            loOutras_Isencoes = false;
            loProtocolo_SSL_Mail_Franchisado = false;
            loRetencao = false;
            loTecDoc = false;
            loWeb = false;
            // Strings start empty rather than null, so string methods can be called on any te or
            // me property of a new instance without a null check.
            meObservacoes = "";
            moContrato_Previsto_Continuidade = 0;
            moContrato_Previsto_HelpDesk = 0;
            moContrato_Previsto_Interventivas = 0;
            // The int literal 0 converts implicitly to decimal, so each mo field starts at 0m.
            moContrato_Previsto_Programadas = 0;
            moContrato_Proposto_Continuidade = 0;
            moContrato_Proposto_HelpDesk = 0;
            moContrato_Proposto_Interventivas = 0;
            moContrato_Proposto_Programadas = 0;
            moPortes_Valor = 0;
            moValor_Contrato = 0;
            moValor_Contrato_Proposta = 0;
            nuDesconto = 0;
            nuDesconto_Liquidacao = 0;
            nuMargem_Recebimentos = 0;
            nuPortes_Percentagem = 0;
            teCaminho_Imagem = "";
            teCarta_Conducao = "";
            teCategoria = "";
            teChave_Mail_Franchisado = "";
            teCodigo_QIV = "";
            teConcelho = "";
            teContacto = "";
            teContribuinte = "";
            teDistrito = "";
            teFax = "";
            teImportacao = "";
            teMail = "";
            teMorada = "";
            teNIB = "";
            teNome = "";
            teNumero_Conta_Fornecedor = "";
            teNumero_Identificacao = "";
            tePais = "";
            teSMS = "";
            teSegundo_Nome = "";
            teServidor_Mail_Franchisado = "";
            teSexo = "";
            teSite = "";
            teTelefone = "";
            teWeb_Email = "";
            teWeb_Senha = "";
            Total = 0;
        }

        /// <summary>
        /// Expects a DataRow whose table has a column for each of the 83 properties, named exactly
        /// like the property. The indexer throws ArgumentException for any missing name, and
        /// construction then fails as a whole.
        /// </summary>
        public tbClientes_Model(DataRow linha)
        {
            // Each line compares the column with DBNull.Value before converting, because
            // Convert.ToInt32 on DBNull throws InvalidCastException.
            byAlteracao_Operador = linha["byAlteracao_Operador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byAlteracao_Operador"]);
            byAmbito = linha["byAmbito"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byAmbito"]);
            byContacto_Preferencial = linha["byContacto_Preferencial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byContacto_Preferencial"]);
            byControla_Precos = linha["byControla_Precos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byControla_Precos"]);
            byDesconto_Artigo = linha["byDesconto_Artigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byDesconto_Artigo"]);
            byExpedicao = linha["byExpedicao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byExpedicao"]);
            byGestor = linha["byGestor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byGestor"]);
            byMoeda = linha["byMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byMoeda"]);
            byPreco = linha["byPreco"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byPreco"]);
            bySubZona = linha["bySubZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["bySubZona"]);
            byVendedor = linha["byVendedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byVendedor"]);
            byZona = linha["byZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byZona"]);
            // Convert.ToDateTime passes a DateTime value through unchanged but parses a string
            // value with the current culture, so text in another culture's format can throw
            // FormatException.
            dhData_Nascimento = linha["dhData_Nascimento"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Nascimento"]);
            dhData_Ultima_Saida = linha["dhData_Ultima_Saida"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Ultima_Saida"]);
            // This field gets the same 1980-01-01 fallback, so a NULL value reads as a date in the
            // past rather than as no date.
            dhNumero_Identificacao_Data_Validade = linha["dhNumero_Identificacao_Data_Validade"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhNumero_Identificacao_Data_Validade"]);
            inActividade = linha["inActividade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inActividade"]);
            inCliente_Conta_Corrente = linha["inCliente_Conta_Corrente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCliente_Conta_Corrente"]);
            // Convert.ToInt32 rounds a decimal or double value in an in column half to even, e.g.
            // 7.5 to 8 and 6.5 to 6. It throws OverflowException beyond the Int32 range.
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inCodigo_Postal = linha["inCodigo_Postal"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo_Postal"]);
            inGarantia = linha["inGarantia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGarantia"]);
            inGrupo = linha["inGrupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGrupo"]);
            inLocalidade = linha["inLocalidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalidade"]);
            inMotivo_Isencao = linha["inMotivo_Isencao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo_Isencao"]);
            inSeguro = linha["inSeguro"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inSeguro"]);
            inWeb_Codigo = linha["inWeb_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inWeb_Codigo"]);
            // Convert.ToBoolean takes a bool as is and turns a number into true when it is
            // nonzero, e.g. 1 or -1. It parses a string only if it reads True or False, ignoring
            // case, so a string "1" throws FormatException.
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            loAutorizo_Transmissao_Dados = linha["loAutorizo_Transmissao_Dados"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAutorizo_Transmissao_Dados"]);
            loExtractos = linha["loExtractos"] == DBNull.Value ? false : Convert.ToBoolean(linha["loExtractos"]);
            loGuia = linha["loGuia"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGuia"]);
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            loIva_Isento = linha["loIva_Isento"] == DBNull.Value ? false : Convert.ToBoolean(linha["loIva_Isento"]);
            loLivre = linha["loLivre"] == DBNull.Value ? false : Convert.ToBoolean(linha["loLivre"]);
            loMercado_ExtraComunitario = linha["loMercado_ExtraComunitario"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMercado_ExtraComunitario"]);
            loMercado_IntraComunitario = linha["loMercado_IntraComunitario"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMercado_IntraComunitario"]);
            loMercado_Nacional = linha["loMercado_Nacional"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMercado_Nacional"]);
            loOutras_Isencoes = linha["loOutras_Isencoes"] == DBNull.Value ? false : Convert.ToBoolean(linha["loOutras_Isencoes"]);
            loProtocolo_SSL_Mail_Franchisado = linha["loProtocolo_SSL_Mail_Franchisado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loProtocolo_SSL_Mail_Franchisado"]);
            loRetencao = linha["loRetencao"] == DBNull.Value ? false : Convert.ToBoolean(linha["loRetencao"]);
            loTecDoc = linha["loTecDoc"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTecDoc"]);
            loWeb = linha["loWeb"] == DBNull.Value ? false : Convert.ToBoolean(linha["loWeb"]);
            // meObservacoes goes through the same ToString path as the te fields, so a NULL
            // observation and an empty one both arrive as an empty string.
            meObservacoes = linha["meObservacoes"] == DBNull.Value ? "" : linha["meObservacoes"].ToString();
            // Convert.ToDecimal keeps a decimal value exact, but it rounds a double value to at
            // most 15 significant digits, e.g. 0.1 arrives as 0.1m.
            moContrato_Previsto_Continuidade = linha["moContrato_Previsto_Continuidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Previsto_Continuidade"]);
            moContrato_Previsto_HelpDesk = linha["moContrato_Previsto_HelpDesk"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Previsto_HelpDesk"]);
            moContrato_Previsto_Interventivas = linha["moContrato_Previsto_Interventivas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Previsto_Interventivas"]);
            moContrato_Previsto_Programadas = linha["moContrato_Previsto_Programadas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Previsto_Programadas"]);
            moContrato_Proposto_Continuidade = linha["moContrato_Proposto_Continuidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Proposto_Continuidade"]);
            moContrato_Proposto_HelpDesk = linha["moContrato_Proposto_HelpDesk"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Proposto_HelpDesk"]);
            moContrato_Proposto_Interventivas = linha["moContrato_Proposto_Interventivas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Proposto_Interventivas"]);
            moContrato_Proposto_Programadas = linha["moContrato_Proposto_Programadas"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moContrato_Proposto_Programadas"]);
            moPortes_Valor = linha["moPortes_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPortes_Valor"]);
            moValor_Contrato = linha["moValor_Contrato"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor_Contrato"]);
            moValor_Contrato_Proposta = linha["moValor_Contrato_Proposta"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor_Contrato_Proposta"]);
            nuDesconto = linha["nuDesconto"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto"]);
            nuDesconto_Liquidacao = linha["nuDesconto_Liquidacao"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Liquidacao"]);
            nuMargem_Recebimentos = linha["nuMargem_Recebimentos"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuMargem_Recebimentos"]);
            nuPortes_Percentagem = linha["nuPortes_Percentagem"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuPortes_Percentagem"]);
            // For a te column holding a number or date, ToString uses the current culture, e.g. a
            // decimal 1.5 may read as 1,5.
            teCaminho_Imagem = linha["teCaminho_Imagem"] == DBNull.Value ? "" : linha["teCaminho_Imagem"].ToString();
            teCarta_Conducao = linha["teCarta_Conducao"] == DBNull.Value ? "" : linha["teCarta_Conducao"].ToString();
            teCategoria = linha["teCategoria"] == DBNull.Value ? "" : linha["teCategoria"].ToString();
            teChave_Mail_Franchisado = linha["teChave_Mail_Franchisado"] == DBNull.Value ? "" : linha["teChave_Mail_Franchisado"].ToString();
            teCodigo_QIV = linha["teCodigo_QIV"] == DBNull.Value ? "" : linha["teCodigo_QIV"].ToString();
            teConcelho = linha["teConcelho"] == DBNull.Value ? "" : linha["teConcelho"].ToString();
            teContacto = linha["teContacto"] == DBNull.Value ? "" : linha["teContacto"].ToString();
            // Leading zeros in a text column survive because the value is copied as text, but a
            // numeric column loses them, e.g. 0123 stored as a number reads back as 123.
            teContribuinte = linha["teContribuinte"] == DBNull.Value ? "" : linha["teContribuinte"].ToString();
            teDistrito = linha["teDistrito"] == DBNull.Value ? "" : linha["teDistrito"].ToString();
            teFax = linha["teFax"] == DBNull.Value ? "" : linha["teFax"].ToString();
            teImportacao = linha["teImportacao"] == DBNull.Value ? "" : linha["teImportacao"].ToString();
            teMail = linha["teMail"] == DBNull.Value ? "" : linha["teMail"].ToString();
            teMorada = linha["teMorada"] == DBNull.Value ? "" : linha["teMorada"].ToString();
            teNIB = linha["teNIB"] == DBNull.Value ? "" : linha["teNIB"].ToString();
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teNumero_Conta_Fornecedor = linha["teNumero_Conta_Fornecedor"] == DBNull.Value ? "" : linha["teNumero_Conta_Fornecedor"].ToString();
            teNumero_Identificacao = linha["teNumero_Identificacao"] == DBNull.Value ? "" : linha["teNumero_Identificacao"].ToString();
            tePais = linha["tePais"] == DBNull.Value ? "" : linha["tePais"].ToString();
            teSMS = linha["teSMS"] == DBNull.Value ? "" : linha["teSMS"].ToString();
            teSegundo_Nome = linha["teSegundo_Nome"] == DBNull.Value ? "" : linha["teSegundo_Nome"].ToString();
            teServidor_Mail_Franchisado = linha["teServidor_Mail_Franchisado"] == DBNull.Value ? "" : linha["teServidor_Mail_Franchisado"].ToString();
            teSexo = linha["teSexo"] == DBNull.Value ? "" : linha["teSexo"].ToString();
            teSite = linha["teSite"] == DBNull.Value ? "" : linha["teSite"].ToString();
            teTelefone = linha["teTelefone"] == DBNull.Value ? "" : linha["teTelefone"].ToString();
            teWeb_Email = linha["teWeb_Email"] == DBNull.Value ? "" : linha["teWeb_Email"].ToString();
            // teWeb_Senha is read like every other te column, as the column's text or an empty
            // string for NULL.
            teWeb_Senha = linha["teWeb_Senha"] == DBNull.Value ? "" : linha["teWeb_Senha"].ToString();
            // Total is the last column read; a NULL Total becomes 0, the same value the empty
            // constructor sets.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
