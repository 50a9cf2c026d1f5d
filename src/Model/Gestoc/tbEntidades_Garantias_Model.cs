/*
 * Holds one text value and one int value, either defaulted to an empty string and 0 or read from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbEntidades_Garantias_Model
    {
        #region Propriedades
        public string teDesignacao { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        public tbEntidades_Garantias_Model()
        {
            teDesignacao = "";
            inCodigo = 0;
        }

        public tbEntidades_Garantias_Model(DataRow linha)
        {
            // ToString alone covers nulls, since DBNull.ToString returns an empty string, which
            // equals the parameterless default.
            teDesignacao = linha["teDesignacao"].ToString();
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
