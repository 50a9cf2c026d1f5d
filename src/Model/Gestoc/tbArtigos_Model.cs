/*
 * Holds the fields of one article; its only constructor sets text to empty strings, numbers to 0
 * and loInactivo to false. Unlike the neighbouring models it has no DataRow constructor, so
 * whatever builds it must assign each property itself.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Model
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teDesignacao { get; set; }
        public string teReferencia { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public string teUnidade { get; set; }
        public string meObservacoes { get; set; }
        public int byIva { get; set; }
        /// <summary>
        /// moPreco_Venda and nuStock_Real are decimal, so a value such as 0.1 is held exactly.
        /// </summary>
        public decimal moPreco_Venda { get; set; }
        public decimal nuStock_Real { get; set; }
        public string teReferencia_Segunda { get; set; }
        public bool loInactivo { get; set; }
        public int inLocalizacao { get; set; }
        public string teLocalizacao { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Model()
        {
            inNumero = 0;
            teDesignacao = "";
            teReferencia = "";
            inFamilia = 0;
            inSubFamilia = 0;
            teUnidade = "";
            meObservacoes = "";
            byIva = 0;
            moPreco_Venda = 0;
            nuStock_Real = 0;
            teReferencia_Segunda = "";
            loInactivo = false;
            inLocalizacao = 0;
            teLocalizacao = "";
        }
        #endregion
    }
}
