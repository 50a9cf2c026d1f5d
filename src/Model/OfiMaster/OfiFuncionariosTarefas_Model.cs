/*
 * Converts a DataRow into an object with two ids, four text columns, a start and end timestamp and
 * a boolean. The numbers and dates are parsed from each column's text, so none of those columns
 * may hold DBNull.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiFuncionariosTarefas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inFuncionario { get; set; }
        public string teFuncionario { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDescricao { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public bool loConcluido { get; set; }
        #endregion

        #region Construtores
        public OfiFuncionariosTarefas_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inFuncionario = int.Parse(linha["inFuncionario"].ToString());
            teFuncionario = linha["teFuncionario"].ToString();
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            // DateTime.Parse reads the text with the current culture. A DateTime column
            // round-trips through ToString under that same culture but keeps only whole seconds.
            // DBNull gives empty text and a FormatException.
            dhData_Inicio = DateTime.Parse(linha["dhData_Inicio"].ToString());
            dhData_Fim = DateTime.Parse(linha["dhData_Fim"].ToString());
            // Convert.ToBoolean takes the boxed value directly and accepts a bool or a number,
            // where non-zero is true. DBNull throws InvalidCastException.
            loConcluido = Convert.ToBoolean(linha["loConcluido"]);
        }
        #endregion
    }
}
