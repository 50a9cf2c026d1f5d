/*
 * Holds a code and a description, set to 0 and an empty string or read from a DataRow whose
 * inCodigo and teDescricao columns must exist, with DBNull cells mapping to those same defaults.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDescontos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbDescontos_Model()
        {
            inCodigo = 0;
            teDescricao = "";
        }

        public tbDescontos_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
