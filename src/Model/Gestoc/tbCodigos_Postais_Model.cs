/*
 * Holds two text values and two int values of one record. The parameterless constructor sets them
 * to empty and 0, and the DataRow constructor copies them, mapping nulls to the same empty string
 * and 0.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCodigos_Postais_Model
    {
        #region Propriedades
        public string teDescricao { get; set; }
        public string teImportacao { get; set; }
        public int Total { get; set; }
        public int inCodigo { get; set; }
        #endregion

        #region Construtores
        public tbCodigos_Postais_Model()
        {
            teDescricao = "";
            teImportacao = "";
            Total = 0;
            inCodigo = 0;
        }

        public tbCodigos_Postais_Model(DataRow linha)
        {
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            teImportacao = linha["teImportacao"] == DBNull.Value ? "" : linha["teImportacao"].ToString();
            // Convert.ToInt32 rounds a fractional value half to even, so 2.5 gives 2, and it
            // throws OverflowException outside the int range.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
        }
        #endregion
    }
}
