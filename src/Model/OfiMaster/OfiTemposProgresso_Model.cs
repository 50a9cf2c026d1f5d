/*
 * Maps a DataRow to an object with a document number and type, an id and a name, start and end
 * timestamps, and a Minutos count. The integers and dates are parsed from text, so DBNull in any
 * of them throws FormatException.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiTemposProgresso_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inFuncionario { get; set; }
        public string teFuncionario { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public int Minutos { get; set; }
        #endregion

        #region Construtores
        public OfiTemposProgresso_Model(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inFuncionario = int.Parse(linha["inFuncionario"].ToString());
            teFuncionario = linha["teFuncionario"].ToString();
            dhData_Inicio = DateTime.Parse(linha["dhData_Inicio"].ToString());
            dhData_Fim = DateTime.Parse(linha["dhData_Fim"].ToString());
            // Minutos is taken as stored. Nothing here derives it from dhData_Fim minus
            // dhData_Inicio.
            Minutos = int.Parse(linha["Minutos"].ToString());
        }
        #endregion
    }
}
