/*
 * Holds a total for a year and month, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class ClientesTotais_Model
    {
        #region Propriedades
        public int Ano { get; set; }
        public int Mes { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public ClientesTotais_Model(DataRow linha)
        {
            // Ano, Mes and Total are parsed from text, so none of them may be NULL; an empty value
            // throws FormatException.
            Ano = int.Parse(linha["Ano"].ToString());
            Mes = int.Parse(linha["Mes"].ToString());
            Total = decimal.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
