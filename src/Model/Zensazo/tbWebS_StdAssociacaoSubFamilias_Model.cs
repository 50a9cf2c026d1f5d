/*
 * Holds one pairing between a standard sub-family and a family/sub-family, carrying both sides'
 * descriptions, filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_StdAssociacaoSubFamilias_Model
    {
        #region Propriedades
        /// <summary>
        /// Only the standard side's sub-family has an integer code here, and its family appears
        /// only as text. The other side has integer codes for both family and sub-family.
        /// </summary>
        public int inSubFamiliaStd { get; set; }
        public string teDescricaoFamiliaStd { get; set; }
        public string teDescricaoSubFamiliaStd { get; set; }
        public int inFamilia { get; set; }
        public string teDescricaoFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public string teDescricaoSubFamilia { get; set; }
        public DateTime dhData { get; set; }
        public string teUtilizador { get; set; }
        #endregion

        #region Construtores
        public tbWebS_StdAssociacaoSubFamilias_Model()
        {
            inSubFamiliaStd = 0;
            teDescricaoFamiliaStd = "";
            teDescricaoSubFamiliaStd = "";
            inFamilia = 0;
            teDescricaoFamilia = "";
            inSubFamilia = 0;
            teDescricaoSubFamilia = "";
            dhData = DateTime.Parse("1980-01-01");
            teUtilizador = "";
        }

        /// <summary>
        /// All three integer columns must hold whole, non-null values for int.Parse to succeed. The
        /// four description columns accept DBNull and become empty strings.
        /// </summary>
        public tbWebS_StdAssociacaoSubFamilias_Model(DataRow linha)
        {
            inSubFamiliaStd = int.Parse(linha["inSubFamiliaStd"].ToString());
            teDescricaoFamiliaStd = linha["teDescricaoFamiliaStd"].ToString();
            teDescricaoSubFamiliaStd = linha["teDescricaoSubFamiliaStd"].ToString();
            inFamilia = int.Parse(linha["inFamilia"].ToString());
            teDescricaoFamilia = linha["teDescricaoFamilia"].ToString();
            inSubFamilia = int.Parse(linha["inSubFamilia"].ToString());
            teDescricaoSubFamilia = linha["teDescricaoSubFamilia"].ToString();
            // dhData is rebuilt from its current-culture text, which drops any fraction of a
            // second.
            dhData = DateTime.Parse(linha["dhData"].ToString());
            teUtilizador = linha["teUtilizador"].ToString();
        }
        #endregion
    }
}
