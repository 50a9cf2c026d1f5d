/*
 * Holds a line code, a decimal quantity, the code, number and type of a guide, and three flags. It
 * has only a parameterless constructor, so every value is set through its properties after
 * creation.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbVendas_Encomendas_Linhas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public decimal nuQuantidade { get; set; }
        public int inGuia_Codigo { get; set; }
        public int inGuia_Numero { get; set; }
        public string teGuia_Tipo { get; set; }
        public bool loIntegrado { get; set; }
        public bool loGuia_Saida { get; set; }
        public bool loStock { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// All flags start false, the guide type starts empty, and the numeric fields start at
        /// zero.
        /// </summary>
        public tbVendas_Encomendas_Linhas_Model()
        {
            inCodigo = 0;
            nuQuantidade = 0;
            inGuia_Codigo = 0;
            inGuia_Numero = 0;
            teGuia_Tipo = "";
            loIntegrado = false;
            loGuia_Saida = false;
            loStock = false;
        }
        #endregion
    }
}
