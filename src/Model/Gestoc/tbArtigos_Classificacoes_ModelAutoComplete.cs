/*
 * Holds an inCodigo and teDesignacao pair read from one DataRow, with DBNull mapped to 0 or an
 * empty string; there is no parameterless constructor.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Classificacoes_ModelAutoComplete
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Classificacoes_ModelAutoComplete(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            teDesignacao = linha["teDesignacao"] == DBNull.Value ? "" : linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
