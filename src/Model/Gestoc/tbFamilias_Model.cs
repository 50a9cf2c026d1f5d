/*
 * Holds a record with a code, a description, an image path and an order, plus a Total that the
 * caller supplies and an nmTemArtigos flag that is read only when the source table has that
 * column.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFamilias_Model
    {
        #region Propriedades
        public string teCaminho_Imagem { get; set; }
        public bool nmTemArtigos { get; set; }
        public int Total { get; set; }
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inOrdem { get; set; }
        #endregion

        #region Construtores
        public tbFamilias_Model()
        {
            teCaminho_Imagem = "";
            nmTemArtigos = false;
            Total = 0;
            inCodigo = 0;
            teDescricao = "";
            inOrdem = 0;
        }

        /// <summary>
        /// nmTemArtigos is the only optional column here. When the table lacks it, or holds null,
        /// the flag is false, so one constructor serves result sets with and without that column.
        /// Every other column must be present or the indexer throws. Total is copied from the total
        /// argument, not read from the row.
        /// </summary>
        public tbFamilias_Model(DataRow linha, int total)
        {
            DataColumnCollection colunas = linha.Table.Columns;
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            teCaminho_Imagem = linha["teCaminho_Imagem"].ToString();
            inOrdem = linha["inOrdem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inOrdem"]);
            Total = total;
            nmTemArtigos = colunas.Contains("nmTemArtigos") ? (linha["nmTemArtigos"] == DBNull.Value ? false : Convert.ToBoolean(linha["nmTemArtigos"])) : false;
        }
        #endregion
    }
}
