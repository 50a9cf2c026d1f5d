/*
 * Holds teMatricula, teMarca and teModelo; the parameterless constructor sets all three to empty
 * strings, and the DataRow constructor copies the same-named columns, where DBNull.ToString() also
 * yields an empty string.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class MatriculaMarcaModeloModel
    {
        #region Propriedades
        public string teMatricula { get; set; }
        public string teMarca { get; set; }
        public string teModelo { get; set; }
        #endregion

        #region Construtores
        public MatriculaMarcaModeloModel()
        {
            teMatricula = "";
            teMarca = "";
            teModelo = "";
        }

        public MatriculaMarcaModeloModel(DataRow linha)
        {
            teMatricula = linha["teMatricula"].ToString();
            teMarca = linha["teMarca"].ToString();
            teModelo = linha["teModelo"].ToString();
        }
        #endregion
    }
}
