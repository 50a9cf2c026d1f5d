/*
 * Holds three integer fields and two text fields, built either empty or from a DataRow. The
 * parameterless constructor sets 0 and empty strings. The DataRow constructor parses each integer
 * from its column text and copies the two text columns.
 */
using System;
using System.Data;

namespace Model.PelneRex
{
    public class Web_Viatura_Documentos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int byRegisto_Viatura { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teMatricula_Transbordo { get; set; }
        #endregion

        #region Construtores
        public Web_Viatura_Documentos_Model()
        {
            inCodigo = 0;
            byRegisto_Viatura = 0;
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            teMatricula_Transbordo = "";
        }

        public Web_Viatura_Documentos_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            byRegisto_Viatura = int.Parse(linha["byRegisto_Viatura"].ToString());
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            // teMatricula_Transbordo gets an empty string when the column is DBNull, which is the
            // same value the parameterless constructor uses. Both paths therefore look alike for
            // this field.
            teMatricula_Transbordo = linha["teMatricula_Transbordo"].ToString();
        }
        #endregion
    }
}
