/*
 * Holds one row made of a numeric code and three text values, created blank or read from a DataRow
 * with columns of the same names.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDocumentacao_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teChave { get; set; }
        public string teDescricao { get; set; }
        public string teCaminho { get; set; }
        #endregion

        #region Construtores
        public tbDocumentacao_Model()
        {
            inCodigo = 0;
            teChave = "";
            teDescricao = "";
            teCaminho = "";
        }

        public tbDocumentacao_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            // The text columns use plain ToString, which turns a DBNull cell into an empty string
            // and so matches the parameterless defaults.
            teChave = linha["teChave"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            teCaminho = linha["teCaminho"].ToString();
        }
        #endregion
    }
}
