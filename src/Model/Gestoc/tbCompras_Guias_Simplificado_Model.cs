/*
 * Holds a number, a text and two flags for one record, either set to defaults by the parameterless
 * constructor or copied from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCompras_Guias_Simplificado_Model
    {
        #region Propriedades
        public int inGuia_Numero { get; set; }
        public string teGuia_Tipo { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        #endregion

        #region Construtores
        public tbCompras_Guias_Simplificado_Model()
        {
            inGuia_Numero = 0;
            teGuia_Tipo = "";
            loGuia_Entrada = false;
            loGuia_Saida = false;
        }

        public tbCompras_Guias_Simplificado_Model(DataRow linha)
        {
            inGuia_Numero = linha["inGuia_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGuia_Numero"]);
            // There is no DBNull check here because DBNull.ToString returns an empty string, so a
            // null still loads as empty text, the same as the default.
            teGuia_Tipo = linha["teGuia_Tipo"].ToString();
            // The two flags are read independently, so a row may load with both true or both
            // false.
            loGuia_Entrada = linha["loGuia_Entrada"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGuia_Entrada"]);
            loGuia_Saida = linha["loGuia_Saida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loGuia_Saida"]);
        }
        #endregion
    }
}
