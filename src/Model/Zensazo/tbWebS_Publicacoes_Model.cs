/*
 * Holds one publication record, including a decimal percentage and an article count, filled blank
 * or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_Publicacoes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inProtocolo { get; set; }
        public string teDescricao { get; set; }
        public decimal moPercentagem { get; set; }
        public DateTime dhData { get; set; }
        public string teUtilizador { get; set; }
        /// <summary>
        /// NrArtigos is an ordinary settable integer. The class counts nothing itself; it only
        /// copies the row's NrArtigos column.
        /// </summary>
        public int NrArtigos { get; set; }
        #endregion

        #region Construtores
        public tbWebS_Publicacoes_Model()
        {
            inCodigo = 0;
            inProtocolo = 0;
            teDescricao = "";
            moPercentagem = 0;
            dhData = DateTime.Parse("1980-01-01");
            teUtilizador = "";
            NrArtigos = 0;
        }

        public tbWebS_Publicacoes_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inProtocolo = int.Parse(linha["inProtocolo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            // The decimal goes through current-culture text and back. Under a comma-decimal
            // culture, 12.5 becomes "12,5" and parses back to 12.5; DBNull throws FormatException.
            moPercentagem = decimal.Parse(linha["moPercentagem"].ToString());
            dhData = DateTime.Parse(linha["dhData"].ToString());
            teUtilizador = linha["teUtilizador"].ToString();
            NrArtigos = int.Parse(linha["NrArtigos"].ToString());
        }
        #endregion
    }
}
