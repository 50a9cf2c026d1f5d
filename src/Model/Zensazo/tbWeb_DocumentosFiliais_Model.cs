/*
 * Holds one mapping of a branch code and warehouse code to a document-type text, filled blank or
 * from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_DocumentosFiliais_Model
    {
        #region Propriedades
        public int inFilial { get; set; }
        public int inArmazem { get; set; }
        public string teDocumento_Tipo { get; set; }
        #endregion

        #region Construtores
        public tbWeb_DocumentosFiliais_Model()
        {
            inFilial = 0;
            inArmazem = 0;
            teDocumento_Tipo = "";
        }

        public tbWeb_DocumentosFiliais_Model(DataRow linha)
        {
            inFilial = int.Parse(linha["inFilial"].ToString());
            inArmazem = int.Parse(linha["inArmazem"].ToString());
            // teDocumento_Tipo is text, so it keeps leading zeros or letters as stored, and DBNull
            // gives an empty string.
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
        }
        #endregion
    }
}
