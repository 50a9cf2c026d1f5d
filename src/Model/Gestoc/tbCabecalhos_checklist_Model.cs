/*
 * Holds four values of one record. The parameterless constructor sets them to 0 or an empty
 * string, and the DataRow constructor copies them from a row, where a database null falls back to
 * that same 0 or empty string.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCabecalhos_checklist_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public int inParteViatura { get; set; }
        public string teDocumento_tipo { get; set; }
        public string teObservacoes { get; set; }
        #endregion

        #region Construtores
        public tbCabecalhos_checklist_Model()
        {
            inDocumento_Numero = 0;
            inParteViatura = 0;
            teDocumento_tipo = "";
            teObservacoes = "";
        }

        public tbCabecalhos_checklist_Model(DataRow linha)
        {
            // Both int columns take 0 for null, which is also the parameterless default, so a
            // loaded zero cannot be told apart from a null or from an unloaded object.
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            inParteViatura = linha["inParteViatura"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inParteViatura"]);
            teDocumento_tipo = linha["teDocumento_tipo"] == DBNull.Value ? "" : linha["teDocumento_tipo"].ToString();
            teObservacoes = linha["teObservacoes"] == DBNull.Value ? "" : linha["teObservacoes"].ToString();
        }
        #endregion
    }
}
