/*
 * Copies one DataRow into typed properties, replacing DBNull with "" for strings, 0 for integers
 * and midnight 1980-01-01 for the date. Non-null values go through Convert, so a value that cannot
 * convert, such as text in an integer column, throws rather than defaulting.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class ComprasCabecalhosNrGiafModel
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Fornecedor { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public string teNome { get; set; }
        public int inNumero_Linha { get; set; }
        public int inArtigo { get; set; }
        #endregion

        #region Construtores
        public ComprasCabecalhosNrGiafModel(DataRow linha)
        {
            teDocumento_Tipo = linha["teDocumento_Tipo"] == DBNull.Value ? "" : linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            teDocumento_Fornecedor = linha["teDocumento_Fornecedor"] == DBNull.Value ? "" : linha["teDocumento_Fornecedor"].ToString();
            // DateTime.Parse of the ISO text gives 1980-01-01 00:00 with Kind Unspecified, so code
            // reading dhData_Emissao sees that value wherever the column was null.
            dhData_Emissao = linha["dhData_Emissao"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["dhData_Emissao"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            inNumero_Linha = linha["inNumero_Linha"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero_Linha"]);
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
        }
        #endregion
    }
}
