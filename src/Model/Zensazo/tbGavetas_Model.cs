/*
 * Holds a row with a code, a description and an inFilial number, built empty with 0 and "" or from
 * a DataRow that has all three columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbGavetas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inFilial { get; set; }
        #endregion

        #region Construtores
        public tbGavetas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            inFilial = 0;
        }

        /// <summary>
        /// A NULL inCodigo or inFilial makes Convert.ToInt32 throw InvalidCastException, while a
        /// NULL teDescricao becomes "".
        /// </summary>
        public tbGavetas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            inFilial = Convert.ToInt32(linha["inFilial"]);
        }
        #endregion
    }
}
