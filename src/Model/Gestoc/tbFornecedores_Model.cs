/*
 * Holds one record of this table: name, address, teContribuinte and contact fields, and payment
 * settings (five condition codes, discounts, currency, Iva exemption and reason). It also holds
 * zone, location, activity and classification codes, bank fields, three dates, flags and a Total
 * count. It is built either with fixed defaults or from a DataRow. The defaults are the same
 * values that the row constructor produces for null columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFornecedores_Model
    {
        #region Propriedades
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teContribuinte { get; set; }
        public string teTelefone { get; set; }
        public string teFax { get; set; }
        public string teMail { get; set; }
        public string teSite { get; set; }
        public string meObservacoes { get; set; }
        public string teContacto { get; set; }
        public int byPreco { get; set; }
        public bool loFim_Mes { get; set; }
        public bool loCondicoes_Pagamento { get; set; }
        public int byCondicao_Primeira { get; set; }
        public int byCondicao_Segunda { get; set; }
        public int byCondicao_Terceira { get; set; }
        public int byCondicao_Quarta { get; set; }
        public int byCondicao_Quinta { get; set; }
        public int inPrioridade { get; set; }
        public decimal nuDesconto { get; set; }
        public int byMoeda { get; set; }
        public bool loIva_Isento { get; set; }
        public DateTime dhData_Ultima_Entrada { get; set; }
        public int byZona { get; set; }
        public int bySubZona { get; set; }
        public int byExpedicao { get; set; }
        public string teCategoria { get; set; }
        public int inLocalidade { get; set; }
        public int inCodigo_Postal { get; set; }
        public int inActividade { get; set; }
        public DateTime dhData_Nascimento { get; set; }
        public string teSegundo_Nome { get; set; }
        public int byAmbito { get; set; }
        public decimal nuMargem_Recebimentos { get; set; }
        public decimal nuDesconto_Liquidacao { get; set; }
        public string teImportacao { get; set; }
        public string teNib { get; set; }
        public string tePais { get; set; }
        public string teMail_Pagamentos { get; set; }
        public string teBanco { get; set; }
        public bool loInactivo { get; set; }
        public int byMercado_Tipo { get; set; }
        public int inAvaliacao { get; set; }
        public int inContabilidade { get; set; }
        public string teSwift { get; set; }
        public int inMotivo_Isencao { get; set; }
        public int inRota { get; set; }
        public int inCodigo { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public bool loAlterado { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Text fields start as empty strings, codes and amounts at 0, flags at false, and the
        /// three dates at 1900-01-01. An object built this way matches one read from a row whose
        /// columns are all null.
        /// </summary>
        public tbFornecedores_Model()
        {
            teNome = "";
            teMorada = "";
            teContribuinte = "";
            teTelefone = "";
            teFax = "";
            teMail = "";
            teSite = "";
            meObservacoes = "";
            teContacto = "";
            byPreco = 0;
            loFim_Mes = false;
            loCondicoes_Pagamento = false;
            byCondicao_Primeira = 0;
            byCondicao_Segunda = 0;
            byCondicao_Terceira = 0;
            byCondicao_Quarta = 0;
            byCondicao_Quinta = 0;
            inPrioridade = 0;
            nuDesconto = 0;
            byMoeda = 0;
            loIva_Isento = false;
            dhData_Ultima_Entrada = new DateTime(1900, 1, 1);
            byZona = 0;
            bySubZona = 0;
            byExpedicao = 0;
            teCategoria = "";
            inLocalidade = 0;
            inCodigo_Postal = 0;
            inActividade = 0;
            dhData_Nascimento = new DateTime(1900, 1, 1);
            teSegundo_Nome = "";
            byAmbito = 0;
            nuMargem_Recebimentos = 0;
            nuDesconto_Liquidacao = 0;
            teImportacao = "";
            teNib = "";
            tePais = "";
            teMail_Pagamentos = "";
            teBanco = "";
            loInactivo = false;
            byMercado_Tipo = 0;
            inAvaliacao = 0;
            inContabilidade = 0;
            teSwift = "";
            inMotivo_Isencao = 0;
            inRota = 0;
            inCodigo = 0;
            dhData_Criacao = new DateTime(1900, 1, 1);
            loAlterado = false;
            Total = 0;
        }

        /// <summary>
        /// Reads fifty columns by name, Total included, so the source query must return every one
        /// of them. If any column is missing, the indexer throws ArgumentException partway through,
        /// and no object is returned.
        /// </summary>
        public tbFornecedores_Model(DataRow linha)
        {
            // Text columns are read with ToString, so a null becomes empty text and a non-text
            // column becomes its default string form. Nothing is trimmed or validated.
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teContribuinte = linha["teContribuinte"].ToString();
            teTelefone = linha["teTelefone"].ToString();
            teFax = linha["teFax"].ToString();
            teMail = linha["teMail"].ToString();
            teSite = linha["teSite"].ToString();
            meObservacoes = linha["meObservacoes"].ToString();
            teContacto = linha["teContacto"].ToString();
            // Integer codes read through Convert.ToInt32 throw OverflowException for values beyond
            // the int range. Fractional values are rounded half to even, so 4.5 gives 4.
            byPreco = linha["byPreco"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byPreco"]);
            loFim_Mes = linha["loFim_Mes"] == DBNull.Value ? false : Convert.ToBoolean(linha["loFim_Mes"]);
            loCondicoes_Pagamento = linha["loCondicoes_Pagamento"] == DBNull.Value ? false : Convert.ToBoolean(linha["loCondicoes_Pagamento"]);
            // The five condition codes are read independently. Nothing here requires them to be
            // filled in order, or to agree with loCondicoes_Pagamento or loFim_Mes.
            byCondicao_Primeira = linha["byCondicao_Primeira"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Primeira"]);
            byCondicao_Segunda = linha["byCondicao_Segunda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Segunda"]);
            byCondicao_Terceira = linha["byCondicao_Terceira"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Terceira"]);
            byCondicao_Quarta = linha["byCondicao_Quarta"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Quarta"]);
            byCondicao_Quinta = linha["byCondicao_Quinta"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCondicao_Quinta"]);
            inPrioridade = linha["inPrioridade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPrioridade"]);
            // nuDesconto and the other decimal columns keep full decimal precision. A null becomes
            // 0, which after construction looks the same as a stored zero.
            nuDesconto = linha["nuDesconto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto"]);
            byMoeda = linha["byMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byMoeda"]);
            loIva_Isento = linha["loIva_Isento"] == DBNull.Value ? false : Convert.ToBoolean(linha["loIva_Isento"]);
            // A null date becomes 1900-01-01, the same as the parameterless default. That one
            // value marks a missing date in all three date fields: dhData_Ultima_Entrada,
            // dhData_Nascimento and dhData_Criacao.
            dhData_Ultima_Entrada = linha["dhData_Ultima_Entrada"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Ultima_Entrada"]);
            byZona = linha["byZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byZona"]);
            bySubZona = linha["bySubZona"] == DBNull.Value ? 0 : Convert.ToInt32(linha["bySubZona"]);
            byExpedicao = linha["byExpedicao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byExpedicao"]);
            teCategoria = linha["teCategoria"].ToString();
            inLocalidade = linha["inLocalidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalidade"]);
            inCodigo_Postal = linha["inCodigo_Postal"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo_Postal"]);
            inActividade = linha["inActividade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inActividade"]);
            dhData_Nascimento = linha["dhData_Nascimento"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Nascimento"]);
            teSegundo_Nome = linha["teSegundo_Nome"].ToString();
            byAmbito = linha["byAmbito"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byAmbito"]);
            nuMargem_Recebimentos = linha["nuMargem_Recebimentos"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuMargem_Recebimentos"]);
            nuDesconto_Liquidacao = linha["nuDesconto_Liquidacao"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Liquidacao"]);
            teImportacao = linha["teImportacao"].ToString();
            // teNib and teSwift are strings, so ToString copies stored text exactly, leading zeros
            // and spacing included.
            teNib = linha["teNib"].ToString();
            tePais = linha["tePais"].ToString();
            teMail_Pagamentos = linha["teMail_Pagamentos"].ToString();
            teBanco = linha["teBanco"].ToString();
            // Convert.ToBoolean accepts a bool or bit column, or a number where any nonzero value
            // is true. A null gives false, so a missing value reads as active.
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            byMercado_Tipo = linha["byMercado_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byMercado_Tipo"]);
            inAvaliacao = linha["inAvaliacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAvaliacao"]);
            inContabilidade = linha["inContabilidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inContabilidade"]);
            teSwift = linha["teSwift"].ToString();
            inMotivo_Isencao = linha["inMotivo_Isencao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo_Isencao"]);
            inRota = linha["inRota"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inRota"]);
            // inCodigo is read like any other column. A null gives 0, the same as the
            // parameterless default.
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            dhData_Criacao = linha["dhData_Criacao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Criacao"]);
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            // Total is read from the row like any other column, so the query must supply it. A
            // null gives 0.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
