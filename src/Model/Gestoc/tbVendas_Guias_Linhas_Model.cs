/*
 * Holds a line code, a decimal quantity, the code, number and type of a document, and three flags.
 * It has only a parameterless constructor, so values are assigned through its properties after
 * creation.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbVendas_Guias_Linhas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public decimal nuQuantidade { get; set; }
        public int inDocumento_Codigo { get; set; }
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public bool loIntegrado { get; set; }
        public bool loDocumento_Saida { get; set; }
        public bool loStock { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// All flags start false, the document type starts empty, and the numeric fields start at
        /// zero.
        /// </summary>
        public tbVendas_Guias_Linhas_Model()
        {
            inCodigo = 0;
            nuQuantidade = 0;
            inDocumento_Codigo = 0;
            inDocumento_Numero = 0;
            teDocumento_Tipo = "";
            loIntegrado = false;
            loDocumento_Saida = false;
            loStock = false;
        }
        #endregion
    }
}
