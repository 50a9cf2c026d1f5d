/*
 * Holds a document number, a document type and an inEstado code, all starting at zero or empty and
 * set through the properties.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbViatura_Propostas_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inEstado { get; set; }
        #endregion

        #region Construtores
        public tbViatura_Propostas_Model()
        {
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            inEstado = 0;
        }
        #endregion
    }
}
