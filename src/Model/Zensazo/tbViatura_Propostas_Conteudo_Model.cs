/*
 * Describes one content entry linked to a proposal: a record id, the proposal number and document
 * type, a text path, a creation date and an operator id. Defaults come from the parameterless
 * constructor, which the DataRow constructor runs first before copying each column that is present
 * and not DBNull. The creation date defaults to midnight of 1980-01-01, because a DateTime field
 * cannot hold null.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViatura_Propostas_Conteudo_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public int inDocumento_Numero_Proposta { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teCaminho { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public int byOperador { get; set; }
        #endregion

        #region Construtores
        public tbViatura_Propostas_Conteudo_Model()
        {
            inRegisto = 0;
            inDocumento_Numero_Proposta = 0;
            teDocumento_Tipo = "";
            // The path is kept as plain text; nothing in this class checks that it exists or is
            // well formed, and an absent column leaves it empty.
            teCaminho = "";
            dhData_Criacao = DateTime.Parse("1980-01-01");
            byOperador = 0;
        }

        /// <summary>
        /// A missing column or a DBNull value keeps the default, so a row selecting only inRegisto
        /// yields an object with that id and every other field at 0, "" or 1980-01-01.
        /// </summary>
        public tbViatura_Propostas_Conteudo_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inRegisto") && linha["inRegisto"] != DBNull.Value) inRegisto = Convert.ToInt32(linha["inRegisto"]);
            if (linha.Table.Columns.Contains("inDocumento_Numero_Proposta") && linha["inDocumento_Numero_Proposta"] != DBNull.Value) inDocumento_Numero_Proposta = Convert.ToInt32(linha["inDocumento_Numero_Proposta"]);
            if (linha.Table.Columns.Contains("teDocumento_Tipo") && linha["teDocumento_Tipo"] != DBNull.Value) teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            if (linha.Table.Columns.Contains("teCaminho") && linha["teCaminho"] != DBNull.Value) teCaminho = linha["teCaminho"].ToString();
            // A DateTime column is copied directly, while a text column is parsed with the current
            // culture and throws FormatException if it cannot be read as a date.
            if (linha.Table.Columns.Contains("dhData_Criacao") && linha["dhData_Criacao"] != DBNull.Value) dhData_Criacao = Convert.ToDateTime(linha["dhData_Criacao"]);
            if (linha.Table.Columns.Contains("byOperador") && linha["byOperador"] != DBNull.Value) byOperador = Convert.ToInt32(linha["byOperador"]);
        }
        #endregion
    }
}
