/*
 * Holds a per-year count of days, inDias, for one inFuncionario and inAno, built either with zeros
 * or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFuncionarios_Dias_Ferias_Model
    {
        #region Propriedades
        public int inFuncionario { get; set; }
        public int inAno { get; set; }
        public int inDias { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Dias_Ferias_Model()
        {
            inFuncionario = 0;
            inAno = 0;
            inDias = 0;
        }

        /// <summary>
        /// All three columns must be present. A null becomes 0, and nothing checks that the year or
        /// the day count is positive.
        /// </summary>
        public tbFuncionarios_Dias_Ferias_Model(DataRow linha)
        {
            inFuncionario = linha["inFuncionario"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFuncionario"]);
            inAno = linha["inAno"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAno"]);
            inDias = linha["inDias"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDias"]);
        }
        #endregion
    }
}
