/*
 * Pairs an Objetivo and a Realizado decimal with a Filial and a Designacao, built either zeroed or
 * from a DataRow that reads DBNull as 0.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class AnaliseFilialObjetivoModel
    {
        #region Propriedades
        public int Filial { get; set; }
        public string Designacao { get; set; }
        public decimal Objetivo { get; set; }
        public decimal Realizado { get; set; }
        #endregion

        #region Construtores
        public AnaliseFilialObjetivoModel()
        {
            Filial = 0;
            Designacao = "";
            Objetivo = 0;
            Realizado = 0;
        }

        public AnaliseFilialObjetivoModel(DataRow linha)
        {
            Filial = linha["Filial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Filial"]);
            Designacao = linha["Designacao"].ToString();
            Objetivo = linha["Objetivo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Objetivo"]);
            // No ratio or difference is computed here. For example, Objetivo 1000 and Realizado
            // 750 are stored as they are.
            Realizado = linha["Realizado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Realizado"]);
        }
        #endregion
    }
}
