/*
 * Holds a text code and description copied from a DataRow; the key is a string, not an integer.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVidros_Tipos_Model
    {
        #region Propriedades
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbVidros_Tipos_Model()
        {
            teCodigo = "";
            teDescricao = "";
        }

        /// <summary>
        /// No parsing is involved, so NULL values become empty strings; only an absent column
        /// throws.
        /// </summary>
        public tbVidros_Tipos_Model(DataRow linha)
        {
            teCodigo = linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
