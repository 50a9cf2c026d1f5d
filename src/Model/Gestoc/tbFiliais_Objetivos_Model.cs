/*
 * Holds one row made of a byFilial code, inAno and inMes, the grouping codes inArtigo_Grupo,
 * inFamilia, inSubfamilia and inMarca, an amount moValor, a quantity nuQuantidade and a loTempo
 * flag. It is built either with zeros and false or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFiliais_Objetivos_Model
    {
        #region Propriedades
        public int byFilial { get; set; }
        public bool loTempo { get; set; }
        public decimal moValor { get; set; }
        public int inAno { get; set; }
        public int inMes { get; set; }
        public int inArtigo_Grupo { get; set; }
        public int inFamilia { get; set; }
        public int inSubfamilia { get; set; }
        public int inMarca { get; set; }
        public int inCodigo { get; set; }
        public decimal nuQuantidade { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every field starts at 0 or false. These are the values the DataRow constructor gives for
        /// null columns, so a zero code means the same thing whichever constructor built the
        /// object.
        /// </summary>
        public tbFiliais_Objetivos_Model()
        {
            byFilial = 0;
            loTempo = false;
            moValor = 0;
            inAno = 0;
            inMes = 0;
            inArtigo_Grupo = 0;
            inFamilia = 0;
            inSubfamilia = 0;
            inMarca = 0;
            inCodigo = 0;
            nuQuantidade = 0;
        }

        /// <summary>
        /// All eleven columns must exist in the row's table, or the indexer throws before the
        /// object is complete. Each null maps to 0 or false.
        /// </summary>
        public tbFiliais_Objetivos_Model(DataRow linha)
        {
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            // Convert.ToBoolean accepts a bool or bit column. It also accepts a number, where any
            // nonzero value gives true.
            loTempo = linha["loTempo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loTempo"]);
            moValor = linha["moValor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moValor"]);
            // inAno and inMes are copied as stored. Nothing here checks that the month lies in 1
            // to 12.
            inAno = linha["inAno"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inAno"]);
            inMes = linha["inMes"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMes"]);
            inArtigo_Grupo = linha["inArtigo_Grupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Grupo"]);
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFamilia"]);
            inSubfamilia = linha["inSubfamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inSubfamilia"]);
            inMarca = linha["inMarca"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMarca"]);
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            nuQuantidade = linha["nuQuantidade"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuQuantidade"]);
        }
        #endregion
    }
}
