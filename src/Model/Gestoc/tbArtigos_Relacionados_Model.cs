/*
 * Holds one link between inArtigo and inArtigo_Relacionado with teReferencia and teDesignacao,
 * read from a DataRow whose four columns must all exist. DBNull becomes 0 or an empty string, and
 * there is no parameterless constructor.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Relacionados_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public int inArtigo_Relacionado { get; set; }
        public string teReferencia { get; set; }
        public string teDesignacao { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Relacionados_Model(DataRow linha)
        {
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            inArtigo_Relacionado = linha["inArtigo_Relacionado"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Relacionado"]);
            teReferencia = linha["teReferencia"] == DBNull.Value ? "" : linha["teReferencia"].ToString();
            teDesignacao = linha["teDesignacao"] == DBNull.Value ? "" : linha["teDesignacao"].ToString();
        }
        #endregion
    }
}
