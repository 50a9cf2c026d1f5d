/*
 * Holds one row of figures per Filial: a Designacao, three decimal totals and a document count.
 * The DataRow constructor maps each DBNull numeric column to 0 and a DBNull Designacao to an empty
 * string, so a row with nulls still builds. The parameterless constructor gives the same zero
 * values.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseFiliaisModel
    {
        #region Propriedades
        public int Filial { get; set; }
        public string Designacao { get; set; }
        public decimal TotalPeriodo { get; set; }
        public decimal TotalMes { get; set; }
        public decimal TotalAcumulado { get; set; }
        public int NumeroDocumentos { get; set; }
        #endregion

        #region Construtores
        public AnaliseFiliaisModel()
        {
            Filial = 0;
            Designacao = "";
            TotalPeriodo = 0;
            TotalMes = 0;
            TotalAcumulado = 0;
            NumeroDocumentos = 0;
        }

        public AnaliseFiliaisModel(DataRow linha)
        {
            // The == DBNull.Value test compares references. This works because DBNull.Value is the
            // only DBNull instance.
            Filial = linha["Filial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Filial"]);
            Designacao = linha["Designacao"].ToString();
            TotalPeriodo = linha["TotalPeriodo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalPeriodo"]);
            TotalMes = linha["TotalMes"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalMes"]);
            TotalAcumulado = linha["TotalAcumulado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalAcumulado"]);
            NumeroDocumentos = linha["NumeroDocumentos"] == DBNull.Value ? 0 : Convert.ToInt32(linha["NumeroDocumentos"]);
        }
        #endregion
    }
}
