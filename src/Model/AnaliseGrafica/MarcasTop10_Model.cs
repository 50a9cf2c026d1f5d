/*
 * Holds a make's code, description and total, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class MarcasTop10_Model
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public MarcasTop10_Model(DataRow linha)
        {
            // Codigo and Total are parsed from their text form, so a NULL in either throws
            // FormatException; a NULL Descricao becomes an empty string.
            Codigo = int.Parse(linha["Codigo"].ToString());
            Descricao = linha["Descricao"].ToString();
            Total = decimal.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
