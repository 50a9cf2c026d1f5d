/*
 * Maps one sales-header DataRow into typed values: document number and type, issue date, name,
 * branch number and net total. Only a DataRow constructor exists, so every instance comes from a
 * row.
 */
using System;
using System.Data;

namespace Model.Solrovo
{
    public class VendasCabecalhos_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public string teNome { get; set; }
        public int byFilial { get; set; }
        public decimal moTotal_Liquido { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Each numeric and date column is parsed from its text with no DBNull check; decimal.Parse
        /// uses the current culture, matching the ToString that produced the text.
        /// </summary>
        public VendasCabecalhos_Model(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            dhData_Emissao = DateTime.Parse(linha["dhData_Emissao"].ToString());
            teNome = linha["teNome"].ToString();
            byFilial = int.Parse(linha["byFilial"].ToString());
            moTotal_Liquido = decimal.Parse(linha["moTotal_Liquido"].ToString());
        }
        #endregion
    }
}
