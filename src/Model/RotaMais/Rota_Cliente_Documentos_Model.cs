/*
 * Holds a document linked to a route and client, with its number and type, state, branch, route
 * and client numbers, name, address, locality and issue date. Build it empty, or from a DataRow
 * where every numeric and date column is parsed from its ToString() text. Unlike the DBNull checks
 * elsewhere, a null there throws.
 */
using System;
using System.Data;

namespace Model.RotaMais
{
    public class Rota_Cliente_Documentos_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inEstado { get; set; }
        public int byFilial { get; set; }
        public int inRota { get; set; }
        public int inCliente { get; set; }
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teLocalidade { get; set; }
        public DateTime dhData_Emissao { get; set; }
        #endregion

        #region Construtores
        public Rota_Cliente_Documentos_Model()
        {
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            inEstado = 0;
            byFilial = 0;
            inRota = 0;
            inCliente = 0;
            teNome = "";
            teMorada = "";
            teLocalidade = "";
            dhData_Emissao = DateTime.Parse("1980-01-01");
        }

        public Rota_Cliente_Documentos_Model(DataRow linha)
        {
            // int.Parse works on the column's text: a value of 42 gives "42" and then 42. A DBNull
            // gives "", which makes int.Parse throw FormatException. The same holds for the four
            // int.Parse calls below.
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inEstado = int.Parse(linha["inEstado"].ToString());
            byFilial = int.Parse(linha["byFilial"].ToString());
            inRota = int.Parse(linha["inRota"].ToString());
            inCliente = int.Parse(linha["inCliente"].ToString());
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teLocalidade = linha["teLocalidade"].ToString();
            // The date goes to text and back through the current culture. A DBNull gives an empty
            // string, and DateTime.Parse throws FormatException on it.
            dhData_Emissao = DateTime.Parse(linha["dhData_Emissao"].ToString());
        }
        #endregion
    }
}
