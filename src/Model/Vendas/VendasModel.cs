/*
 * Wraps one sales row: document number and type, issue date, a type code and a name. The number,
 * date and type code are parsed from text with no DBNull guard, and DateTime.Parse reads the
 * current-culture text the date rendered to, dropping fractional seconds.
 */
using System;
using System.Data;

namespace Model.Vendas
{
    public class VendasModel
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public int byTipo { get; set; }
        public string teNome { get; set; }
        #endregion

        #region Construtores
        public VendasModel(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            dhData_Emissao = DateTime.Parse(linha["dhData_Emissao"].ToString());
            byTipo = int.Parse(linha["byTipo"].ToString());
            teNome = linha["teNome"].ToString();
        }
        #endregion
    }
}
