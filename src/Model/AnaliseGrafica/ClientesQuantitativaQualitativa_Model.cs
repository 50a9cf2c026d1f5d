/*
 * Holds a reference, a description and a decimal value read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class ClientesQuantitativaQualitativa_Model
    {
        #region Propriedades
        public string Referencia { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        #endregion

        #region Construtores
        public ClientesQuantitativaQualitativa_Model(DataRow linha)
        {
            Referencia = linha["Referencia"].ToString();
            Descricao = linha["Descricao"].ToString();
            // Valor goes through ToString and then decimal.Parse, both in the current culture; a
            // NULL value becomes an empty string, which throws FormatException.
            Valor = decimal.Parse(linha["Valor"].ToString());
        }
        #endregion
    }
}
