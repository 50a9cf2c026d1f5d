/*
 * Holds a code and description pair, built empty with 0 and "" or copied from a DataRow that has
 * both columns.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbLocalizacao_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbLocalizacao_Model()
        {
            inCodigo = 0;
            teDescricao = "";
        }

        /// <summary>
        /// A NULL inCodigo throws InvalidCastException; a NULL teDescricao becomes "".
        /// </summary>
        public tbLocalizacao_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
