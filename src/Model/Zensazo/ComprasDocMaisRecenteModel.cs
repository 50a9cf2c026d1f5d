/*
 * Maps one DataRow into document, date, quantity and price properties, defaulting each DBNull
 * column to "", 0 or 1980-01-01. Quantity and the percentage are stored as double while the other
 * amounts are decimal, so arithmetic mixing them needs an explicit cast.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasDocMaisRecenteModel
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData_Emissao { get; set; }
        /// <summary>
        /// Declared double here, while VendasDocMaisRecenteModel keeps the same column name as
        /// decimal, so copying between the two types needs a conversion.
        /// </summary>
        public double nuQuantidade { get; set; }
        public decimal moPreco_Medio { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public double nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        #endregion

        #region Construtores
        public ComprasDocMaisRecenteModel(DataRow linha)
        {
            teDocumento_Tipo = linha["teDocumento_Tipo"] == DBNull.Value ? "" : linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            dhData_Emissao = linha["dhData_Emissao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Emissao"]);
            nuQuantidade = linha["nuQuantidade"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuQuantidade"]);
            // A non-null value that is not numeric, such as text that does not parse, makes
            // Convert.ToDecimal throw instead of falling back to 0.
            moPreco_Medio = linha["moPreco_Medio"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Medio"]);
            moPreco_Unitario_Descontado = linha["moPreco_Unitario_Descontado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Descontado"]);
            moIva_Unitario_Valor = linha["moIva_Unitario_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moIva_Unitario_Valor"]);
            moPreco_Unitario_Bruto = linha["moPreco_Unitario_Bruto"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Unitario_Bruto"]);
            nuDesconto_Linha_Primeiro_Percentagem = linha["nuDesconto_Linha_Primeiro_Percentagem"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuDesconto_Linha_Primeiro_Percentagem"]);
            moPreco_Total_Descontado = linha["moPreco_Total_Descontado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Total_Descontado"]);
        }
        #endregion
    }
}
