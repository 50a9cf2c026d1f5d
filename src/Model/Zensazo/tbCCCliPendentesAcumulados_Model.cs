/*
 * Wraps a DataRow with inEntidade and Acumulado into an object, built only from a row. NULL
 * becomes 0 in both, so a NULL total equals a zero total.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCCCliPendentesAcumulados_Model
    {
        #region Propriedades
        public int inEntidade { get; set; }
        public decimal Acumulado { get; set; }
        #endregion

        #region Construtores
        public tbCCCliPendentesAcumulados_Model(DataRow linha)
        {
            inEntidade = linha["inEntidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntidade"]);
            Acumulado = linha["Acumulado"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["Acumulado"]);
        }
        #endregion
    }
}
