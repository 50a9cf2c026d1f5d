/*
 * Holds a code, a description and a Total count, either zeroed or read from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbSeguradoras_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbSeguradoras_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            Total = 0;
        }

        public tbSeguradoras_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // Total is read from the same row as the record, so every row passed in must carry a
            // Total column or the indexer throws ArgumentException.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
