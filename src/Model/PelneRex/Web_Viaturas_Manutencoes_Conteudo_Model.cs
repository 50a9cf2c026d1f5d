/*
 * Holds inRegisto, inManutencao, teCaminho and teDesignacao, either zeroed and empty or copied
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Web_Viaturas_Manutencoes_Conteudo_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public int inManutencao { get; set; }
        public string teCaminho { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Manutencoes_Conteudo_Model()
        {
            inRegisto = 0;
            inManutencao = 0;
            teCaminho = "";
            teDesignacao = "";
        }

        public Web_Viaturas_Manutencoes_Conteudo_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            // inManutencao is parsed from text, so the row must carry a whole number there.
            // teCaminho is copied as text without any check.
            inManutencao = int.Parse(linha["inManutencao"].ToString());
            teCaminho = linha["teCaminho"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
