/*
 * Maps a DataRow to an object that carries an id, a name, a document type and number, a start and
 * end timestamp, and two minute counts. Each non-text column is parsed from its ToString text, so
 * each must be non-null and the integers must be whole numbers.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiTemposFuncionarios_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teNome { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public int MinutosManha { get; set; }
        public int MinutosTarde { get; set; }
        #endregion

        #region Construtores
        public OfiTemposFuncionarios_Model(DataRow linha)
        {
            byCodigo = int.Parse(linha["byCodigo"].ToString());
            teNome = linha["teNome"].ToString();
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            dhData_Inicio = DateTime.Parse(linha["dhData_Inicio"].ToString());
            dhData_Fim = DateTime.Parse(linha["dhData_Fim"].ToString());
            // MinutosManha and MinutosTarde are read separately and are neither summed nor checked
            // against the two dates. For example, 90 and 30 stay 90 and 30.
            MinutosManha = int.Parse(linha["MinutosManha"].ToString());
            MinutosTarde = int.Parse(linha["MinutosTarde"].ToString());
        }
        #endregion
    }
}
