/*
 * Copies one DataRow with the columns teCabTipo, inCabNumero, inLinha, teDocTipo, inDocNumero and
 * moValor into typed properties. NULL numbers become 0 and NULL text becomes an empty string, so a
 * stored 0 and a NULL look the same.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliLinhas_Model
    {
        #region Propriedades
        public string teCabTipo { get; set; }
        public int inCabNumero { get; set; }
        public int inLinha { get; set; }
        public string teDocTipo { get; set; }
        public int inDocNumero { get; set; }
        public decimal moValor { get; set; }
        #endregion

        #region Construtores
        public tbCCCliLinhas_Model(DataRow linha)
        {
            teCabTipo = linha["teCabTipo"] == DBNull.Value ? "" : linha["teCabTipo"].ToString();
            // For a non-integer value, Convert.ToInt32 rounds half to even, e.g. 2.5 to 2, and it
            // throws OverflowException outside the Int32 range.
            inCabNumero = linha["inCabNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCabNumero"]);
            inLinha = linha["inLinha"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLinha"]);
            teDocTipo = linha["teDocTipo"] == DBNull.Value ? "" : linha["teDocTipo"].ToString();
            inDocNumero = linha["inDocNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocNumero"]);
            moValor = linha["moValor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor"]);
        }
        #endregion
    }
}
