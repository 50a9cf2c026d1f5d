/*
 * Holds a code, a designation, an ordering number, a group code and a loAlterado flag, created
 * empty or from a DataRow with the same column names.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbServicos_Efectuar_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDesignacao { get; set; }
        public int inOrdem { get; set; }
        public int inGrupo { get; set; }
        public bool loAlterado { get; set; }
        #endregion

        #region Construtores
        public tbServicos_Efectuar_Model()
        {
            inCodigo = 0;
            teDesignacao = "";
            inOrdem = 0;
            inGrupo = 0;
            loAlterado = false;
        }

        /// <summary>
        /// A DBNull in loAlterado or in any integer column throws from Convert, whereas a null
        /// designation becomes an empty string.
        /// </summary>
        public tbServicos_Efectuar_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDesignacao = linha["teDesignacao"].ToString();
            inOrdem = Convert.ToInt32(linha["inOrdem"]);
            inGrupo = Convert.ToInt32(linha["inGrupo"]);
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
        }
        #endregion
    }
}
