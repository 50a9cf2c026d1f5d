/*
 * Carries one historical sales document line as settable properties without behaviour. Its
 * parameterless constructor starts every string empty, every number at 0, every flag false and
 * every date at one fixed date. It shares inDocumento_Numero, teDocumento_Tipo,
 * inCodigo_Alteracao, byFilial and byArmazem with the header model, but neither class references
 * the other, so matching lines to a header is left to the caller.
 */
using System;
using System.Data;

namespace Model.GestocHistorico
{
    public class tbVendas_LinhasHistorico_Model
    {
        #region Propriedades
        /// <summary>
        /// The by members are declared int, and nothing checks the range of what is stored in them.
        /// </summary>
        public int byArmazem { get; set; }
        public int byFilial { get; set; }
        public int byOperador { get; set; }
        public DateTime dhData { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhData_Hora { get; set; }
        public int inArtigo { get; set; }
        public int inCentro { get; set; }
        public int inCodigo { get; set; }
        public int inCodigo_Alteracao { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inEncomenda_Codigo { get; set; }
        public int inEncomenda_Numero { get; set; }
        public int inEntidade { get; set; }
        public int inGuia_Codigo { get; set; }
        public int inGuia_Numero { get; set; }
        public int inMotivo_Isencao { get; set; }
        /// <summary>
        /// inNumero_Linha starts at 0 like every other int, and nothing here makes it unique or
        /// ordered across the lines of one document.
        /// </summary>
        public int inNumero_Linha { get; set; }
        /// <summary>
        /// The lo flags are independent bools; for example, loGuia_Entrada and loGuia_Saida can
        /// both be true at once, since no setter checks them against each other.
        /// </summary>
        public bool loComprado { get; set; }
        public bool loDocumento_Entrada { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
        public bool loGenerico { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        public bool loIntegrado { get; set; }
        public bool loMovimentou_Stock { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loSeparados { get; set; }
        public bool loServico_Externo { get; set; }
        public bool loServico_Interno { get; set; }
        public bool loStock { get; set; }
        /// <summary>
        /// Each discount, Iva and price amount is held as a unit value and a total value, but
        /// neither is derived from the other or from nuQuantidade. With nuQuantidade 3 and
        /// moPreco_Unitario_Bruto 10, moPreco_Total_Bruto stays 0 until the caller sets it to 30.
        /// </summary>
        public decimal moDesconto_Comercial_Total_Valor { get; set; }
        public decimal moDesconto_Comercial_Unitario_Valor { get; set; }
        public decimal moDesconto_Linha_Total_Valor { get; set; }
        public decimal moDesconto_Linha_Unitario_Valor { get; set; }
        public decimal moDesconto_Total_Valor { get; set; }
        public decimal moDesconto_Unitario_Valor { get; set; }
        public decimal moIva_Total_Valor { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
        public decimal nuAltura { get; set; }
        /// <summary>
        /// Percentages are decimals with no stated scale, so nothing here says whether 10 or 0.10
        /// is meant. The Primeiro to Quinto line discount fields and nuDesconto_Linha_Percentagem
        /// are stored independently of each other.
        /// </summary>
        public decimal nuDesconto_Comercial_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quarto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Quinto_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Segundo_Percentagem { get; set; }
        public decimal nuDesconto_Linha_Terceiro_Percentagem { get; set; }
        public decimal nuDesconto_Percentagem { get; set; }
        public decimal nuIva_Taxa { get; set; }
        public decimal nuLargura { get; set; }
        /// <summary>
        /// nuQuantidade, nuAltura and nuLargura are decimal, so fractional quantities and sizes are
        /// kept exactly.
        /// </summary>
        public decimal nuQuantidade { get; set; }
        /// <summary>
        /// Text members are plain strings with no length limit set here.
        /// </summary>
        public string teArtigo_Codigo { get; set; }
        public string teComplementar_Marca { get; set; }
        public string teComplementar_Referencia { get; set; }
        public string teDescricao { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public string teGuia_Tipo { get; set; }
        public string tePosicao { get; set; }
        public string teProcesso { get; set; }
        public string teReferencia { get; set; }
        public string teReferencia_Fornecedor { get; set; }
        public string teUnidade { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The only constructor; it gives every property a starting value so a new line has no null
        /// members.
        /// </summary>
        public tbVendas_LinhasHistorico_Model()
        {
            byArmazem = 0;
            byFilial = 0;
            byOperador = 0;
            // The three date members each parse the same text, so dhData, dhData_Execucao and
            // dhData_Hora start equal at midnight with DateTimeKind.Unspecified.
            dhData = DateTime.Parse("1980-01-01");
            dhData_Execucao = DateTime.Parse("1980-01-01");
            dhData_Hora = DateTime.Parse("1980-01-01");
            inArtigo = 0;
            inCentro = 0;
            inCodigo = 0;
            inCodigo_Alteracao = 0;
            inDocumento_Numero = 0;
            inEncomenda_Codigo = 0;
            inEncomenda_Numero = 0;
            inEntidade = 0;
            inGuia_Codigo = 0;
            inGuia_Numero = 0;
            inMotivo_Isencao = 0;
            inNumero_Linha = 0;
            // Every flag begins false, matching the bool default.
            loComprado = false;
            loDocumento_Entrada = false;
            loDocumento_Saida = false;
            loEncomenda_Entrada = false;
            loEncomenda_Saida = false;
            loGenerico = false;
            loGuia_Entrada = false;
            loGuia_Saida = false;
            loIntegrado = false;
            loMovimentou_Stock = false;
            loNumero_Serie = false;
            loSeparados = false;
            loServico_Externo = false;
            loServico_Interno = false;
            loStock = false;
            // Money amounts start at 0m.
            moDesconto_Comercial_Total_Valor = 0;
            moDesconto_Comercial_Unitario_Valor = 0;
            moDesconto_Linha_Total_Valor = 0;
            moDesconto_Linha_Unitario_Valor = 0;
            moDesconto_Total_Valor = 0;
            moDesconto_Unitario_Valor = 0;
            moIva_Total_Valor = 0;
            moIva_Unitario_Valor = 0;
            moPreco_Total_Bruto = 0;
            moPreco_Total_Descontado = 0;
            moPreco_Total_Liquido = 0;
            moPreco_Unitario_Bruto = 0;
            moPreco_Unitario_Descontado = 0;
            moPreco_Unitario_Liquido = 0;
            nuAltura = 0;
            nuDesconto_Comercial_Percentagem = 0;
            nuDesconto_Linha_Percentagem = 0;
            nuDesconto_Linha_Primeiro_Percentagem = 0;
            nuDesconto_Linha_Quarto_Percentagem = 0;
            nuDesconto_Linha_Quinto_Percentagem = 0;
            nuDesconto_Linha_Segundo_Percentagem = 0;
            nuDesconto_Linha_Terceiro_Percentagem = 0;
            nuDesconto_Percentagem = 0;
            // nuIva_Taxa starts at 0, so any amount multiplied by it before assignment is 0.
            nuIva_Taxa = 0;
            nuLargura = 0;
            // nuQuantidade starts at 0, so quantity times unit price gives 0 until a quantity is
            // set.
            nuQuantidade = 0;
            teArtigo_Codigo = "";
            teComplementar_Marca = "";
            teComplementar_Referencia = "";
            teDescricao = "";
            teDocumento_Tipo = "";
            teEncomenda_Tipo = "";
            teGuia_Tipo = "";
            tePosicao = "";
            teProcesso = "";
            teReferencia = "";
            teReferencia_Fornecedor = "";
            // Every string here starts empty, so concatenating or comparing strings on a new line
            // never meets null.
            teUnidade = "";
        }
        #endregion
    }
}
