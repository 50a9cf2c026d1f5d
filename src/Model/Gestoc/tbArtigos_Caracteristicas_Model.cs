/*
 * Holds one row of inArtigo, teDescricao and inNumero. The parameterless constructor sets 0 and an
 * empty string, the same values the DataRow constructor gives for DBNull, so both paths produce
 * identical empty objects.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArtigos_Caracteristicas_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public string teDescricao { get; set; }
        public int inNumero { get; set; }
        #endregion

        #region Construtores
        public tbArtigos_Caracteristicas_Model()
        {
            inArtigo = 0;
            teDescricao = "";
            inNumero = 0;
        }

        public tbArtigos_Caracteristicas_Model(DataRow linha)
        {
            inArtigo = linha["inArtigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo"]);
            teDescricao = linha["teDescricao"] == DBNull.Value ? "" : linha["teDescricao"].ToString();
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero"]);
        }
        #endregion
    }
}
