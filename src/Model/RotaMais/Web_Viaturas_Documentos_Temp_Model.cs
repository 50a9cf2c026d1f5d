/*
 * Holds inCodigo, teMatricula, a short byOperador, a document number and type, and dhData_Criacao.
 * Build it empty, with zeroes, blank text and 1 January 1980, or from a DataRow where each number
 * and the date are parsed from column text.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Web_Viaturas_Documentos_Temp_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teMatricula { get; set; }
        public short byOperador { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public DateTime dhData_Criacao { get; set; }
        #endregion

        #region Construtores
        public Web_Viaturas_Documentos_Temp_Model()
        {
            inCodigo = 0;
            teMatricula = "";
            byOperador = 0;
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            dhData_Criacao = DateTime.Parse("1980-01-01");
        }

        public Web_Viaturas_Documentos_Temp_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teMatricula = linha["teMatricula"].ToString();
            // short.Parse accepts only -32768 to 32767. A value like 40000 throws
            // OverflowException, and a DBNull throws FormatException.
            byOperador = short.Parse(linha["byOperador"].ToString());
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            // The date goes to text and back through the current culture. A DBNull gives an empty
            // string and throws FormatException.
            dhData_Criacao = DateTime.Parse(linha["dhData_Criacao"].ToString());
        }
        #endregion
    }
}
