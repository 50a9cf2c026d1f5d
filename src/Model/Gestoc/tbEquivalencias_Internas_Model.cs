/*
 * Holds a pair of integer codes, inArtigo and inComponente, built either with both set to zero or
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbEquivalencias_Internas_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int inComponente { get; set; }
        #endregion

        #region Construtores
        public tbEquivalencias_Internas_Model()
        {
            inArtigo = 0;
            inComponente = 0;
        }

        /// <summary>
        /// Both columns must exist in the row's table. A database null in either one becomes 0, the
        /// same value the empty constructor gives.
        /// </summary>
        public tbEquivalencias_Internas_Model(DataRow linha)
        {
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            inComponente = linha["inComponente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inComponente"]);
        }
        #endregion
    }
}
