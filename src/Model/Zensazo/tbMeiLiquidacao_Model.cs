using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMeiLiquidacao_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public bool loFinanceira { get; set; }
        public bool loWeb_Ativo { get; set; }
        #endregion

        #region Construtores
        public tbMeiLiquidacao_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            loFinanceira = false;
            loWeb_Ativo = false;
        }

        public tbMeiLiquidacao_Model(DataRow linha)
        {
            // Convert.ToInt32 widens any smaller integer column type to int. A value outside the
            // int range throws OverflowException.
            byCodigo = Convert.ToInt32(linha["byCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // Both flags throw on DBNull, so each row must hold real boolean or numeric values in
            // loFinanceira and loWeb_Ativo.
            loFinanceira = Convert.ToBoolean(linha["loFinanceira"]);
            loWeb_Ativo = Convert.ToBoolean(linha["loWeb_Ativo"]);
        }
        #endregion
    }
}
