/*
 * Copies eight columns of a DataRow into an object, parsing the document number, inEstado, the
 * emission date and moTotal_Liquido from their text. teQuilometros is kept as text, so any content
 * is accepted there, including an empty value.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiViaturasHistorico_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public string teProcesso { get; set; }
        public string teNome { get; set; }
        public int inEstado { get; set; }
        public string teQuilometros { get; set; }
        public decimal moTotal_Liquido { get; set; }
        #endregion

        #region Construtores
        public OfiViaturasHistorico_Model(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            dhData_Emissao = DateTime.Parse(linha["dhData_Emissao"].ToString());
            teProcesso = linha["teProcesso"].ToString();
            teNome = linha["teNome"].ToString();
            inEstado = int.Parse(linha["inEstado"].ToString());
            teQuilometros = linha["teQuilometros"].ToString();
            // decimal.Parse uses the current culture, which matches the text a decimal column
            // produced under that same culture. DBNull gives empty text and throws
            // FormatException.
            moTotal_Liquido = decimal.Parse(linha["moTotal_Liquido"].ToString());
        }
        #endregion
    }
}
