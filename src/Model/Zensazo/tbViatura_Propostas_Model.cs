/*
 * Carries one row of integer codes, money amounts, texts, dates and flags as flat properties, for
 * code that reads query results into objects. The parameterless constructor sets every property to
 * 0, false, an empty string or 1 January 1980. The DataRow constructor runs it first, then copies
 * each column whose name matches a property and whose value is not DBNull. Because each column is
 * checked on its own, a query may select any subset of them and the others keep those defaults.
 * Nothing here validates values, computes totals or relates one field to another.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViatura_Propostas_Model
    {
        #region Propriedades
        /// <summary>
        /// The document number and type are read separately; with neither column present both stay
        /// 0 and empty, which is also what a fresh instance holds.
        /// </summary>
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        /// <summary>
        /// Read with Convert.ToInt32 like the other integers, so a tinyint or smallint column
        /// widens to int without loss.
        /// </summary>
        public int byTipo { get; set; }
        /// <summary>
        /// inEstado and inArtigo are plain integer codes; the model does not look up or check the
        /// rows they point to.
        /// </summary>
        public int inEstado { get; set; }
        public int inArtigo { get; set; }
        public string teDesignacao { get; set; }
        public string teCaminhoImagem { get; set; }
        /// <summary>
        /// The three proposal codes are independent integers; 0 is both the default and a possible
        /// stored value, so callers cannot tell an absent column from a zero.
        /// </summary>
        public int inMarcaProposta { get; set; }
        public int inModeloProposta { get; set; }
        public int inSerieProposta { get; set; }
        /// <summary>
        /// Amounts and their discounts are kept as separate decimals and no net value is derived; a
        /// value of 20000 with a 1500 discount stays as those two numbers, and the caller subtracts
        /// if it needs 18500.
        /// </summary>
        public decimal moValorProposta { get; set; }
        public decimal moDescontoProposta { get; set; }
        public decimal moValorDocumentacao { get; set; }
        public decimal moDescontoDocumentacao { get; set; }
        /// <summary>
        /// teMatriculaRetoma, teQuilometrosRetoma and teCorRetoma are text, so a kilometre figure
        /// is not parsed or range-checked and keeps whatever format the column returns.
        /// </summary>
        public string teMatriculaRetoma { get; set; }
        public string teQuilometrosRetoma { get; set; }
        public string teCorRetoma { get; set; }
        public string teObservacoesRetoma { get; set; }
        /// <summary>
        /// Integer Retoma codes; the text fields teMarcaRetoma, teModeloRetoma and teSerieRetoma
        /// further down are filled from their own columns, and nothing keeps the two sets in
        /// agreement.
        /// </summary>
        public int inMarcaRetoma { get; set; }
        public int inModeloRetoma { get; set; }
        public int inSerieRetoma { get; set; }
        public decimal moValorRetoma { get; set; }
        public decimal moDescontoRetoma { get; set; }
        /// <summary>
        /// Both dates start at 1 January 1980 rather than DateTime.MinValue, so a date never
        /// supplied by the row shows up as that fixed day.
        /// </summary>
        public DateTime dhData_MatriculaRetoma { get; set; }
        public DateTime dhData_Contacto { get; set; }
        public string teCor_Viatura_Proposta { get; set; }
        public string teObservacoesCliente { get; set; }
        /// <summary>
        /// Held as decimal for exact money arithmetic; Convert.ToDecimal in the row constructor
        /// also accepts float or integer columns.
        /// </summary>
        public decimal moValorISV { get; set; }
        public string teCilindrada { get; set; }
        public int inFinanceira { get; set; }
        /// <summary>
        /// loIUC and moValorIUC come from separate columns; the amount is not cleared when the flag
        /// is false.
        /// </summary>
        public bool loIUC { get; set; }
        public bool loSegunda_Chave { get; set; }
        public bool loLivro_Revisoes { get; set; }
        public bool loManuais { get; set; }
        public bool loVendida { get; set; }
        public string teFatura_SMG { get; set; }
        public string teNumero_Contrato_Credito { get; set; }
        public string teGarantia_Fabrica { get; set; }
        public string teCodigo_Chave { get; set; }
        public decimal moValorIUC { get; set; }
        public string teMarcaRetoma { get; set; }
        public string teModeloRetoma { get; set; }
        public string teSerieRetoma { get; set; }
        /// <summary>
        /// Taken from a Total column when the query returns one; the model never sums or counts
        /// anything itself, so without that column it stays 0.
        /// </summary>
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Gives every property a non-null value, so string properties can be used without null
        /// checks on a fresh instance.
        /// </summary>
        public tbViatura_Propostas_Model()
        {
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            byTipo = 0;
            inEstado = 0;
            inArtigo = 0;
            teDesignacao = "";
            teCaminhoImagem = "";
            inMarcaProposta = 0;
            inModeloProposta = 0;
            inSerieProposta = 0;
            moValorProposta = 0;
            moDescontoProposta = 0;
            moValorDocumentacao = 0;
            moDescontoDocumentacao = 0;
            teMatriculaRetoma = "";
            teQuilometrosRetoma = "";
            teCorRetoma = "";
            teObservacoesRetoma = "";
            inMarcaRetoma = 0;
            inModeloRetoma = 0;
            inSerieRetoma = 0;
            moValorRetoma = 0;
            moDescontoRetoma = 0;
            // The same fixed date is used for dhData_Contacto below; code testing for an unset
            // date must compare against this value.
            dhData_MatriculaRetoma = DateTime.Parse("1980-01-01");
            dhData_Contacto = DateTime.Parse("1980-01-01");
            teCor_Viatura_Proposta = "";
            teObservacoesCliente = "";
            moValorISV = 0;
            teCilindrada = "";
            inFinanceira = 0;
            loIUC = false;
            loSegunda_Chave = false;
            loLivro_Revisoes = false;
            loManuais = false;
            loVendida = false;
            teFatura_SMG = "";
            teNumero_Contrato_Credito = "";
            teGarantia_Fabrica = "";
            teCodigo_Chave = "";
            moValorIUC = 0;
            teMarcaRetoma = "";
            teModeloRetoma = "";
            teSerieRetoma = "";
            Total = 0;
        }

        /// <summary>
        /// Runs this() first so every property has its default, then for each column checks both
        /// that the table schema has it (Columns.Contains) and that this row's value is not DBNull;
        /// only then is the default replaced. Without the schema check, the indexer would throw
        /// ArgumentException for a column the query did not select.
        /// </summary>
        public tbViatura_Propostas_Model(DataRow linha) : this()
        {
            // Convert.ToInt32 rounds decimal or double values to the nearest even integer (2.5
            // gives 2, 3.5 gives 4) and throws OverflowException for values outside the int range.
            if (linha.Table.Columns.Contains("inDocumento_Numero") && linha["inDocumento_Numero"] != DBNull.Value) inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            // For text columns ToString returns the stored string unchanged; other column types
            // are rendered using the current culture.
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            if (linha.Table.Columns.Contains("byTipo") && linha["byTipo"] != DBNull.Value) byTipo = Convert.ToInt32(linha["byTipo"]);
            if (linha.Table.Columns.Contains("inEstado") && linha["inEstado"] != DBNull.Value) inEstado = Convert.ToInt32(linha["inEstado"]);
            if (linha.Table.Columns.Contains("inArtigo") && linha["inArtigo"] != DBNull.Value) inArtigo = Convert.ToInt32(linha["inArtigo"]);
            if (linha.Table.Columns.Contains("teDesignacao") && linha["teDesignacao"] != DBNull.Value) teDesignacao = linha["teDesignacao"].ToString();
            if (linha.Table.Columns.Contains("teCaminhoImagem") && linha["teCaminhoImagem"] != DBNull.Value) teCaminhoImagem = linha["teCaminhoImagem"].ToString();
            if (linha.Table.Columns.Contains("inMarcaProposta") && linha["inMarcaProposta"] != DBNull.Value) inMarcaProposta = Convert.ToInt32(linha["inMarcaProposta"]);
            if (linha.Table.Columns.Contains("inModeloProposta") && linha["inModeloProposta"] != DBNull.Value) inModeloProposta = Convert.ToInt32(linha["inModeloProposta"]);
            if (linha.Table.Columns.Contains("inSerieProposta") && linha["inSerieProposta"] != DBNull.Value) inSerieProposta = Convert.ToInt32(linha["inSerieProposta"]);
            // Convert.ToDecimal keeps a money or decimal column exactly; a float column is
            // converted to the nearest decimal.
            if (linha.Table.Columns.Contains("moValorProposta") && linha["moValorProposta"] != DBNull.Value) moValorProposta = Convert.ToDecimal(linha["moValorProposta"]);
            if (linha.Table.Columns.Contains("moDescontoProposta") && linha["moDescontoProposta"] != DBNull.Value) moDescontoProposta = Convert.ToDecimal(linha["moDescontoProposta"]);
            if (linha.Table.Columns.Contains("moValorDocumentacao") && linha["moValorDocumentacao"] != DBNull.Value) moValorDocumentacao = Convert.ToDecimal(linha["moValorDocumentacao"]);
            if (linha.Table.Columns.Contains("moDescontoDocumentacao") && linha["moDescontoDocumentacao"] != DBNull.Value) moDescontoDocumentacao = Convert.ToDecimal(linha["moDescontoDocumentacao"]);
            if (linha.Table.Columns.Contains("teMatriculaRetoma") && linha["teMatriculaRetoma"] != DBNull.Value) teMatriculaRetoma = linha["teMatriculaRetoma"].ToString();
            if (linha.Table.Columns.Contains("teQuilometrosRetoma") && linha["teQuilometrosRetoma"] != DBNull.Value) teQuilometrosRetoma = linha["teQuilometrosRetoma"].ToString();
            if (linha.Table.Columns.Contains("teCorRetoma") && linha["teCorRetoma"] != DBNull.Value) teCorRetoma = linha["teCorRetoma"].ToString();
            if (linha.Table.Columns.Contains("teObservacoesRetoma") && linha["teObservacoesRetoma"] != DBNull.Value) teObservacoesRetoma = linha["teObservacoesRetoma"].ToString();
            if (linha.Table.Columns.Contains("inMarcaRetoma") && linha["inMarcaRetoma"] != DBNull.Value) inMarcaRetoma = Convert.ToInt32(linha["inMarcaRetoma"]);
            if (linha.Table.Columns.Contains("inModeloRetoma") && linha["inModeloRetoma"] != DBNull.Value) inModeloRetoma = Convert.ToInt32(linha["inModeloRetoma"]);
            if (linha.Table.Columns.Contains("inSerieRetoma") && linha["inSerieRetoma"] != DBNull.Value) inSerieRetoma = Convert.ToInt32(linha["inSerieRetoma"]);
            if (linha.Table.Columns.Contains("moValorRetoma") && linha["moValorRetoma"] != DBNull.Value) moValorRetoma = Convert.ToDecimal(linha["moValorRetoma"]);
            if (linha.Table.Columns.Contains("moDescontoRetoma") && linha["moDescontoRetoma"] != DBNull.Value) moDescontoRetoma = Convert.ToDecimal(linha["moDescontoRetoma"]);
            // Convert.ToDateTime returns a datetime column as is; a string column would be parsed
            // using the current culture.
            if (linha.Table.Columns.Contains("dhData_MatriculaRetoma") && linha["dhData_MatriculaRetoma"] != DBNull.Value) dhData_MatriculaRetoma = Convert.ToDateTime(linha["dhData_MatriculaRetoma"]);
            if (linha.Table.Columns.Contains("dhData_Contacto") && linha["dhData_Contacto"] != DBNull.Value) dhData_Contacto = Convert.ToDateTime(linha["dhData_Contacto"]);
            if (linha.Table.Columns.Contains("teCor_Viatura_Proposta") && linha["teCor_Viatura_Proposta"] != DBNull.Value) teCor_Viatura_Proposta = linha["teCor_Viatura_Proposta"].ToString();
            if (linha.Table.Columns.Contains("teObservacoesCliente") && linha["teObservacoesCliente"] != DBNull.Value) teObservacoesCliente = linha["teObservacoesCliente"].ToString();
            if (linha.Table.Columns.Contains("moValorISV") && linha["moValorISV"] != DBNull.Value) moValorISV = Convert.ToDecimal(linha["moValorISV"]);
            if (linha.Table.Columns.Contains("teCilindrada") && linha["teCilindrada"] != DBNull.Value) teCilindrada = linha["teCilindrada"].ToString();
            if (linha.Table.Columns.Contains("inFinanceira") && linha["inFinanceira"] != DBNull.Value) inFinanceira = Convert.ToInt32(linha["inFinanceira"]);
            // Convert.ToBoolean maps a bit column 1 to true and 0 to false; a text column must
            // read True or False or it throws FormatException.
            if (linha.Table.Columns.Contains("loIUC") && linha["loIUC"] != DBNull.Value) loIUC = Convert.ToBoolean(linha["loIUC"]);
            if (linha.Table.Columns.Contains("loSegunda_Chave") && linha["loSegunda_Chave"] != DBNull.Value) loSegunda_Chave = Convert.ToBoolean(linha["loSegunda_Chave"]);
            if (linha.Table.Columns.Contains("loLivro_Revisoes") && linha["loLivro_Revisoes"] != DBNull.Value) loLivro_Revisoes = Convert.ToBoolean(linha["loLivro_Revisoes"]);
            if (linha.Table.Columns.Contains("loManuais") && linha["loManuais"] != DBNull.Value) loManuais = Convert.ToBoolean(linha["loManuais"]);
            if (linha.Table.Columns.Contains("loVendida") && linha["loVendida"] != DBNull.Value) loVendida = Convert.ToBoolean(linha["loVendida"]);
            if (linha.Table.Columns.Contains("teFatura_SMG") && linha["teFatura_SMG"] != DBNull.Value) teFatura_SMG = linha["teFatura_SMG"].ToString();
            if (linha.Table.Columns.Contains("teNumero_Contrato_Credito") && linha["teNumero_Contrato_Credito"] != DBNull.Value) teNumero_Contrato_Credito = linha["teNumero_Contrato_Credito"].ToString();
            if (linha.Table.Columns.Contains("teGarantia_Fabrica") && linha["teGarantia_Fabrica"] != DBNull.Value) teGarantia_Fabrica = linha["teGarantia_Fabrica"].ToString();
            if (linha.Table.Columns.Contains("teCodigo_Chave") && linha["teCodigo_Chave"] != DBNull.Value) teCodigo_Chave = linha["teCodigo_Chave"].ToString();
            if (linha.Table.Columns.Contains("moValorIUC") && linha["moValorIUC"] != DBNull.Value) moValorIUC = Convert.ToDecimal(linha["moValorIUC"]);
            if (linha.Table.Columns.Contains("teMarcaRetoma") && linha["teMarcaRetoma"] != DBNull.Value) teMarcaRetoma = linha["teMarcaRetoma"].ToString();
            if (linha.Table.Columns.Contains("teModeloRetoma") && linha["teModeloRetoma"] != DBNull.Value) teModeloRetoma = linha["teModeloRetoma"].ToString();
            if (linha.Table.Columns.Contains("teSerieRetoma") && linha["teSerieRetoma"] != DBNull.Value) teSerieRetoma = linha["teSerieRetoma"].ToString();
            if (linha.Table.Columns.Contains("Total") && linha["Total"] != DBNull.Value) Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
