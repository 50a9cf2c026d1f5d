/*
 * Holds an inArtigo code with a result text, a date, a user name and a reference, read directly
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_ArtigosHistorico_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inArtigo { get; set; }
        public string teResultado { get; set; }
        public DateTime dhData { get; set; }
        public string teUtilizador { get; set; }
        public string teReferencia { get; set; }
        #endregion

        #region Construtores
        public tbWebS_ArtigosHistorico_Model()
        {
            inCodigo = 0;
            inArtigo = 0;
            teResultado = "";
            // dhData defaults to 1 January 1980 in instances not built from a row.
            dhData = DateTime.Parse("1980-01-01");
            teUtilizador = "";
            teReferencia = "";
        }

        public tbWebS_ArtigosHistorico_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teResultado = linha["teResultado"].ToString();
            // The date is turned into current-culture text and parsed back, so fractional seconds
            // are lost and a NULL value throws FormatException.
            dhData = DateTime.Parse(linha["dhData"].ToString());
            teUtilizador = linha["teUtilizador"].ToString();
            teReferencia = linha["teReferencia"].ToString();
        }
        #endregion
    }
}
