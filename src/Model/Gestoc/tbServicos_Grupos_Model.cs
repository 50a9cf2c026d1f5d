/*
 * Holds an integer group number, a text code, a designation and an ordering number, created empty
 * or from a DataRow with matching column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbServicos_Grupos_Model
    {
        #region Propriedades
        public int inGrupo { get; set; }
        public string teCodigo { get; set; }
        public string teDesignacao { get; set; }
        public int inOrdem { get; set; }
        #endregion

        #region Construtores
        public tbServicos_Grupos_Model()
        {
            inGrupo = 0;
            teCodigo = "";
            teDesignacao = "";
            inOrdem = 0;
        }

        public tbServicos_Grupos_Model(DataRow linha)
        {
            inGrupo = Convert.ToInt32(linha["inGrupo"]);
            // teCodigo is kept as text through ToString, so a numeric column value is stored in
            // its current-culture string form and DBNull becomes an empty string.
            teCodigo = linha["teCodigo"].ToString();
            teDesignacao = linha["teDesignacao"].ToString();
            inOrdem = Convert.ToInt32(linha["inOrdem"]);
        }
        #endregion
    }
}
