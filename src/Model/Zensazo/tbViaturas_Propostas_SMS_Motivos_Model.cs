/*
 * Holds a code, a designation and a Total integer, filled from defaults or straight from a
 * DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Propostas_SMS_Motivos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Propostas_SMS_Motivos_Model()
        {
            inCodigo = 0;
            teDesignacao = "";
            Total = 0;
        }

        /// <summary>
        /// A query feeding this constructor must select Total as well, since the indexer throws
        /// ArgumentException for an absent column.
        /// </summary>
        public tbViaturas_Propostas_SMS_Motivos_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
