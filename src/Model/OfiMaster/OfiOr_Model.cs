/*
 * Holds one record's text, integer and date fields, built either with neutral defaults or from a
 * DataRow. The parameterless constructor sets every string to empty, every number to 0 and both
 * dates to 1980-01-01, so a new object has no null property. The DataRow constructor converts the
 * boxed values directly with Convert instead of parsing text.
 */
using System;
using System.Data;

namespace Model.OfiMaster
{
    public class OfiOr_Model
    {
        #region Propriedades
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teProcesso { get; set; }
        public string teMarca { get; set; }
        public string teModelo { get; set; }
        public string teNome { get; set; }
        public int inEstado { get; set; }
        public int byFilial { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Prevista_Entrega { get; set; }
        #endregion

        #region Construtores
        public OfiOr_Model()
        {
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            teProcesso = "";
            teMarca = "";
            teModelo = "";
            teNome = "";
            inEstado = 0;
            byFilial = 0;
            // This text parses to midnight on 1 January 1980, and the same value is used for
            // dhData_Prevista_Entrega.
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Prevista_Entrega = DateTime.Parse("1980-01-01");
        }

        public OfiOr_Model(DataRow linha)
        {
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            teProcesso = linha["teProcesso"].ToString();
            teMarca = linha["teMarca"].ToString();
            teModelo = linha["teModelo"].ToString();
            teNome = linha["teNome"].ToString();
            // Convert.ToInt32 throws InvalidCastException on DBNull. If the column is a decimal it
            // rounds half to even, so 2.5 becomes 2.
            inEstado = Convert.ToInt32(linha["inEstado"]);
            byFilial = Convert.ToInt32(linha["byFilial"]);
            // Convert.ToDateTime keeps a DateTime column's value as it is, including fractions of
            // a second, and throws on DBNull.
            dhData_Inicio = Convert.ToDateTime(linha["dhData_Inicio"]);
            dhData_Prevista_Entrega = Convert.ToDateTime(linha["dhData_Prevista_Entrega"]);
        }
        #endregion
    }
}
