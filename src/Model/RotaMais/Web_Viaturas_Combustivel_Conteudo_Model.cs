/*
 * Holds inRegisto, inRegistoCombustivel, teCaminho and teDesignacao. It can be built empty or from
 * a DataRow.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Web_Viaturas_Combustivel_Conteudo_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public int inRegistoCombustivel { get; set; }
        public string teCaminho { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Combustivel_Conteudo_Model()
        {
            inRegisto = 0;
            inRegistoCombustivel = 0;
            teCaminho = "";
            teDesignacao = "";
        }

        public Web_Viaturas_Combustivel_Conteudo_Model(DataRow linha)
        {
            // Both ints are parsed from column text with int.Parse. A DBNull becomes "" and throws
            // FormatException, while the two strings simply become empty.
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            inRegistoCombustivel = int.Parse(linha["inRegistoCombustivel"].ToString());
            teCaminho = linha["teCaminho"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
