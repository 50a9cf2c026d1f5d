/*
 * Holds a record with a text teMatricula, an inArtigo code, two reference texts, a description, an
 * observation and a decimal stock figure, read column by column from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Pecas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        public int inArtigo { get; set; }
        public string teReferencia { get; set; }
        public string teDescricao { get; set; }
        public string teObservacao { get; set; }
        /// <summary>
        /// Decimal rather than integer, so fractional quantities such as 2.5 are kept exactly.
        /// </summary>
        public decimal nuStock_Real { get; set; }
        public string teReferencia_Segunda { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Pecas_Model()
        {
            inCodigo = 0;
            teMatricula = "";
            inArtigo = 0;
            teReferencia = "";
            teDescricao = "";
            teObservacao = "";
            nuStock_Real = 0;
            teReferencia_Segunda = "";
        }

        /// <summary>
        /// All eight columns must be present; only the text columns tolerate NULL, which they turn
        /// into empty strings.
        /// </summary>
        public tbViaturas_Pecas_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            teReferencia = linha["teReferencia"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            teObservacao = linha["teObservacao"].ToString();
            nuStock_Real = decimal.Parse(linha["nuStock_Real"].ToString());
            teReferencia_Segunda = linha["teReferencia_Segunda"].ToString();
        }
        #endregion
    }
}
