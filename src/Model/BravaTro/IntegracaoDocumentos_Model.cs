/*
 * Links a document, given by type, number and position, to a Guia and an Encomenda, each given by
 * type and number, all read from one DataRow.
 */
using System;
using System.Data;

namespace Model.BravaTro
{
    public class IntegracaoDocumentos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string tePosicao { get; set; }
        public string teGuia_Tipo { get; set; }
        public int inGuia_Numero { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public int inEncomenda_Numero { get; set; }
        #endregion

        #region Construtores
        public IntegracaoDocumentos_Model(DataRow linha)
        {
            // All four numeric columns go through int.Parse of their text, so none of them may be
            // NULL, because DBNull gives an empty string and FormatException; the text columns
            // accept NULL as an empty string.
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            tePosicao = linha["tePosicao"].ToString();
            teGuia_Tipo = linha["teGuia_Tipo"].ToString();
            inGuia_Numero = int.Parse(linha["inGuia_Numero"].ToString());
            teEncomenda_Tipo = linha["teEncomenda_Tipo"].ToString();
            inEncomenda_Numero = int.Parse(linha["inEncomenda_Numero"].ToString());
        }
        #endregion
    }
}
