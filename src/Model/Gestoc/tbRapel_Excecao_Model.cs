/*
 * Holds six integer codes linking an inRapel entry to a brand, family, subfamily and article
 * group, built either with zeros or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbRapel_Excecao_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inRapel { get; set; }
        public int inMarca { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public int inArtigo_Grupo { get; set; }
        #endregion

        #region Construtores
        public tbRapel_Excecao_Model()
        {
            inCodigo = 0;
            inRapel = 0;
            inMarca = 0;
            inFamilia = 0;
            inSubFamilia = 0;
            inArtigo_Grupo = 0;
        }

        /// <summary>
        /// Each column is converted to text and then passed to int.Parse. A null gives empty text,
        /// which int.Parse rejects with a FormatException. A decimal column whose text is 3.0 is
        /// also rejected. All six columns must therefore hold whole numbers within the int range.
        /// </summary>
        public tbRapel_Excecao_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inRapel = int.Parse(linha["inRapel"].ToString());
            inMarca = int.Parse(linha["inMarca"].ToString());
            inFamilia = int.Parse(linha["inFamilia"].ToString());
            inSubFamilia = int.Parse(linha["inSubFamilia"].ToString());
            inArtigo_Grupo = int.Parse(linha["inArtigo_Grupo"].ToString());
        }
        #endregion
    }
}
