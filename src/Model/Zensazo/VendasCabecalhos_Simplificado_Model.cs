/*
 * Holds three values from a DataRow, with a parameterless constructor that starts them at 0 and
 * "".
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class VendasCabecalhos_Simplificado_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int byArmazem { get; set; }
        #endregion

        #region Construtores
        public VendasCabecalhos_Simplificado_Model()
        {
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            byArmazem = 0;
        }

        /// <summary>
        /// No DBNull check here: a null number makes Convert.ToInt32 throw InvalidCastException,
        /// while a null teDocumento_Tipo becomes "" because DBNull.ToString returns an empty
        /// string.
        /// </summary>
        public VendasCabecalhos_Simplificado_Model(DataRow linha)
        {
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            byArmazem = Convert.ToInt32(linha["byArmazem"]);
        }
        #endregion
    }
}
