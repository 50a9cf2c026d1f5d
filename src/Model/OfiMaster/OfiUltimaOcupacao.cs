/*
 * Copies two id and text pairs and one dhData timestamp from a DataRow into an object.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiUltimaOcupacao
    {
        #region Propriedades
        public int inFuncionario { get; set; }
        public string teFuncionario { get; set; }
        public int inOcupacao { get; set; }
        public string teOcupacao { get; set; }
        public DateTime dhData { get; set; }
        #endregion

        #region Construtores
        public OfiUltimaOcupacao(DataRow linha)
        {
            inFuncionario = int.Parse(linha["inFuncionario"].ToString());
            teFuncionario = linha["teFuncionario"].ToString();
            inOcupacao = int.Parse(linha["inOcupacao"].ToString());
            teOcupacao = linha["teOcupacao"].ToString();
            // dhData is parsed from the culture-formatted text of the column. A DBNull value
            // therefore throws FormatException instead of yielding a default date.
            dhData = DateTime.Parse(linha["dhData"].ToString());
        }
        #endregion
    }
}
