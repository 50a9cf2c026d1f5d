/*
 * Holds a Filial, a Designacao, a document count and a decimal Total, built either zeroed or from
 * a DataRow where each DBNull number becomes 0.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class MovimentosOficinasModel
    {
        #region Propriedades
        public int Filial { get; set; }
        public string Designacao { get; set; }
        public int NumeroDocumentos { get; set; }
        public decimal Total { get; set; }
        #endregion

        #region Construtores
        public MovimentosOficinasModel()
        {
            Filial = 0;
            Designacao = "";
            NumeroDocumentos = 0;
            Total = 0;
        }

        public MovimentosOficinasModel(DataRow linha)
        {
            Filial = linha["Filial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Filial"]);
            Designacao = linha["Designacao"].ToString();
            // Convert.ToInt32 accepts any numeric column type, so a count stored as a decimal or a
            // long is converted. A value beyond the int range throws OverflowException.
            NumeroDocumentos = linha["NumeroDocumentos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["NumeroDocumentos"]);
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Total"]);
        }
        #endregion
    }
}
