/*
 * Holds an inArtigo and inOrdem pair with a path text, a date and a user name, built from defaults
 * or straight from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_ArtigosImagens_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int inOrdem { get; set; }
        public string teCaminho { get; set; }
        public DateTime dhData { get; set; }
        public string teUtilizador { get; set; }
        #endregion

        #region Construtores
        public tbWebS_ArtigosImagens_Model()
        {
            inArtigo = 0;
            inOrdem = 0;
            teCaminho = "";
            dhData = DateTime.Parse("1980-01-01");
            teUtilizador = "";
        }

        /// <summary>
        /// inArtigo, inOrdem and dhData must be non-null and every column present; the date round
        /// trip through text drops fractional seconds.
        /// </summary>
        public tbWebS_ArtigosImagens_Model(DataRow linha)
        {
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            inOrdem = int.Parse(linha["inOrdem"].ToString());
            teCaminho = linha["teCaminho"].ToString();
            dhData = DateTime.Parse(linha["dhData"].ToString());
            teUtilizador = linha["teUtilizador"].ToString();
        }
        #endregion
    }
}
