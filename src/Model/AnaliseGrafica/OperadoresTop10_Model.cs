/*
 * Holds an operator's code, name and total, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class OperadoresTop10_Model
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public OperadoresTop10_Model(DataRow linha)
        {
            // Codigo and Total are parsed from their ToString output in the current culture; a
            // NULL column gives empty text, which throws FormatException.
            Codigo = int.Parse(linha["Codigo"].ToString());
            Nome = linha["Nome"].ToString();
            Total = decimal.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
