/*
 * Holds two integers and a text value, either zeroed or parsed directly from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Garantias_Model
    {
        #region Propriedades
        public int inEntidade { get; set; }
        public int inPeriodo { get; set; }
        public string teMatricula { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Garantias_Model()
        {
            inEntidade = 0;
            inPeriodo = 0;
            teMatricula = "";
        }

        /// <summary>
        /// Each column must be present, or the indexer throws ArgumentException; a NULL integer
        /// becomes an empty string and int.Parse throws, while a NULL teMatricula becomes an empty
        /// string.
        /// </summary>
        public tbViaturas_Garantias_Model(DataRow linha)
        {
            inEntidade = int.Parse(linha["inEntidade"].ToString());
            inPeriodo = int.Parse(linha["inPeriodo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
        }
        #endregion
    }
}
