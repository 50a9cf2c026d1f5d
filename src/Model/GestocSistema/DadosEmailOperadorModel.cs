/*
 * Builds one operator's mail settings from a DataRow in a single constructor, and the class has no
 * other members.
 */
using System;
using System.Data;

namespace Model.GestocSistema
{
    public class DadosEmailOperadorModel
    {
        #region Propriedades
        public string teMail { get; set; }
        public string teMail_Nome { get; set; }
        public string teMail_SMTP { get; set; }
        public string teMail_Chave { get; set; }
        public bool loMail_Protocolo_SSL { get; set; }
        public int inMail_Porta { get; set; }
        public string teMail_Assinatura { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every column must exist or the indexer throws. A DBNull becomes an empty string for the
        /// text fields but makes Convert.ToBoolean or int.Parse throw, so a partial row fails
        /// construction.
        /// </summary>
        public DadosEmailOperadorModel(DataRow linha)
        {
            teMail = linha["teMail"].ToString();
            teMail_Nome = linha["teMail_Nome"].ToString();
            teMail_SMTP = linha["teMail_SMTP"].ToString();
            teMail_Chave = linha["teMail_Chave"].ToString();
            loMail_Protocolo_SSL = Convert.ToBoolean(linha["loMail_Protocolo_SSL"]);
            inMail_Porta = int.Parse(linha["inMail_Porta"].ToString());
            teMail_Assinatura = linha["teMail_Assinatura"].ToString();
        }
        #endregion
    }
}
