/*
 * Holds a code, a description and two integer codes, filled from defaults or from the matching
 * non-null columns of a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Cilindradas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inArtigo { get; set; }
        public int inArtigo_IUC { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Cilindradas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            inArtigo = 0;
            inArtigo_IUC = 0;
        }

        /// <summary>
        /// Chained to this(), so a column the query omits or returns as NULL leaves 0 or an empty
        /// string.
        /// </summary>
        public tbViaturas_Cilindradas_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inCodigo") && linha["inCodigo"] != DBNull.Value) inCodigo = Convert.ToInt32(linha["inCodigo"]);
            if (linha.Table.Columns.Contains("teDescricao") && linha["teDescricao"] != DBNull.Value) teDescricao = linha["teDescricao"].ToString();
            if (linha.Table.Columns.Contains("inArtigo") && linha["inArtigo"] != DBNull.Value) inArtigo = Convert.ToInt32(linha["inArtigo"]);
            // inArtigo and inArtigo_IUC are read independently; either may be 0 while the other is
            // set.
            if (linha.Table.Columns.Contains("inArtigo_IUC") && linha["inArtigo_IUC"] != DBNull.Value) inArtigo_IUC = Convert.ToInt32(linha["inArtigo_IUC"]);
        }
        #endregion
    }
}
