/*
 * Maps one group record to a plain object holding a code, a description, a colour text, an
 * abbreviation and an image path. The parameterless constructor sets 0 and empty strings. The row
 * constructor copies all five columns by name.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbFuncionarios_Grupos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCor { get; set; }
        public string teSigla { get; set; }
        public string teCaminho_Imagem { get; set; }
        #endregion

        #region Construtores
        public tbFuncionarios_Grupos_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teCor = "";
            teSigla = "";
            teCaminho_Imagem = "";
        }

        /// <summary>
        /// Every column must exist, or the indexer throws ArgumentException. The text columns go
        /// through ToString, so DBNull becomes "". inCodigo throws InvalidCastException on DBNull.
        /// </summary>
        public tbFuncionarios_Grupos_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            teCor = linha["teCor"].ToString();
            teSigla = linha["teSigla"].ToString();
            teCaminho_Imagem = linha["teCaminho_Imagem"].ToString();
        }
        #endregion
    }
}
