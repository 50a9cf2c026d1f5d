/*
 * Holds one row of dossier content: a code, inDossier, five text values, inParte and inProgenitor.
 * It is built blank or from a DataRow with matching column names, and each column named in the
 * DataRow constructor must exist or the indexer throws ArgumentException.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbDossier_Conteudo_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inDossier { get; set; }
        public string teTipo { get; set; }
        public string teChave { get; set; }
        public string teDesignacao { get; set; }
        public string teGrupo { get; set; }
        public string teOrigem { get; set; }
        public int inParte { get; set; }
        public int inProgenitor { get; set; }
        #endregion

        #region Construtores
        public tbDossier_Conteudo_Model()
        {
            inCodigo = 0;
            inDossier = 0;
            teTipo = "";
            teChave = "";
            teDesignacao = "";
            teGrupo = "";
            teOrigem = "";
            inParte = 0;
            inProgenitor = 0;
        }

        public tbDossier_Conteudo_Model(DataRow linha)
        {
            // Integer columns fall back to 0 on DBNull and text columns become empty strings, so a
            // row loaded with all cells null equals the object from the parameterless constructor.
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inDossier = linha["inDossier"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDossier"]);
            teTipo = linha["teTipo"].ToString();
            teChave = linha["teChave"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            teGrupo = linha["teGrupo"].ToString();
            teOrigem = linha["teOrigem"].ToString();
            // A zero here can also come from a DBNull cell, so after loading, a stored 0 and a
            // null cannot be told apart.
            inParte = linha["inParte"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inParte"]);
            inProgenitor = linha["inProgenitor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inProgenitor"]);
        }
        #endregion
    }
}
