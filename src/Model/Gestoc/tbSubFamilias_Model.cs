/*
 * Holds a code, a description, a family code, an ordering number and a Total count, built either
 * empty or from a DataRow plus a count supplied by the caller.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbSubFamilias_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inFamilia { get; set; }
        public int inOrdem { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbSubFamilias_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            inFamilia = 0;
            inOrdem = 0;
            Total = 0;
        }

        /// <summary>
        /// Total comes from totalRegistos, not from the row, so the row needs no Total column and
        /// the caller decides which count every converted row carries.
        /// </summary>
        public tbSubFamilias_Model(DataRow linha, int totalRegistos)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            inFamilia = Convert.ToInt32(linha["inFamilia"]);
            inOrdem = Convert.ToInt32(linha["inOrdem"]);
            Total = totalRegistos;
        }
        #endregion
    }
}
