/*
 * Holds a code, a description, two further text values and a Total integer, filled from defaults
 * or straight from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Marcas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCodigo_TORNEVAN { get; set; }
        public string teCatalogo { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Marcas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teCodigo_TORNEVAN = "";
            teCatalogo = "";
            Total = 0;
        }

        /// <summary>
        /// Every column, Total included, must be in the row's table; a query that omits Total
        /// throws ArgumentException, and a NULL Total throws FormatException from int.Parse.
        /// </summary>
        public tbViaturas_Marcas_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            teCodigo_TORNEVAN = linha["teCodigo_TORNEVAN"].ToString();
            teCatalogo = linha["teCatalogo"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
