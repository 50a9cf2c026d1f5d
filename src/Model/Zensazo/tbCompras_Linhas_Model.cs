/*
 * Maps one DataRow onto a wide set of typed properties, or builds the same object with every
 * property at an empty fallback. The fallbacks are 0 for numbers, false for flags, an empty string
 * for text and midnight on 1900-01-01 for dates. The DataRow constructor reads one column per
 * property, named after it, and converts the value with the Convert class. Some text columns are
 * read with a plain ToString and no DBNull test, which still gives an empty string for NULL.
 * nmCalculaPrecos is the only property not read from the row; it keeps the false default either
 * way. No value is calculated from another.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    /// <summary>
    /// A mutable property bag with no methods. Prices, discounts and VAT amounts are stored exactly
    /// as supplied, and this class never works one out from the others.
    /// </summary>
    public class tbCompras_Linhas_Model
    {
        #region Propriedades
        /// <summary>
        /// Quantities, measures, rates and percentages are decimal, so a value such as 2.5 units or
        /// a rate of 23.00 is stored exactly.
        /// </summary>
        public decimal nuQuantidade { get; set; }
        public bool loDocumento_Entrada { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        public int inCodigo { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public decimal nuIva_Taxa { get; set; }
        public string teUnidade { get; set; }
        public decimal moIva_Total_Valor { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inEntidade { get; set; }
        /// <summary>
        /// The three DateTime properties fall back to midnight on 1900-01-01, not the 1980-01-01
        /// used by the cabecalhos model. Checks for an unset date must use the sentinel of the
        /// model they read.
        /// </summary>
        public DateTime dhData { get; set; }
        public int inArtigo { get; set; }
        public string teArtigo_Codigo { get; set; }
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
        public bool loServico_Interno { get; set; }
        public bool loServico_Externo { get; set; }
        public bool loSeparados { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loMovimentou_Stock { get; set; }
        public bool loIntegrado { get; set; }
        public bool loGenerico { get; set; }
        public decimal nuLargura { get; set; }
        public decimal nuAltura { get; set; }
        /// <summary>
        /// The five staged percentages and nuDesconto_Linha_Percentagem are independent stored
        /// values. Changing one stage does not update the aggregate or any unit or total discount
        /// value.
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
        public int inMotivo_Isencao { get; set; }
        /// <summary>
        /// Like the other price fields, this value is filled only from its own column or set by the
        /// caller. Nothing here derives it from the gross price and the discounts.
        /// </summary>
        public decimal moPreco_Unitario_Descontado { get; set; }
        public string teGuia_Tipo { get; set; }
        public int inGuia_Codigo { get; set; }
        public int inGuia_Numero { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public int inEncomenda_Codigo { get; set; }
        public int inEncomenda_Numero { get; set; }
        public string tePosicao { get; set; }
        public decimal moPreco_Medio { get; set; }
        public decimal moPreco_Unitario_Bruto_Com_Iva { get; set; }
        public decimal moPreco_Total_Descontado_Com_Iva { get; set; }
        public string teDescricao { get; set; }
        public string teReferencia { get; set; }
        /// <summary>
        /// This flag has no column read in the DataRow constructor, so a loaded object always
        /// starts with it false. Any caller that needs it true must set it after construction.
        /// </summary>
        public bool nmCalculaPrecos { get; set; }
        public int byVendas_Tipo { get; set; }
        public int inVenda_Numero { get; set; }
        public string teVenda_Tipo { get; set; }
        public int inNumero_Linha { get; set; }
        public int inViatura { get; set; }
        public string teComplementar_Serie { get; set; }
        public int byIntegracao_Tipo { get; set; }
        public int byPosto_Integrador { get; set; }
        public int inVendas_Codigo { get; set; }
        public bool loVendido { get; set; }
        public decimal moVenda_Preco { get; set; }
        public int inVenda_Cliente { get; set; }
        public int byVendedor { get; set; }
        public int inEquivalencia_Externa { get; set; }
        public bool loAcumulacao { get; set; }
        public decimal moPreco_Total_Descontado_Portes { get; set; }
        public int inVestuario { get; set; }
        public bool loPreco_Atualizado { get; set; }
        public decimal nuSeparados_Quantidade { get; set; }
        /// <summary>
        /// Code that fills or builds this model from a row needs one matching column per property
        /// here, except nmCalculaPrecos.
        /// </summary>
        public int inArtigo_Debitar { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Assigns the same values the DataRow constructor uses for NULL cells. A fresh object
        /// therefore matches a row whose cells are all NULL. A new property needs a line in both
        /// constructors to keep that match.
        /// </summary>
        public tbCompras_Linhas_Model()
        {
            nuQuantidade = 0;
            loDocumento_Entrada = false;
            loDocumento_Saida = false;
            loEncomenda_Entrada = false;
            loEncomenda_Saida = false;
            loGuia_Entrada = false;
            loGuia_Saida = false;
            inCodigo = 0;
            moPreco_Unitario_Bruto = 0;
            nuIva_Taxa = 0;
            teUnidade = "";
            moIva_Total_Valor = 0;
            moIva_Unitario_Valor = 0;
            moPreco_Total_Bruto = 0;
            moPreco_Total_Descontado = 0;
            moPreco_Total_Liquido = 0;
            moPreco_Unitario_Liquido = 0;
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            inEntidade = 0;
            // new DateTime(1900, 1, 1) builds the sentinel directly, at midnight with
            // DateTimeKind.Unspecified. It must stay equal to the value used in the DataRow
            // constructor.
            dhData = new DateTime(1900, 1, 1);
            inArtigo = 0;
            teArtigo_Codigo = "";
            byArmazem = 0;
            teComplementar_Referencia = "";
            teComplementar_Marca = "";
            loStock = false;
            byOperador = 0;
            dhData_Hora = new DateTime(1900, 1, 1);
            teProcesso = "";
            byFilial = 0;
            teReferencia_Fornecedor = "";
            dhData_Execucao = new DateTime(1900, 1, 1);
            loServico_Interno = false;
            loServico_Externo = false;
            loSeparados = false;
            loNumero_Serie = false;
            loMovimentou_Stock = false;
            loIntegrado = false;
            loGenerico = false;
            nuLargura = 0;
            nuAltura = 0;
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
            moPreco_Unitario_Descontado = 0;
            teGuia_Tipo = "";
            inGuia_Codigo = 0;
            inGuia_Numero = 0;
            teEncomenda_Tipo = "";
            inEncomenda_Codigo = 0;
            inEncomenda_Numero = 0;
            tePosicao = "";
            moPreco_Medio = 0;
            moPreco_Unitario_Bruto_Com_Iva = 0;
            moPreco_Total_Descontado_Com_Iva = 0;
            teDescricao = "";
            teReferencia = "";
            // This false is also the value a row-built object ends up with, since the other
            // constructor never assigns this property.
            nmCalculaPrecos = false;
            byVendas_Tipo = 0;
            inVenda_Numero = 0;
            teVenda_Tipo = "";
            inNumero_Linha = 0;
            inViatura = 0;
            teComplementar_Serie = "";
            byIntegracao_Tipo = 0;
            byPosto_Integrador = 0;
            inVendas_Codigo = 0;
            loVendido = false;
            moVenda_Preco = 0;
            inVenda_Cliente = 0;
            byVendedor = 0;
            inEquivalencia_Externa = 0;
            loAcumulacao = false;
            moPreco_Total_Descontado_Portes = 0;
            inVestuario = 0;
            loPreco_Atualizado = false;
            nuSeparados_Quantidade = 0;
            inArtigo_Debitar = 0;
        }

        /// <summary>
        /// Each column named below must exist in the row's table, or the DataRow indexer throws
        /// ArgumentException. A cell whose type Convert can't handle throws InvalidCastException or
        /// FormatException. In either case the constructor aborts without returning an object.
        /// Cells are read one after another in the order written, and most are looked up twice:
        /// once for the DBNull test and once for the conversion.
        /// </summary>
        public tbCompras_Linhas_Model(DataRow linha)
        {
            // The equality test is a reference comparison with the DBNull.Value singleton, which
            // every NULL cell holds. A NULL quantity gives 0m. A stored 12.500 keeps its trailing
            // scale as 12.500m.
            nuQuantidade = linha["nuQuantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuQuantidade"]);
            loDocumento_Entrada = linha["loDocumento_Entrada"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDocumento_Entrada"]);
            loDocumento_Saida = linha["loDocumento_Saida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loDocumento_Saida"]);
            loEncomenda_Entrada = linha["loEncomenda_Entrada"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEncomenda_Entrada"]);
            loEncomenda_Saida = linha["loEncomenda_Saida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEncomenda_Saida"]);
            loGuia_Entrada = linha["loGuia_Entrada"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGuia_Entrada"]);
            loGuia_Saida = linha["loGuia_Saida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGuia_Saida"]);
            // Convert.ToInt32 rounds a fractional cell to the nearest even whole number, so 7.5
            // gives 8 and 6.5 gives 6. A value beyond the int range throws OverflowException.
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            moPreco_Unitario_Bruto = linha["moPreco_Unitario_Bruto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Bruto"]);
            // A decimal cell is kept exactly. A double cell goes through Convert.ToDecimal, which
            // can round it, and a NaN or infinite double throws OverflowException.
            nuIva_Taxa = linha["nuIva_Taxa"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuIva_Taxa"]);
            // Text columns read with plain ToString need no DBNull test, because
            // DBNull.Value.ToString() returns an empty string. A NULL unit therefore still gives
            // "", just like the guarded form.
            teUnidade = linha["teUnidade"].ToString();
            moIva_Total_Valor = linha["moIva_Total_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moIva_Total_Valor"]);
            moIva_Unitario_Valor = linha["moIva_Unitario_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moIva_Unitario_Valor"]);
            moPreco_Total_Bruto = linha["moPreco_Total_Bruto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Bruto"]);
            moPreco_Total_Descontado = linha["moPreco_Total_Descontado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Descontado"]);
            moPreco_Total_Liquido = linha["moPreco_Total_Liquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Liquido"]);
            moPreco_Unitario_Liquido = linha["moPreco_Unitario_Liquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Liquido"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            inEntidade = linha["inEntidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntidade"]);
            // A DateTime cell passes through Convert.ToDateTime unchanged. A string cell is parsed
            // with the current culture and throws FormatException if its layout doesn't match.
            dhData = linha["dhData"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData"]);
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            teArtigo_Codigo = linha["teArtigo_Codigo"].ToString();
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            teComplementar_Referencia = linha["teComplementar_Referencia"].ToString();
            teComplementar_Marca = linha["teComplementar_Marca"].ToString();
            // Numeric cells become true when non-zero, so 1 or -1 give true and 0 gives false.
            // String cells must read "True" or "False", ignoring case.
            loStock = linha["loStock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loStock"]);
            byOperador = linha["byOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador"]);
            dhData_Hora = linha["dhData_Hora"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Hora"]);
            teProcesso = linha["teProcesso"].ToString();
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            teReferencia_Fornecedor = linha["teReferencia_Fornecedor"].ToString();
            dhData_Execucao = linha["dhData_Execucao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Execucao"]);
            loServico_Interno = linha["loServico_Interno"] == DBNull.Value ? false : Convert.ToBoolean(linha["loServico_Interno"]);
            loServico_Externo = linha["loServico_Externo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loServico_Externo"]);
            loSeparados = linha["loSeparados"] == DBNull.Value ? false : Convert.ToBoolean(linha["loSeparados"]);
            loNumero_Serie = linha["loNumero_Serie"] == DBNull.Value ? false : Convert.ToBoolean(linha["loNumero_Serie"]);
            loMovimentou_Stock = linha["loMovimentou_Stock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loMovimentou_Stock"]);
            loIntegrado = linha["loIntegrado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loIntegrado"]);
            loGenerico = linha["loGenerico"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGenerico"]);
            nuLargura = linha["nuLargura"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuLargura"]);
            nuAltura = linha["nuAltura"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuAltura"]);
            // The five staged percentages are read separately from nuDesconto_Linha_Percentagem
            // below. A row can hold stages that don't add up to the aggregate, and the object
            // keeps both unchanged.
            nuDesconto_Linha_Primeiro_Percentagem = linha["nuDesconto_Linha_Primeiro_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Primeiro_Percentagem"]);
            nuDesconto_Linha_Segundo_Percentagem = linha["nuDesconto_Linha_Segundo_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Segundo_Percentagem"]);
            nuDesconto_Linha_Terceiro_Percentagem = linha["nuDesconto_Linha_Terceiro_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Terceiro_Percentagem"]);
            nuDesconto_Linha_Quarto_Percentagem = linha["nuDesconto_Linha_Quarto_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Quarto_Percentagem"]);
            nuDesconto_Linha_Quinto_Percentagem = linha["nuDesconto_Linha_Quinto_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Quinto_Percentagem"]);
            nuDesconto_Linha_Percentagem = linha["nuDesconto_Linha_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Linha_Percentagem"]);
            moDesconto_Linha_Unitario_Valor = linha["moDesconto_Linha_Unitario_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Linha_Unitario_Valor"]);
            moDesconto_Linha_Total_Valor = linha["moDesconto_Linha_Total_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Linha_Total_Valor"]);
            nuDesconto_Comercial_Percentagem = linha["nuDesconto_Comercial_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Comercial_Percentagem"]);
            moDesconto_Comercial_Unitario_Valor = linha["moDesconto_Comercial_Unitario_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Comercial_Unitario_Valor"]);
            moDesconto_Comercial_Total_Valor = linha["moDesconto_Comercial_Total_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Comercial_Total_Valor"]);
            moDesconto_Unitario_Valor = linha["moDesconto_Unitario_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Unitario_Valor"]);
            moDesconto_Total_Valor = linha["moDesconto_Total_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moDesconto_Total_Valor"]);
            nuDesconto_Percentagem = linha["nuDesconto_Percentagem"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuDesconto_Percentagem"]);
            inMotivo_Isencao = linha["inMotivo_Isencao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMotivo_Isencao"]);
            moPreco_Unitario_Descontado = linha["moPreco_Unitario_Descontado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Descontado"]);
            // These type and position strings come through ToString unchecked. A non-string column
            // type would produce its culture-formatted text form here.
            teGuia_Tipo = linha["teGuia_Tipo"].ToString();
            inGuia_Codigo = linha["inGuia_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGuia_Codigo"]);
            inGuia_Numero = linha["inGuia_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGuia_Numero"]);
            teEncomenda_Tipo = linha["teEncomenda_Tipo"].ToString();
            inEncomenda_Codigo = linha["inEncomenda_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEncomenda_Codigo"]);
            inEncomenda_Numero = linha["inEncomenda_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEncomenda_Numero"]);
            tePosicao = linha["tePosicao"].ToString();
            moPreco_Medio = linha["moPreco_Medio"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Medio"]);
            moPreco_Unitario_Bruto_Com_Iva = linha["moPreco_Unitario_Bruto_Com_Iva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Bruto_Com_Iva"]);
            moPreco_Total_Descontado_Com_Iva = linha["moPreco_Total_Descontado_Com_Iva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Descontado_Com_Iva"]);
            teDescricao = linha["teDescricao"].ToString();
            // nmCalculaPrecos would sit between teReferencia and byVendas_Tipo in declaration
            // order, but no column is read for it. The row-built object keeps it false.
            teReferencia = linha["teReferencia"].ToString();
            byVendas_Tipo = linha["byVendas_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byVendas_Tipo"]);
            inVenda_Numero = linha["inVenda_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inVenda_Numero"]);
            teVenda_Tipo = linha["teVenda_Tipo"].ToString();
            inNumero_Linha = linha["inNumero_Linha"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero_Linha"]);
            inViatura = linha["inViatura"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inViatura"]);
            teComplementar_Serie = linha["teComplementar_Serie"].ToString();
            // Identifier columns are taken as whole numbers in the same way. A NULL cell gives 0,
            // so 0 also stands for "no reference" once loaded.
            byIntegracao_Tipo = linha["byIntegracao_Tipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byIntegracao_Tipo"]);
            byPosto_Integrador = linha["byPosto_Integrador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byPosto_Integrador"]);
            inVendas_Codigo = linha["inVendas_Codigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inVendas_Codigo"]);
            loVendido = linha["loVendido"] == DBNull.Value ? false : Convert.ToBoolean(linha["loVendido"]);
            moVenda_Preco = linha["moVenda_Preco"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moVenda_Preco"]);
            inVenda_Cliente = linha["inVenda_Cliente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inVenda_Cliente"]);
            byVendedor = linha["byVendedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byVendedor"]);
            inEquivalencia_Externa = linha["inEquivalencia_Externa"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEquivalencia_Externa"]);
            loAcumulacao = linha["loAcumulacao"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAcumulacao"]);
            moPreco_Total_Descontado_Portes = linha["moPreco_Total_Descontado_Portes"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Descontado_Portes"]);
            inVestuario = linha["inVestuario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inVestuario"]);
            loPreco_Atualizado = linha["loPreco_Atualizado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loPreco_Atualizado"]);
            nuSeparados_Quantidade = linha["nuSeparados_Quantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuSeparados_Quantidade"]);
            // The last column read. Reading stops here, and each property except nmCalculaPrecos
            // has now been assigned from a cell or its fallback.
            inArtigo_Debitar = linha["inArtigo_Debitar"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Debitar"]);
        }
        #endregion
    }
}
