/*
 * Holds one row of two integers and two strings, either set to zero and empty defaults or copied
 * from a DataRow by column name.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Web_Viaturas_Incidencias_Conteudo_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public int inIncidencia { get; set; }
        public string teCaminho { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Incidencias_Conteudo_Model()
        {
            inRegisto = 0;
            inIncidencia = 0;
            teCaminho = "";
            teDesignacao = "";
        }

        /// <summary>
        /// Both integer columns must hold integer text: a DBNull column makes int.Parse throw
        /// FormatException, and a missing column makes the indexer throw ArgumentException.
        /// </summary>
        public Web_Viaturas_Incidencias_Conteudo_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            inIncidencia = int.Parse(linha["inIncidencia"].ToString());
            teCaminho = linha["teCaminho"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
