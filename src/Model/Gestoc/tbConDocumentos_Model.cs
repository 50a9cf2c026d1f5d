/*
 * Holds a text code and two int values, either defaulted to an empty string and 0 or copied from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbConDocumentos_Model
    {
        #region Propriedades
        public string teCodigo { get; set; }
        public int byNumero { get; set; }
        public int inNumerador { get; set; }
        #endregion

        #region Construtores
        public tbConDocumentos_Model()
        {
            teCodigo = "";
            byNumero = 0;
            inNumerador = 0;
        }

        public tbConDocumentos_Model(DataRow linha)
        {
            // A null in teCodigo still becomes an empty string, because DBNull.ToString returns
            // one. The two int columns are tested against DBNull first, because Convert.ToInt32
            // throws InvalidCastException on it.
            teCodigo = linha["teCodigo"].ToString();
            byNumero = linha["byNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byNumero"]);
            inNumerador = linha["inNumerador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumerador"]);
        }
        #endregion
    }
}
