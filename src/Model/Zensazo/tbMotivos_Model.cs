/*
 * Same code-and-description shape as the other small models: 0 and "" by default, or values taken
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMotivos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbMotivos_Model()
        {
            inCodigo = 0;
            teDescricao = "";
        }

        /// <summary>
        /// A missing column throws ArgumentException from the indexer, and a NULL inCodigo throws
        /// InvalidCastException.
        /// </summary>
        public tbMotivos_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
