/*
 * Holds one fuel entry for a vehicle registration (operator, place, litres, price per litre and
 * date) plus a Total, filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebViaturas_Combustivel_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        public int byOperador { get; set; }
        public string teLocal { get; set; }
        /// <summary>
        /// Litres and price per litre are kept as separate decimals, and no cost is derived from
        /// them here.
        /// </summary>
        public decimal moLitros { get; set; }
        public decimal moPreco_Litro { get; set; }
        public DateTime dhData { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbWebViaturas_Combustivel_Model()
        {
            inCodigo = 0;
            teMatricula = "";
            byOperador = 0;
            teLocal = "";
            moLitros = 0;
            moPreco_Litro = 0;
            dhData = DateTime.Parse("1980-01-01");
            Total = 0;
        }

        public tbWebViaturas_Combustivel_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            // byOperador is parsed from text into an int, so any integer-typed column works as
            // long as it is non-null.
            byOperador = int.Parse(linha["byOperador"].ToString());
            teLocal = linha["teLocal"].ToString();
            // Decimals round-trip through current-culture text, so 45.30 litres stays 45.30 with
            // its scale kept. A DBNull in either column throws FormatException.
            moLitros = decimal.Parse(linha["moLitros"].ToString());
            moPreco_Litro = decimal.Parse(linha["moPreco_Litro"].ToString());
            dhData = DateTime.Parse(linha["dhData"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
