/*
 * Holds a document's type, number, date, quantity and price values, either as fixed defaults or
 * copied from a DataRow. The parameterless constructor sets zeros, "" and midnight 1980-01-01; the
 * row constructor converts each column directly, and every numeric field is kept as decimal.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class VendasDocMaisRecenteModel
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public decimal nuQuantidade { get; set; }
        public decimal moPreco_Medio { get; set; }
        public decimal moPreco_Unitario_Descontado { get; set; }
        public decimal moIva_Unitario_Valor { get; set; }
        public decimal moPreco_Unitario_Bruto { get; set; }
        public decimal nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public decimal moPreco_Total_Descontado { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Lets callers create an instance without a row; the date starts at midnight 1980-01-01
        /// rather than DateTime.MinValue.
        /// </summary>
        public VendasDocMaisRecenteModel()
        {
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            dhData_Emissao = DateTime.Parse("1980-01-01");
            nuQuantidade = 0;
            moPreco_Medio = 0;
            moPreco_Unitario_Descontado = 0;
            moIva_Unitario_Valor = 0;
            moPreco_Unitario_Bruto = 0;
            nuDesconto_Linha_Primeiro_Percentagem = 0;
            moPreco_Total_Descontado = 0;
        }

        /// <summary>
        /// Unlike the purchase counterpart, this constructor has no DBNull test, so a null date or
        /// number throws InvalidCastException from Convert; only the string column survives a null,
        /// becoming "".
        /// </summary>
        public VendasDocMaisRecenteModel(DataRow linha)
        {
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            // Convert.ToDateTime parses a string column with the current culture, so text written
            // in day/month order can come out as a different day under a month/day culture.
            dhData_Emissao = Convert.ToDateTime(linha["dhData_Emissao"]);
            nuQuantidade = Convert.ToDecimal(linha["nuQuantidade"]);
            moPreco_Medio = Convert.ToDecimal(linha["moPreco_Medio"]);
            moPreco_Unitario_Descontado = Convert.ToDecimal(linha["moPreco_Unitario_Descontado"]);
            moIva_Unitario_Valor = Convert.ToDecimal(linha["moIva_Unitario_Valor"]);
            moPreco_Unitario_Bruto = Convert.ToDecimal(linha["moPreco_Unitario_Bruto"]);
            nuDesconto_Linha_Primeiro_Percentagem = Convert.ToDecimal(linha["nuDesconto_Linha_Primeiro_Percentagem"]);
            moPreco_Total_Descontado = Convert.ToDecimal(linha["moPreco_Total_Descontado"]);
        }
        #endregion
    }
}
