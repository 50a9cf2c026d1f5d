/*
 * Holds a code, a description, an inMarca code, text fields, an estimated decimal value and a
 * Total integer, parsed directly from each column of a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Modelos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inMarca { get; set; }
        public string teCodigo_TORNEVAN { get; set; }
        public string teCatalogo { get; set; }
        public string teCilindrada { get; set; }
        public decimal moValor_Estimado { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Modelos_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            inMarca = 0;
            teCodigo_TORNEVAN = "";
            teCatalogo = "";
            teCilindrada = "";
            moValor_Estimado = 0;
            Total = 0;
        }

        /// <summary>
        /// No column is optional here: every name must exist in the table, and NULL in any numeric
        /// column throws FormatException.
        /// </summary>
        public tbViaturas_Modelos_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            inMarca = int.Parse(linha["inMarca"].ToString());
            teCodigo_TORNEVAN = linha["teCodigo_TORNEVAN"].ToString();
            teCatalogo = linha["teCatalogo"].ToString();
            teCilindrada = linha["teCilindrada"].ToString();
            // decimal.Parse reads back the text ToString produced under the same current culture,
            // so 12500.50 round-trips; a NULL becomes an empty string and fails.
            moValor_Estimado = decimal.Parse(linha["moValor_Estimado"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
