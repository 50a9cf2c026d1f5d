/*
 * Holds an inRegisto id and a teDescricao, either empty (0 and "") or read from a DataRow.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Web_Motivos_Incidencias_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public Web_Motivos_Incidencias_Model()
        {
            inRegisto = 0;
            teDescricao = "";
        }

        public Web_Motivos_Incidencias_Model(DataRow linha)
        {
            // inRegisto is parsed from text, so a DBNull column throws FormatException.
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
