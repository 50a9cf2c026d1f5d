/*
 * Holds inCodigo, inPromocao and teCaminho. It can be built empty or from a DataRow.
 */
using System;
using System.Data;

namespace Model.PortalOficinasV2
{
    public class PromocoesConteudoModel
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inPromocao { get; set; }
        public string teCaminho { get; set; }
        #endregion

        #region Construtores
        public PromocoesConteudoModel()
        {
            inCodigo = 0;
            inPromocao = 0;
            teCaminho = "";
        }

        /// <summary>
        /// DBNull.Value is a singleton, so == works here: a DBNull in either int column gives 0. A
        /// DBNull teCaminho becomes an empty string through ToString(). A missing column throws
        /// ArgumentException.
        /// </summary>
        public PromocoesConteudoModel(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inPromocao = linha["inPromocao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inPromocao"]);
            teCaminho = linha["teCaminho"].ToString();
        }
        #endregion
    }
}
