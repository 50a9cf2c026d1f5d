/*
 * Builds a three-field object from a DataRow, storing 0 or "" when a column is DBNull.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasCabecalhos_Simplificado_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int byArmazem { get; set; }
        #endregion

        #region Construtores
        public ComprasCabecalhos_Simplificado_Model(DataRow linha)
        {
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"] == DBNull.Value ? "" : linha["teDocumento_Tipo"].ToString();
            // Convert.ToInt32 accepts any numeric column type; a fractional value rounds half to
            // even, so 2.5 gives 2 and 3.5 gives 4.
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
        }
        #endregion
    }
}
