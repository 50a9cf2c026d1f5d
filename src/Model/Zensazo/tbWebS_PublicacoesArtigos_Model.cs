/*
 * Holds one link between an article code and a publication code, built either blank or from a
 * DataRow with matching column names.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebS_PublicacoesArtigos_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int inPublicacao { get; set; }
        public string teCodigo { get; set; }
        public string teUtilizador { get; set; }
        public DateTime dhData { get; set; }
        #endregion

        #region Construtores
        public tbWebS_PublicacoesArtigos_Model()
        {
            inArtigo = 0;
            inPublicacao = 0;
            teCodigo = "";
            teUtilizador = "";
            dhData = DateTime.Parse("1980-01-01");
        }

        /// <summary>
        /// Both integer columns must be non-null, because DBNull becomes an empty string that
        /// int.Parse rejects. teCodigo and teUtilizador turn DBNull into empty text.
        /// </summary>
        public tbWebS_PublicacoesArtigos_Model(DataRow linha)
        {
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            inPublicacao = int.Parse(linha["inPublicacao"].ToString());
            teCodigo = linha["teCodigo"].ToString();
            teUtilizador = linha["teUtilizador"].ToString();
            dhData = DateTime.Parse(linha["dhData"].ToString());
        }
        #endregion
    }
}
