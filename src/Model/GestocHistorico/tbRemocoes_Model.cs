/*
 * Holds one removal record as settable properties with no behaviour; the constructor gives each
 * member a non-null starting value, so a fresh instance can be read before any data is loaded.
 */
using System;
using System.Data;

namespace Model.GestocHistorico
{
    public class tbRemocoes_Model
    {
        #region Propriedades
        public DateTime dhData { get; set; }
        public string teDocumento_tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int byOperador { get; set; }
        public DateTime dhData_Documento { get; set; }
        public int inEntidade { get; set; }
        public decimal moTotal { get; set; }
        public bool loLiquidado { get; set; }
        #endregion

        #region Construtores
        public tbRemocoes_Model()
        {
            // Both date fields start at the same fixed date parsed from text, not at
            // DateTime.MinValue, and each gets its own parse of that text.
            dhData = DateTime.Parse("1980-01-01");
            teDocumento_tipo = "";
            inDocumento_Numero = 0;
            byOperador = 0;
            dhData_Documento = DateTime.Parse("1980-01-01");
            inEntidade = 0;
            moTotal = 0;
            loLiquidado = false;
        }
        #endregion
    }
}
