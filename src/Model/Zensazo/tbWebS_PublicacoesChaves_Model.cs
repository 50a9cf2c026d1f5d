/*
 * Holds one key/value text pair for a publication, together with the user and date of the entry,
 * filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_PublicacoesChaves_Model
    {
        #region Propriedades
        public int inPublicacao { get; set; }
        public string teChave { get; set; }
        public string teValor { get; set; }
        public DateTime dhData { get; set; }
        public string teUtilizador { get; set; }
        #endregion

        #region Construtores
        public tbWebS_PublicacoesChaves_Model()
        {
            inPublicacao = 0;
            teChave = "";
            teValor = "";
            dhData = DateTime.Parse("1980-01-01");
            teUtilizador = "";
        }

        /// <summary>
        /// teChave and teValor are copied as text whatever the column type, so a numeric value
        /// arrives in its ToString form and DBNull arrives as an empty string.
        /// </summary>
        public tbWebS_PublicacoesChaves_Model(DataRow linha)
        {
            inPublicacao = int.Parse(linha["inPublicacao"].ToString());
            teChave = linha["teChave"].ToString();
            teValor = linha["teValor"].ToString();
            dhData = DateTime.Parse(linha["dhData"].ToString());
            teUtilizador = linha["teUtilizador"].ToString();
        }
        #endregion
    }
}
