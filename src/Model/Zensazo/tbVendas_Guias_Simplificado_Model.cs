/*
 * Carries a compact guide record (number, type text, inbound and outbound flags) copied out of a
 * DataRow. The row constructor relies on the parameterless one running first, because each column
 * check only assigns when the column is present and non-null, and otherwise leaves the default 0,
 * "" or false.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVendas_Guias_Simplificado_Model
    {
        #region Propriedades
        public int inGuia_Numero { get; set; }
        public string teGuia_Tipo { get; set; }
        public bool loGuia_Entrada { get; set; }
        public bool loGuia_Saida { get; set; }
        #endregion

        #region Construtores
        public tbVendas_Guias_Simplificado_Model()
        {
            inGuia_Numero = 0;
            teGuia_Tipo = "";
            loGuia_Entrada = false;
            loGuia_Saida = false;
        }

        public tbVendas_Guias_Simplificado_Model(DataRow linha) : this()
        {
            // Convert.ToInt32 rounds a decimal source half to even, so 2.5 becomes 2 and 3.5
            // becomes 4; a text such as "12" is parsed, and a non-numeric one throws.
            if (linha.Table.Columns.Contains("inGuia_Numero") && linha["inGuia_Numero"] != DBNull.Value) inGuia_Numero = Convert.ToInt32(linha["inGuia_Numero"]);
            if (linha.Table.Columns.Contains("teGuia_Tipo") && linha["teGuia_Tipo"] != DBNull.Value) teGuia_Tipo = linha["teGuia_Tipo"].ToString();
            if (linha.Table.Columns.Contains("loGuia_Entrada") && linha["loGuia_Entrada"] != DBNull.Value) loGuia_Entrada = Convert.ToBoolean(linha["loGuia_Entrada"]);
            if (linha.Table.Columns.Contains("loGuia_Saida") && linha["loGuia_Saida"] != DBNull.Value) loGuia_Saida = Convert.ToBoolean(linha["loGuia_Saida"]);
        }
        #endregion
    }
}
