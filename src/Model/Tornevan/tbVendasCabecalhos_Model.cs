/*
 * Maps a sales document header row with a number, type, process text, signature data, and branch
 * and warehouse numbers. All three integer columns go through int.Parse on their text, so none of
 * them may be DBNull.
 */
using System;
using System.Data;

namespace Model.Tornevan
{
    public class tbVendasCabecalhos_Model
    {
        #region Propriedades
        public int inDocumento_Numero { get; set; }
        public string teDocumento_Tipo { get; set; }
        public string teProcesso { get; set; }
        public string teAssinatura_Dados { get; set; }
        public int byFilial { get; set; }
        public int byArmazem { get; set; }
        #endregion

        #region Construtores
        public tbVendasCabecalhos_Model(DataRow linha)
        {
            inDocumento_Numero = int.Parse(linha["inDocumento_Numero"].ToString());
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            teProcesso = linha["teProcesso"].ToString();
            // teAssinatura_Dados is copied as the column's text unchanged; nothing here checks or
            // decodes it.
            teAssinatura_Dados = linha["teAssinatura_Dados"].ToString();
            byFilial = int.Parse(linha["byFilial"].ToString());
            byArmazem = int.Parse(linha["byArmazem"].ToString());
        }
        #endregion
    }
}
