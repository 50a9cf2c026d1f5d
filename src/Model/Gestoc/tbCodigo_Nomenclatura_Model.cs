/*
 * Holds one record with an int, a flag, two strings and a count. The parameterless constructor
 * builds it empty, and the DataRow constructor fills it from a row, where each null takes the same
 * value the parameterless constructor assigns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCodigo_Nomenclatura_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public bool loAlterado { get; set; }
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbCodigo_Nomenclatura_Model()
        {
            inArtigo = 0;
            loAlterado = false;
            teCodigo = "";
            teDescricao = "";
            Total = 0;
        }

        public tbCodigo_Nomenclatura_Model(DataRow linha)
        {
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            // Convert.ToBoolean turns any nonzero number into true, so a stored 1 and a stored -1
            // both load as true.
            loAlterado = linha["loAlterado"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAlterado"]);
            teCodigo = linha["teCodigo"] == DBNull.Value ? "" : linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            // Total is read from the row as stored, not counted here.
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
