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

        public tbRapel_Excecao_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inRapel = Convert.ToInt32(linha["inRapel"]);
            inMarca = Convert.ToInt32(linha["inMarca"]);
            inFamilia = Convert.ToInt32(linha["inFamilia"]);
            inSubFamilia = Convert.ToInt32(linha["inSubFamilia"]);
            inArtigo_Grupo = Convert.ToInt32(linha["inArtigo_Grupo"]);
        }
        #endregion
    }
}
