/*
 * Holds one record of tePromocao texts, a date range, byOperador and Total. It starts from empty
 * defaults or is filled from a DataRow plus a record count that the caller passes in. Every row
 * value goes through its text form, so the numbers and dates must parse.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Promocoes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string tePromocao_Assunto { get; set; }
        public string tePromocao { get; set; }
        public DateTime dhDataInicio { get; set; }
        public DateTime dhDataFim { get; set; }
        public int byOperador { get; set; }
        public int Total { get; set; }
        public int TotalRegistos { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Promocoes_Model()
        {
            inCodigo = 0;
            tePromocao_Assunto = "";
            tePromocao = "";
            // "1980-01-01" is in ISO form, so DateTime.Parse reads it the same way under any
            // culture. Both dates start at midnight of that day.
            dhDataInicio = DateTime.Parse("1980-01-01");
            dhDataFim = DateTime.Parse("1980-01-01");
            byOperador = 0;
            Total = 0;
        }

        /// <summary>
        /// TotalRegistos is the only value not read from the row. The parameterless constructor
        /// never sets it, so there it stays 0.
        /// </summary>
        public tbWeb_Promocoes_Model(DataRow linha, int totalRegistos)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            tePromocao_Assunto = linha["tePromocao_Assunto"].ToString();
            tePromocao = linha["tePromocao"].ToString();
            dhDataInicio = DateTime.Parse(linha["dhDataInicio"].ToString());
            dhDataFim = DateTime.Parse(linha["dhDataFim"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            Total = int.Parse(linha["Total"].ToString());
            TotalRegistos = totalRegistos;
        }
        #endregion
    }
}
