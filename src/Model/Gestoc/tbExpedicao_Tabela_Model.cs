/*
 * Holds one row with a byMeio_Expedicao code, a weight nuPeso and a price moPreco, built either
 * with zeros or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbExpedicao_Tabela_Model
    {
        #region Propriedades
        public int byMeio_Expedicao { get; set; }
        public decimal nuPeso { get; set; }
        public decimal moPreco { get; set; }
        #endregion

        #region Construtores
        public tbExpedicao_Tabela_Model()
        {
            byMeio_Expedicao = 0;
            nuPeso = 0;
            moPreco = 0;
        }

        /// <summary>
        /// Convert.ToInt32 rounds a fractional source value to the nearest even integer, so 2.5
        /// gives 2. The two decimal columns keep full precision, and any null becomes 0.
        /// </summary>
        public tbExpedicao_Tabela_Model(DataRow linha)
        {
            byMeio_Expedicao = linha["byMeio_Expedicao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byMeio_Expedicao"]);
            nuPeso = linha["nuPeso"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuPeso"]);
            moPreco = linha["moPreco"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco"]);
        }
        #endregion
    }
}
