/*
 * Copies a seven-column DataRow into an object, parsing the three integers and the dhData_Emissao
 * date from their text. A DBNull in any of those four columns makes the parse throw
 * FormatException, while the text columns turn DBNull into an empty string.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiServicos_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teNome { get; set; }
        public string teProcesso { get; set; }
        public int inEstado { get; set; }
        public int byFilial { get; set; }
        public DateTime dhData_Emissao { get; set; }
        #endregion

        #region Construtores
        public OfiServicos_Model(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            teNome = linha["teNome"].ToString();
            teProcesso = linha["teProcesso"].ToString();
            inEstado = int.Parse(linha["inEstado"].ToString());
            byFilial = int.Parse(linha["byFilial"].ToString());
            // The date text is parsed with the current culture, the same one ToString used to
            // produce it.
            dhData_Emissao = DateTime.Parse(linha["dhData_Emissao"].ToString());
        }
        #endregion
    }
}
